namespace Elledor.DataAccess.Interface
{
	/// <summary>
	/// The wait that changes made to the Xml will apply to the Backend Sql statements
	/// Current Implementation is "EQ", "LIKE", "STARTWITH"
	/// </summary>
	public interface IFilterColumn
	{
		string Field { get; set; }
		string Description { get; set; }
		/// <summary>
		/// Each entry is expected to be a FilterOperators constant.
		/// </summary>
		string[] Operations { get; set; }
		bool IncludeChildren { get; set; }
        /// <summary>
        /// String lower bound used by range filters.
        /// </summary>
        string MinValue { get; set; }
    }
}
