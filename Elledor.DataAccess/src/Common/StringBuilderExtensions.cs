/*
 * Extension methods that build SQL text fragments. They produce aliased column names, join
 * conditions, parameterized or literal comparisons, and lists of items. The first three kinds of
 * method create a new builder when given null and return the builder so calls can be chained. The
 * clause methods may also change the parameter: a null value is replaced with DBNull.Value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Elledor.DataAccess.Common
{
	public static class StringBuilderExtensions
	{
		public static StringBuilder AppendAliasedColumn( this StringBuilder self, Column column )
		{
			return self.AppendAliasedColumn( column, column.TableAlias );
		}

		public static StringBuilder AppendAliasedColumn( this StringBuilder self, Column column, string tableAlias )
		{
			// A missing alias or name counts as empty. With alias "o" and name "Name" the result
			// is "o.Name"; with no alias it is just "Name".
			tableAlias = tableAlias ?? string.Empty;
			string name = column.Name ?? string.Empty;

			if( self == null ) self = new StringBuilder( tableAlias.Length + name.Length + 1 );
			if( tableAlias.Length > 0 ) self.Append( tableAlias ).Append( '.' );
			return self.Append( name );
		}

		public static StringBuilder AppendJoinParm( this StringBuilder self, Column firstColumn, Column secondColumn )
		{
			return self.AppendJoinParm( firstColumn, firstColumn.TableAlias, secondColumn, secondColumn.TableAlias );
		}

		public static StringBuilder AppendJoinParm( this StringBuilder self, Column firstColumn, string firstTableAlias, Column secondColumn, string secondTableAlias )
		{
			string firstName = firstColumn.Name ?? string.Empty;
			string firstAlias = firstTableAlias ?? string.Empty;
			string secondName = secondColumn.Name ?? string.Empty;
			string secondAlias = secondTableAlias ?? string.Empty;

			// The extra 8 characters cover "on " (3), " = " (3) and the two dots (2).
			if( self == null ) self = new StringBuilder( firstName.Length + firstAlias.Length + secondName.Length + secondAlias.Length + 8 );

			self.Append( "on " );
			if( firstAlias.Length > 0 ) self.Append( firstAlias ).Append( '.' );
			self.Append( firstName );
			self.Append( " = " );
			if( secondAlias.Length > 0 ) self.Append( secondAlias ).Append( '.' );
			return self.Append( secondName );
		}

		public static StringBuilder AppendClause( this StringBuilder self, Parameter p )
		{
			if( self == null ) self = new StringBuilder( 32 );
			self.AppendAliasedColumn( p );
			// A non-null value yields column, operator text and parameter name. A null value
			// becomes "is null", or "is not null" for NEQ, and the parameter's value is set to
			// DBNull.
			if( p.Value != null )
			{
				self.Append( p.OpText ).Append( p.ParameterName );
			}
			else
			{
				self.Append( " is " );
				if( p.Op == Parameter.Operator.NEQ ) self.Append( "not " );
				self.Append( "null" );
				p.Value = DBNull.Value;
			}

			return self;
		}

		public static StringBuilder AppendSelectClause( this StringBuilder self, Parameter p )
		{
			if( self == null ) self = new StringBuilder( 32 );
			self.AppendAliasedColumn( p );
			// The MinValue of int, DateTime, double, long and short is treated as null here, so an
			// int parameter holding int.MinValue produces "is null".
			if( p.Value == null || p.Value is int && (int) p.Value == int.MinValue || p.Value is DateTime && (DateTime) p.Value == DateTime.MinValue || p.Value is double && (double) p.Value == double.MinValue || p.Value is long && (long) p.Value == long.MinValue || p.Value is short && (short) p.Value == short.MinValue )
			{
				self.Append( " is " );
				if( p.Op == Parameter.Operator.NEQ ) self.Append( "not " );
				self.Append( "null" );
				p.Value = DBNull.Value;
			}
			else
			{
				self.Append( p.OpText );
				if( p.Value is string )
				{
					self.Append( DataUtility.SqlString( (string) p.Value ) );
				}
				else if( p.Value is DateTime )
				{
					// Dates are written in ISO form with milliseconds, for example
					// 2001-02-03T04:05:06.007, and quoted through SqlString.
					self.Append( DataUtility.SqlString( ((DateTime) p.Value).ToString( "yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture ) ) );
				}
				else if( p.Value is Guid )
				{
					self.Append( DataUtility.SqlString( ((Guid) p.Value).ToString() ) );
				}
				else if( p.Value is bool )
				{
					// Booleans are written as the bit literals 1 and 0.
					self.Append( (bool) p.Value ? "1" : "0" );
				}
				else
				{
					// Other values are written with the invariant culture, so their text does not
					// depend on the current culture.
					self.Append( Convert.ToString( p.Value, CultureInfo.InvariantCulture ) );
				}
			}
			return self;
		}

		public static StringBuilder AppendItems<T>( this StringBuilder self, string columnName, IEnumerable<T> items )
		{
			// The column name and a space are written first, and DataUtility then appends the
			// items to the same builder.
			self.Append( columnName ).Append( ' ' );
			return DataUtility.ItemsToSQLInString<T>( items, self, false );
		}
	}
}
