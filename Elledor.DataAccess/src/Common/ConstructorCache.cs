using System;
using System.Collections.Generic;
using System.Reflection;
using Elledor.DataAccess.Interface;

namespace Elledor.DataAccess.Common
{
	/// <summary>
	/// Provides a simple measure to keep from hitting the same code paths over and over.
	/// </summary>
	internal sealed class ConstructorCache
	{
		/// <summary>
		/// Gets the item with the specified key.
		/// </summary>
		/// <param name="modelName">The key to the model;</param>
		public ConstructorInfo this[string modelName]
		{
			// The lookup is done under the lock; a missing key gives null and loads nothing.
			get
			{
				lock( this.constructors )
				{
					ConstructorInfo constructor;
					return this.constructors.TryGetValue( modelName, out constructor ) ? constructor : null;
				}
			}
		}

		/// <summary>
		/// Gets the table event handler constructor for the specified model.
		/// </summary>
		/// <param name="modelName">The key to the model;</param>
		public ConstructorInfo GetConstructor( string modelName )
		{
			lock( this.constructors )
			{
				ConstructorInfo constructor;
				if( !this.constructors.TryGetValue( modelName, out constructor ) )
				{
					DbConfig config = new DbConfig( modelName );
					// Type.GetType needs a name it can resolve, usually assembly-qualified, or it
					// returns null.
					Type handlerType = Type.GetType( config.TableEventHandler );
					if( handlerType == null )
					{
						throw new ElledorDataException( string.Format( "The type '{0}' could not be found.", config.TableEventHandler ) );
					}

					Type tableInterfaceType = Type.GetType( config.ITableInterface );
					if( tableInterfaceType == null )
					{
						throw new ElledorDataException( string.Format( "The type '{0}' could not be found.", config.ITableInterface ) );
					}

					// The handler must have a public constructor taking exactly the configured
					// table interface type.
					constructor = handlerType.GetConstructor( new [] { tableInterfaceType } );
					if( constructor == null )
					{
						throw new ElledorDataException( string.Format( "The type '{0}' does not have an appropriate constructor.", config.TableEventHandler ) );
					}

					this.constructors[ modelName ] = constructor;
				}

				return constructor;
			}
		}

		/// <summary>
		/// Builds a new handler each call; only the constructor lookup is cached.
		/// </summary>
		public ITableEventHandler CreateHandler( string modelName, ITable table )
		{
			return( ITableEventHandler )this.GetConstructor( modelName ).Invoke( new object[] { table } );
		}

		private readonly IDictionary<string, ConstructorInfo> constructors = new Dictionary<string, ConstructorInfo>();
	}
}
