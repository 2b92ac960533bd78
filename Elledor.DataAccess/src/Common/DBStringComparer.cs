using System;
using System.Collections.Generic;

namespace Elledor.DataAccess.Common
{
    /// <summary>
    /// Treats null as the empty string in ordering, equality and hashing, so null and "" fall into
    /// the same dictionary key and sort together.
    /// </summary>
    public sealed class DBStringComparer : IComparer<string>, IEqualityComparer<string>
    {
        #region Properties

        private static DBStringComparer defaultComparer;
        private readonly StringComparer comparer;

        /// <summary>
        /// Gets a default case-sensitive, culture-aware compare method.
        /// </summary>
        public static DBStringComparer Default
        {
            get
            {
                // Lazy creation without locking; concurrent first calls may make separate
                // instances, which all behave the same.
                if (defaultComparer == null)
                    defaultComparer = new DBStringComparer();
                return defaultComparer;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DBStringComparer class.
        /// </summary>
        public DBStringComparer()
            : this(StringComparer.CurrentCulture)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DBStringComparer class with the specified StringComparer instance.
        /// </summary>
        /// <param name="comparer">The StringComparer to use as the basis of comparisons.</param>
        public DBStringComparer(StringComparer comparer)
        {
            if (comparer == null) throw new ArgumentNullException("comparer");
            this.comparer = comparer;
        }

        #endregion

        #region IComparer<string> and IEqualityComparer<string> members

        /// <summary>
        /// Compares two strings.
        /// </summary>
        /// <param name="x">The first string to compare.</param>
        /// <param name="y">The second string to compare.</param>
        /// <returns>A signed integer that indicates the relative pattern of the two strings 
        /// being compared, and returns a value that is less than zero if x precedes y in 
        /// the sort order,zero if x and y are equivalent, or greater than zero if x follows y.</returns>
        /// <remarks>Unlike System.StringComparer, this compare function considers
        /// null strings to be empty strings.</remarks>
        public int Compare(string x, string y)
        {
            return comparer.Compare(x ?? string.Empty, y ?? string.Empty);
        }

        public bool Equals(string x, string y)
        {
            return comparer.Equals(x ?? string.Empty, y ?? string.Empty);
        }

        public int GetHashCode(string obj)
        {
            // Hashing uses the same null mapping as Equals, so strings that compare equal give the
            // same hash code.
            return comparer.GetHashCode(obj ?? string.Empty);
        }

        #endregion
    }
}
