using System;

namespace Elledor.DataAccess.Interface
{
	public interface IFilterData
	{
		/// <summary>
		/// backend data column/field to base the filter on.
		/// </summary>
		string Field { get; set; }

		/// <summary>
		/// The wait that changes made to the Xml will apply to the Backend Sql statements
		/// Current Implementation is "EQ", "LIKE", "STARTWITH"
		/// </summary>
		string Operation { get; set; }
		/// <summary>
		/// Single value filter selection
		/// </summary>
		string Value { get; set; }
		/// <summary>
		/// Multi value filter selection
		/// </summary>
		string[] Selections { get;set; }
		/// <summary>
		/// object will include child items when possible
		/// </summary>
		bool IncludeChildren { get; set; }
	}
}
