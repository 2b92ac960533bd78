/*
 * Orders NamedID values by up to three keys in turn, each one Ordinal, Code or Name. A later key
 * is consulted only when the earlier keys tie. It serves as the ordering for GetValuesArray, where
 * a full tie on all keys merges two entries.
 */
using System.Collections.Generic;
using Elledor.App.evacTRAX.Data;

namespace Elledor.App.evacTRAX.Data
{
    public sealed class NamedIDComparer : IComparer<NamedID>
    {
#region Private Members
        /// <summary>
        /// The default order is Ordinal, then Code, then Name.
        /// </summary>
        private NamedIDSortType[] _sort = new NamedIDSortType[]
        {
            NamedIDSortType.Ordinal,
            NamedIDSortType.Code,
            NamedIDSortType.Name
        };
#endregion

#region Constructor
        public NamedIDComparer() { }
        /// <summary>
        /// Undefined keeps the default order. Otherwise: Name gives Name, Code, Ordinal; Code gives
        /// Code, Name, Ordinal; Ordinal gives Ordinal, Name, Ordinal, so Code is never compared.
        /// </summary>
        public NamedIDComparer(NamedIDSortType primary)
        {
            if (primary == NamedIDSortType.Undefined)
                return;

            _sort[0] = primary;
            _sort[1] = (primary == NamedIDSortType.Name) ?
                    NamedIDSortType.Code : NamedIDSortType.Name;
            _sort[2] = NamedIDSortType.Ordinal;
        }
        public NamedIDComparer(NamedIDSortType primary,
            NamedIDSortType secondary, NamedIDSortType tertiary)
        {
            _sort[0] = primary;
            _sort[1] = secondary;
            _sort[2] = tertiary;
        }
#endregion

#region Public Properties
        public NamedIDSortType PrimarySort
        {
            get { return _sort[0]; }
            set { _sort[0] = value; }
        }
        public NamedIDSortType SecondarySort
        {
            get { return _sort[1]; }
            set { _sort[1] = value; }
        }
        public NamedIDSortType TertiarySort
        {
            get { return _sort[2]; }
            set { _sort[2] = value; }
        }
#endregion

#region IComparer<NamedID> Implementation
        /// <summary>
        /// Neither argument may be null. A key value that matches no case leaves the result at 0
        /// and moves on to the next key. Name and Code use string.CompareTo, which is
        /// culture-sensitive.
        /// </summary>
        public int Compare(NamedID x, NamedID y)
        {
            int result = 0;
            int i = 0;
            while (result == 0 && i < _sort.Length)
            {
                switch (_sort[i++])
                {
                    case NamedIDSortType.Ordinal:
                        result = x.Ordinal.CompareTo(y.Ordinal);
                        break;
                    case NamedIDSortType.Code:
                        result = x.Code.CompareTo(y.Code);
                        break;
                    case NamedIDSortType.Name:
                        result = x.Name.CompareTo(y.Name);
                        break;
                }
            }
            return result;
        }
#endregion
    }
}
