using System;

namespace Elledor.DataAccess.Interface
{
    /// <summary>
    /// This class implements the IFilterColumn interface
    /// </summary>
    public class FilterColumnObject : IFilterColumn
    {    		
		/// <summary>
		/// Defaults give an empty field, description and operator list, so Operations can be
		/// enumerated on an instance built by the parameterless constructor.
		/// </summary>
		private bool  _IncludeChildren;    		
		private string _FilterField     =string.Empty;
		private string _FieldDescription=string.Empty;
		private string _MinValue;
		private string[] _SupportedFilterOperators=new string[]{};

		public FilterColumnObject()
		{	
		}

		public FilterColumnObject(string filterField, string fieldDescription, string[] supportedFilterOperators,
            bool includeChildren)
		{	
			Field = filterField;
			Description = fieldDescription;
			// Writes the field directly, so operators passed here skip the validation done by the
			// Operations setter, and a null array is kept.
			_SupportedFilterOperators = supportedFilterOperators;
			IncludeChildren = includeChildren;
		}

		/// <summary>
		/// The backend column/field this filter based on
		/// </summary>
		public string Field
		{
			get {return _FilterField;}
			set {_FilterField=value;}
		}
		/// <summary>
		/// The Description/name of the filter
		/// </summary>
		public string Description
		{
			get {return _FieldDescription;}
			set {_FieldDescription=value;}
		}
		/// <summary>
		/// The wait that changes made to the Xml will apply to the Backend Sql statements
		/// Current Implementation is "EQ", "LIKE", "STARTWITH"
		/// </summary>
		public string[] Operations
		{
			get {return _SupportedFilterOperators;}
			set
			{
				// Every entry must be one of the FilterOperators constants, compared exactly and
				// case-sensitively; one bad entry throws and leaves the previous list unchanged. A
				// null array throws when enumerated.
				foreach (string operation in value)
				{
					if (operation != FilterOperators.EQ && operation != FilterOperators.GT && operation != FilterOperators.GTE
						&& operation != FilterOperators.IN && operation != FilterOperators.EXCLUDE && operation != FilterOperators.INCLUSIVE
						&& operation != FilterOperators.LIKE && operation != FilterOperators.STARTWITH && operation != FilterOperators.LT
						&& operation != FilterOperators.LTE && operation != FilterOperators.NEQ)
						throw new ArgumentException("SupportedFilterOps: invalid FilterOperator");
				}
				_SupportedFilterOperators = value;
			}
		}
		/// <summary>
		/// object will include child items when possible
		/// </summary>
		public bool  IncludeChildren
		{
			get {return _IncludeChildren;}
			set {_IncludeChildren=value;}
		}
        /// <summary>
        /// Minimum range value of filter (for range filters)
        /// </summary>
        public string MinValue
        {
            // Kept as a string with no parsing or range check.
            get { return _MinValue; }
            set { _MinValue = value; }
        }
	}
}
