namespace Elledor.DataAccess.Interface
{
	/// <summary>
	/// This class implements the ISort interface
	/// </summary>
	public class SortObject : ISort
    {
		private string _SortField      = string.Empty;
		/// <summary>
		/// Default is ascending with an empty field name.
		/// </summary>
		private bool _Descending       = false;

		public SortObject()        
		{
		}
		
		public SortObject(string sortfield)
		{
			_SortField = sortfield;
		}
		
		public SortObject(string sortfield, bool   descending)
		{
			_Descending = descending;
			_SortField = sortfield;
		}

		/// <summary>
		/// Field to sort on.
		/// </summary>
		public string Field
		{
			get {return _SortField;}
			set {_SortField=value;}
		}
		/// <summary>
		/// Descending sort when true, Ascending sort when false.
		/// </summary>
		public bool  DescendingOrder
		{
			get {return _Descending;}
			set {_Descending=value;}
		}
	}

}
