/*
 * String comparison helpers that use DBStringComparer.Default unless the caller supplies a
 * comparer.
 */
using System.Collections.Generic;

namespace Elledor.DataAccess.Common
{
	public static class StringExtensions
	{
		public static bool DBEquals( this string self, string other, IEqualityComparer<string> comparer = null )
		{
			return ( comparer ?? DBStringComparer.Default ).Equals( self, other );
		}

		public static int DBCompare( this string self, string other, IComparer<string> comparer = null )
		{
			return ( comparer ?? DBStringComparer.Default ).Compare( self, other );
		}
	}
}
