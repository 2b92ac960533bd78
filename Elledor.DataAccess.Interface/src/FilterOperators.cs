namespace Elledor.DataAccess.Interface
{
	/// <summary>
	/// The wait that changes made to the Xml will apply to the Backend Sql statements
	/// </summary>
	public class FilterOperators
	{
		/// <summary>
		/// 	exactly equal to the filter value 
		/// </summary>
		public const string EQ = "EQ";
		/// <summary>
		///	not equal to the filter value
		/// </summary>
		public const string NEQ = "NEQ";
		/// <summary>
		/// 	greater than the filter value
		/// </summary>
		public const string GT = "GT";
		/// <summary>
		/// 	greater than and/or equal to, the filter value
		/// </summary>
		public const string GTE = "GTE";
		/// <summary>
		/// 	less than the filter value
		/// </summary>
		public const string LT = "LT";
		/// <summary>
		/// 	less than and/or equal to, the filter value
		/// </summary>
		public const string LTE = "LTE";
		/// <summary>
		/// 	wild card upper and lower case where the given data string containts the search string
		/// </summary>
		public const string LIKE = "LIKE";
		/// <summary>
		/// 	wild card upper and lower case where the given data string starts the search string
		/// </summary>
		public const string STARTWITH = "STARTWITH";
		/// <summary>
		/// 	exactly equal to one of the filter values
		/// </summary>
		public const string IN = "IN";
		/// <summary>
		/// 	not equal to any of the filter values
		/// </summary>
		public const string EXCLUDE = "EXCLUDE";
		/// <summary>
		/// 	between 2 minimum and maximum filter values
		/// </summary>
		public const string INCLUSIVE = "INCLUSIVE";
	}
}
