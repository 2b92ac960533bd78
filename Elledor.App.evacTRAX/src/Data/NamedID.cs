/*
 * Represents a lookup item as an ID, trimmed name and code, plus a sort ordinal. The setters
 * normalize input so name and code are never null and any negative ID becomes int.MinValue.
 * IsEmpty, Equals, the operators and the hash all work on ID, name and code only, so Ordinal
 * affects sorting but not identity. Set copies all four fields, and the copy constructor and Clone
 * go through it.
 */
using System;
using System.Data.Common;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Views.Incident;

namespace Elledor.App.evacTRAX.Data
{
    public partial class NamedID : ICloneable, IEquatable<NamedID>
    {
#region Public Properties
        public int ID
        {
            get { return _id; }
            // Example: -1 is stored as int.MinValue, while 0 is kept as is.
            set { _id = value < 0 ? int.MinValue : value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value == null ? string.Empty : value.Trim(); }
        }

        public string Code
        {
            get { return _code; }
            set { _code = value == null ? string.Empty : value.Trim(); }
        }

        public int Ordinal
        {
            get { return _ordinal; }
            set { _ordinal = value; }
        }
        /// <summary>
        /// Both 0 and int.MinValue count as no ID, but only when name and code are also blank.
        /// </summary>
        public bool IsEmpty
        {
            get { return (_id < 1 && _name == string.Empty && _code == string.Empty); }
        }
#endregion

#region Constructor
        public NamedID()
            : this(int.MinValue, null, null)
        {
        }
        public NamedID(int id, string name)
            : this(id, name, null)
        {
        }
        public NamedID(int id, string name, string code)
        {
            ID = id;
            Name = name;
            Code = code;
        }

        /// <summary>
        /// Starts from the empty state through this(), so a null argument yields an empty NamedID.
        /// </summary>
        public NamedID(NamedID namedID)
            : this()
        {
            Set(namedID);
        }
#endregion


#region Public Methods
        /// <summary>
        /// Leaves _ordinal as it was.
        /// </summary>
        public void Clear()
        {
            _name = string.Empty;
            _code = string.Empty;
            _id = int.MinValue;
        }

        /// <summary>
        /// Copies the fields directly without the property setters; the source's values were
        /// already normalized by its own setters.
        /// </summary>
        public void Set(NamedID namedID)
        {
            if (namedID == null)
            {
                Clear();
                return;
            }

            _ordinal = namedID._ordinal;
            _id = namedID._id;
            _name = namedID._name;
            _code = namedID._code;
        }

        public object Clone()
        {
            return new NamedID(this);
        }

        public override string ToString()
        {
            return _name;
        }

        public override bool Equals(object obj)
        {
            return obj is NamedID && Equals((NamedID)obj);
        }
        public bool Equals(NamedID other)
        {
            return ((other != null) && (other._code == Code) && (other._name == Name) && (other._id == ID));
        }
        /// <summary>
        /// The exact negation of Equals(NamedID); the != operator calls it.
        /// </summary>
        public bool NotEqual(NamedID other)
        {
            return ((other == null) || (other._code != Code) || (other._name != Name) || (other._id != ID));
        }

        public override int GetHashCode()
        {
            // The fields are never null, because every setter and Clear turns null into
            // string.Empty.
            return (this._id.GetHashCode() ^ this._code.GetHashCode() ^ this._name.GetHashCode());
        }

        public static bool operator ==(NamedID lhs, NamedID rhs)
        {
            return ((ReferenceEquals(lhs, null)) ? ReferenceEquals(rhs, null) : lhs.Equals(rhs));
        }
        public static bool operator !=(NamedID lhs, NamedID rhs)
        {
            return ((ReferenceEquals(lhs, null)) ? (!ReferenceEquals(rhs, null)) : lhs.NotEqual(rhs));
        }
#endregion


#region Private Members
        private int _id, _ordinal;
        private string _name, _code;
#endregion
    }
}
