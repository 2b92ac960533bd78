using System;
using System.Collections;
using System.Collections.Generic;

using System.Diagnostics.CodeAnalysis;

namespace Elledor.App.evacTRAX.Controls
{
	/// <summary>
	/// A sorter object that defines the column to sort the items for the specified list view.
	/// </summary>
	public sealed class EvacueeSummaryComparer : IComparer, IComparer<EvacueeSummaryItem>
	{
		#region fields and properties
		
		/// <summary>
		/// Sorts EvacueeSummaryItem rows by up to four sub-item columns. The chosen column is
		/// compared first, then the remaining columns in their own order.
		/// </summary>
		private EvacueeSummaryComparerColumn _column;
		private int[] _sortIndices;
		private bool[] _sortOrders;
		
		/// <summary>
		/// Gets or sets the column to sort on.
		/// </summary>
		/// <remarks>
		/// Executing this property causes the sort indices to be recalculated
		/// to give priority to the most recent sorting column.
		/// </remarks>
		public EvacueeSummaryComparerColumn Column {
			get { return _column; }
			set {
				_column = value;
				// Builds the tie-break order with the chosen column first. For example, column 2
				// gives the order 2, 0, 1, 3, 4. Only the first four entries are read by Fill. The
				// LastName test only works if LastName is 0, which the other rows also assume.
				_sortIndices[0] = (int)_column;
				_sortIndices[1] = (_column == EvacueeSummaryComparerColumn.LastName) ? 1 : 0;
                _sortIndices[2] = ((int)_column < 2) ? 2 : 1;
                _sortIndices[3] = ((int)_column < 3) ? 3 : 2;
                _sortIndices[4] = ((int)_column < 4) ? 4 : 3;
			}
		}
		
		public bool IsAscending {
            // Each column keeps its own sort direction, and this reads the one for the current
            // column. The same direction applies to every tie-break level.
            get { return _sortOrders[(int)_column]; }
            set { _sortOrders[(int)_column] = value; }
		}
		#endregion

		public EvacueeSummaryComparer()
			: this(EvacueeSummaryComparerColumn.LastName, true)
		{}
		
		public EvacueeSummaryComparer(EvacueeSummaryComparerColumn column)
			: this(column, true)
		{}
		
		public EvacueeSummaryComparer(EvacueeSummaryComparerColumn column, bool sortAscending)
        {
            this._sortOrders = new [] {true, true, true, true, true};
            this._sortIndices = new int[5];
            // Column must be set before the order is stored, because the order is indexed by
            // _column.
            this.Column = column;
            this._sortOrders[(int) this._column] = sortAscending;
        }

		/// <summary>
		/// Compares two arbitrary objects.
		/// </summary>
		/// <param name="x">Any type of object.</param>
		/// <param name="y">Any type of object.</param>
		/// <returns>An integral type indicating x relative to y.</returns>
		/// <remarks>Both objects are assumed to be instances of EvacueeSummaryItem.</remarks>
		/// <exception cref="ArgumentException">One of the arguments was not an instance of EvacueeSummaryItem.</exception>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]

		public int Compare(object x, object y)
		{
			if (x is EvacueeSummaryItem && y is EvacueeSummaryItem)
				return Compare((EvacueeSummaryItem)x, (EvacueeSummaryItem)y);
			
			throw new ArgumentException("One of the arguments is not an instance of EvacueeSummaryItem");
		}
		
		/// <summary>
		/// Compares two EvacueeSummaryItem objects.
		/// </summary>
		/// <param name="x">An EvacueeSummaryItem instance.</param>
		/// <param name="y">An EvacueeSummaryItem instance.</param>
		/// <returns>An integral type indicating x relative to y.</returns>
		public int Compare(EvacueeSummaryItem x, EvacueeSummaryItem y)
		{
			// Four keys per item. If an item has fewer sub-items, the slots that are not filled
			// stay null, and String.Compare sorts null before any string.
			string[] xVals = new string[4];
			string[] yVals = new string[4];
			Fill(xVals, x); Fill(yVals, y);
			
			// Compares level by level and returns at the first key that differs.
			if (xVals[0] == yVals[0]) {
				if (xVals[1] == yVals[1]) {
					if (xVals[2] == yVals[2])
						return SortStrings(xVals[3], yVals[3]);
					return SortStrings(xVals[2], yVals[2]);
				}
				return SortStrings(xVals[1], yVals[1]);
			}
			return SortStrings(xVals[0], yVals[0]);
		}
		
		/// <summary>
		/// Compares two strings based on the internal sorting order.
		/// </summary>
		/// <param name="x">A string to compare to y.</param>
		/// <param name="y">A string to compare to x.</param>
		/// <returns>-1, 0, or +1 based on the assent/descent of the items</returns>
		private int SortStrings(string x, string y)
		{
			int result = String.Compare(x, y, StringComparison.CurrentCulture);
			return (IsAscending) ? result : result * -1;
		}
		
		private void Fill(string[] array, EvacueeSummaryItem src)
		{
			if (array == null || src == null)
				throw new ArgumentNullException();
			if (array.Length < 1)
				throw new ArgumentException("The array should have a length greater than 0");
			
			// Limits the count by array and sub-item size, but _sortIndices can still point to a
			// column past SubItems.Count, which would throw.
			int max = Math.Min(array.Length, src.SubItems.Count);
			
			for (int i = 0; i < max; ++i)
				array[i] = src.SubItems[_sortIndices[i]].Text;
		}
	}
}
