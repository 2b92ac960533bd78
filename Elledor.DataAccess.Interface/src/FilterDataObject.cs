using System;

namespace Elledor.DataAccess.Interface
{
    /// <summary>
    ///  This class implements the IFilterData interface
    /// </summary>
    public class FilterDataObject : IFilterData
    {    	
		private bool _IncludeChildren;
		private string _FilterField = string.Empty;
		/// <summary>
		/// Defaults to EQ, so a filter built without an operator matches exactly.
		/// </summary>
		private string _Operation   = FilterOperators.EQ;
		private string _Value       = string.Empty;
		private string[] _Selections = new string[]{};

		
		public FilterDataObject()
		{
		}

		/// <summary>
		/// Copy constructor; the Selections array is shared with the source, not copied, and the
		/// operator is validated again.
		/// </summary>
		public FilterDataObject(IFilterData filter) : this()
		{
			Field = filter.Field;
			Operation = filter.Operation;
			Value = filter.Value;
			Selections = filter.Selections;
			IncludeChildren = filter.IncludeChildren;
		}

		public FilterDataObject(string filterField, string value, bool includeChildren) : this()
		{	
			Field = filterField;
			// A single value with no operator gives a LIKE (contains) filter.
			Operation = FilterOperators.LIKE;
			Value=value;
			IncludeChildren = includeChildren;
		}

		/// <summary>
		/// An array of selections with no operator gives an IN filter.
		/// </summary>
		public FilterDataObject(string filterField, string[] selections, bool includeChildren) : this(filterField, selections, FilterOperators.IN, includeChildren)
		{
		}
		
		public FilterDataObject(string filterField, string[] selections, string filterOperator, bool includeChildren) : this()
		{	
			Field=filterField;
			Operation = filterOperator;
			// Only Selections is set here; Value stays the empty string.
			Selections=selections;
			IncludeChildren = includeChildren;
		}

		public FilterDataObject(string filterField, string value, string filterOperator, bool includeChildren) : this()
		{	
			Field=filterField;
			// Only Value is set here; Selections stays an empty array.
			Operation=filterOperator;
			Value=value;
			IncludeChildren = includeChildren;
		}

		/// <summary>
		/// backend data column/field to base the filter on.
		/// </summary>
		public  string Field
		{
			get {return _FilterField;}
			set {_FilterField=value;}
		}
		/// <summary>
		/// The wait that changes made to the Xml will apply to the Backend Sql statements
		/// Current Implementation is "EQ", "LIKE", "STARTWITH"
		/// </summary>
		public string Operation
		{
			get {return _Operation;}
			set
			{
				// Only exact, case-sensitive matches to a FilterOperators constant are accepted,
				// so "eq" throws. A null value throws NullReferenceException, not
				// ArgumentException. On failure the previous operator is kept.
				if (value.Equals(FilterOperators.EQ)) _Operation= value;
				else if (value.Equals(FilterOperators.GT)) _Operation= value;
				else if (value.Equals(FilterOperators.GTE)) _Operation= value;
				else if (value.Equals(FilterOperators.IN)) _Operation= value;
				else if (value.Equals(FilterOperators.EXCLUDE)) _Operation= value;
				else if (value.Equals(FilterOperators.INCLUSIVE)) _Operation= value;
				else if (value.Equals(FilterOperators.LIKE)) _Operation=value;
				else if (value.Equals(FilterOperators.STARTWITH)) _Operation=value;
				else if (value.Equals(FilterOperators.LT)) _Operation= value;
				else if (value.Equals(FilterOperators.LTE)) _Operation= value;
				else if (value.Equals(FilterOperators.NEQ)) _Operation= value;
				else throw new ArgumentException("ViewFilter: invalid FilterOperator");
			}
		}
		/// <summary>
		/// Single value filter selection
		/// </summary>
		public string Value
		{
			get {return _Value;}
			set {_Value=value;}
		}
		/// <summary>
		/// Multi value filter selection
		/// </summary>
		public string[] Selections
		{
			get	{return _Selections;}
			set	{_Selections=value;}
		}
		/// <summary>
		/// object will include child items when possible
		/// </summary>
		public bool IncludeChildren
		{
			get {return _IncludeChildren;}
			set {_IncludeChildren=value;}
		}
	}
}
