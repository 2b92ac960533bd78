/*
 * Exception type raised by this data access layer for its own errors, with the usual three
 * constructors.
 */
using System;

namespace Elledor.DataAccess.Common
{
	public class ElledorDataException : Exception
	{
		public ElledorDataException()
		{
		}

		public ElledorDataException( string message ) : base( message )
		{
		}

		public ElledorDataException( string message, Exception innerException ) : base( message, innerException )
		{
		}
	}
}
