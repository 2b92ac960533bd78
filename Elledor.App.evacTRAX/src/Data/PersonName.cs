/*
 * Holds a person's name as five optional parts (title, first, middle, last, suffix) and supports
 * equality, ordering, cloning and formatting. Parts can be filled from another name, a string
 * array, or the two IDecode name structures, and every setter stores an empty string as null.
 * Equality compares all five parts with ordinal string ==, while ordering ranks by last, first,
 * middle and then suffix using current-culture comparison; title plays no part in ordering.
 * ToString gives a fixed "Title Last, First Middle Suffix" layout and ToString(format) substitutes
 * letter placeholders.
 */
using System;
using System.Text;
using Elledor.Common.IDecode;

namespace Elledor.App.evacTRAX.Data
{
    public class PersonName : ICloneable, IEquatable<PersonName>, IComparable, IComparable<PersonName>
    {
        #region Constants (1)

        /// <summary>
        /// Culture-sensitive comparison used to rank differing parts in every ordering operator.
        /// </summary>
        private const StringComparison DefaultComparison = StringComparison.CurrentCulture;

        #endregion Constants (1)

        #region Members (6)

        /// <summary>
        /// Backing fields for last, middle, first, title and suffix. Through the setters a part is
        /// either null or non-empty; Set(PersonName) copies them straight across from another
        /// instance, which keeps that rule.
        /// </summary>
        private string _l;
        private string _m;
        private string _f;
        private string _t;
        private string _s;

        #endregion Members (6)

        #region Operators (6)

        public static bool operator ==(PersonName lhs, PersonName rhs)
        {
            // Two nulls are equal and exactly one null is unequal; otherwise all five parts must
            // match by ordinal, case-sensitive string equality.
            if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null))
                return ReferenceEquals(lhs, rhs);

            return (lhs.Middle == rhs.Middle &&
                    lhs.First == rhs.First &&
                    lhs.Last == rhs.Last &&
                    lhs.Suffix == rhs.Suffix &&
                    lhs.Title == rhs.Title);
        }

        public static bool operator !=(PersonName lhs, PersonName rhs)
        {
            // Mirror of ==, so != is always its negation.
            if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null))
                return !ReferenceEquals(lhs, rhs);

            return (lhs.Middle != rhs.Middle ||
                    lhs.First != rhs.First ||
                    lhs.Last != rhs.Last ||
                    lhs.Title != rhs.Title ||
                    lhs.Suffix != rhs.Suffix);
        }

        public static bool operator <(PersonName lhs, PersonName rhs)
        {
            // Null ranks below any name: a null right side is never greater, and a null left side
            // is below any non-null right side.
            if (rhs == null)
                return false;

            if (lhs == null)
                return true;

            // Each part is compared only when all earlier parts are equal by ==. E.g. last "Cruz"
            // vs "Cruz", first "Ana" vs "Bo": the lasts match, so the result is Compare("Ana",
            // "Bo") < 0, which is true.
            if (lhs.Last == rhs.Last)
            {
                if (lhs.First == rhs.First)
                {
                    if (lhs.Middle == rhs.Middle)
                        return (String.Compare(lhs.Suffix, rhs.Suffix, DefaultComparison) < 0);

                    return (String.Compare(lhs.Middle, rhs.Middle, DefaultComparison) < 0);
                }

                return (String.Compare(lhs.First, rhs.First, DefaultComparison) < 0);
            }

            return (String.Compare(lhs.Last, rhs.Last, DefaultComparison) < 0);
        }

        public static bool operator <=(PersonName lhs, PersonName rhs)
        {
            // Null is at or below everything, including another null; a non-null left side is
            // never at or below null.
            if (lhs == null)
                return true;

            if (rhs == null)
                return false;

            // Same cascade as <, with the final suffix step also accepting equal suffixes, so two
            // names equal in last, first, middle and suffix satisfy <=.
            if (lhs.Last == rhs.Last)
            {
                if (lhs.First == rhs.First)
                {
                    if (lhs.Middle == rhs.Middle)
                        return (String.Compare(lhs.Suffix, rhs.Suffix, DefaultComparison) <= 0);

                    return (String.Compare(lhs.Middle, rhs.Middle, DefaultComparison) < 0);
                }
                
                return (String.Compare(lhs.First, rhs.First, DefaultComparison) < 0);
            }

            return (String.Compare(lhs.Last, rhs.Last, DefaultComparison) < 0);
        }

        public static bool operator >(PersonName lhs, PersonName rhs)
        {
            // Null is never above anything, and any non-null name is above null.
            if (lhs == null)
                return false;

            if (rhs == null)
                return true;

            if (lhs.Last == rhs.Last)
            {
                if (lhs.First == rhs.First)
                {
                    if (lhs.Middle == rhs.Middle)
                        return (String.Compare(lhs.Suffix, rhs.Suffix, DefaultComparison) > 0);

                    return (String.Compare(lhs.Middle, rhs.Middle, DefaultComparison) > 0);
                }

                return (String.Compare(lhs.First, rhs.First, DefaultComparison) > 0);
            }

            return (String.Compare(lhs.Last, rhs.Last, DefaultComparison) > 0);
        }

        public static bool operator >=(PersonName lhs, PersonName rhs)
        {
            // Anything is at or above null, including null; null is never at or above a non-null
            // name.
            if (rhs == null)
                return true;

            if (lhs == null)
                return false;

            if (lhs.Last == rhs.Last)
            {
                if (lhs.First == rhs.First)
                {
                    if (lhs.Middle == rhs.Middle)
                        return (String.Compare(lhs.Suffix, rhs.Suffix, DefaultComparison) >= 0);

                    return (String.Compare(lhs.Middle, rhs.Middle, DefaultComparison) > 0);
                }

                return (String.Compare(lhs.First, rhs.First, DefaultComparison) > 0);
            }

            return (String.Compare(lhs.Last, rhs.Last, DefaultComparison) > 0);
        }

        #endregion Operators

        #region Constructors (4)

        /// <summary>
        /// Copies all five parts from name, which must not be null.
        /// </summary>
        public PersonName(PersonName name)
        {
            Set(name);
        }

        public PersonName(IDecode.PC.stCCName name)
        {
            // Title and suffix stay null; first, middle and last are taken only when the decode
            // status is SUCCESSFUL, otherwise the name stays empty.
            Title = null;
            Suffix = null;

            if (name.Status == IDecodeManager.CCNameStatus.SUCCESSFUL)
            {
                First = name.First;
                Middle = name.Middle;
                Last = name.Last;
            }
        }

        public PersonName(IDecode.PC.stName name)
        {
            // Each part is read through IDecodeManager.GetTextFromStInfo, and the structure's
            // Prefix becomes the title.
            First = IDecodeManager.GetTextFromStInfo(name.First);
            Middle = IDecodeManager.GetTextFromStInfo(name.Middle);
            Last = IDecodeManager.GetTextFromStInfo(name.Last);
            Title = IDecodeManager.GetTextFromStInfo(name.Prefix);
            Suffix = IDecodeManager.GetTextFromStInfo(name.Suffix);
        }

        public PersonName()
        {
        }

        #endregion Constructors

        #region Properties (8)

        public string First
        {
            get { return _f; }
            // An empty string is stored as null, so First is either null or non-empty; the same
            // rule holds for every part setter.
            set { _f = (value == String.Empty) ? null : value; }
        }

        public string FirstInitial
        {
            // First letter of the first name, e.g. "Ana" gives "A"; an absent first name gives an
            // empty string, never null.
            get { return (_f == null || _f.Length <= 0) ? String.Empty : _f[0].ToString(); }
        }

        public bool IsEmpty
        {
            get
            {
                // True only when all five parts are null or empty, title and suffix included.
                return (String.IsNullOrEmpty(_f) &&
                        String.IsNullOrEmpty(_m) &&
                        String.IsNullOrEmpty(_l) &&
                        String.IsNullOrEmpty(_s) &&
                        String.IsNullOrEmpty(_t));
            }
        }

        public string Last
        {
            get { return _l; }
            set { _l = (value == String.Empty) ? null : value; }
        }

        public string LastInitial
        {
            get { return (_l == null || _l.Length <= 0) ? String.Empty : _l[0].ToString(); }
        }

        public string Middle
        {
            get { return _m; }
            set { _m = (value == String.Empty) ? null : value; }
        }

        public string MiddleInitial
        {
            get { return (_m == null || _m.Length <= 0) ? String.Empty : _m[0].ToString(); }
        }

        public string Suffix
        {
            get { return _s; }
            set { _s = (value == String.Empty) ? null : value; }
        }

        public string Title
        {
            get { return _t; }
            set { _t = (value == String.Empty) ? null : value; }
        }

        #endregion Properties

        #region Methods (16)

        // Public Methods (11) 

        public object Clone()
        {
            return new PersonName(this);
        }

        public int CompareTo(object obj)
        {
            // A non-PersonName argument becomes null, which ranks below this name, so the result
            // is 1.
            return CompareTo(obj as PersonName);
        }

        public int CompareTo(PersonName other)
        {
            // Names differing only in title are neither < nor >, so they return 0 here even though
            // Equals reports them unequal.
            if (this < other)
                return -1;

            if (this > other)
                return 1;

            return 0;
        }

        public override bool Equals(object obj)
        {
            // A non-PersonName argument becomes null and so compares unequal.
            return Equals(obj as PersonName);
        }

        public bool Equals(PersonName other)
        {
            return this == other;
        }

        public override int GetHashCode()
        {
            // XOR of the hashes of the non-null parts; names equal under == have identical parts
            // and so identical hashes. An empty name hashes to 0.
            int hashCode = 0;

            if (_t != null)
                hashCode ^= _t.GetHashCode();

            if (_l != null)
                hashCode ^= _l.GetHashCode();

            if (_f != null)
                hashCode ^= _f.GetHashCode();

            if (_m != null)
                hashCode ^= _m.GetHashCode();

            if (_s != null)
                hashCode ^= _s.GetHashCode();

            return hashCode;
        }

        public void Set(PersonName name)
        {
            _f = name._f;
            _m = name._m;
            _l = name._l;
            _s = name._s;
            _t = name._t;
        }

        public void Set(string[] name)
        {
            if (name == null || name.Length == 0)
            {
                _f = null;
                _m = null;
                _l = null;
                _s = null;
                _t = null;
                return;
            }

            // Positions map as first, middle, last, title, suffix; missing positions become null
            // and extra ones are ignored. E.g. {"Ana", "", "Cruz"} sets first Ana, middle null
            // because empty becomes null, last Cruz, and title and suffix null.
            First = name[0];
            Middle = (name.Length > 1) ? name[1] : null;
            Last = (name.Length > 2) ? name[2] : null;
            Title = (name.Length > 3) ? name[3] : null;
            Suffix = (name.Length > 4) ? name[4] : null;
        }

        /// <summary>
        /// Same rules as the stCCName constructor. Every part is cleared first, so a status that
        /// is not successful leaves the name empty.
        /// </summary>
        public void Set(IDecode.PC.stCCName name)
        {
            Title = null;
            Suffix = null;
            First = null;
            Middle = null;
            Last = null;

            if (name.Status == IDecodeManager.CCNameStatus.SUCCESSFUL)
            {
                First = name.First;
                Middle = name.Middle;
                Last = name.Last;
            }
        }

        public void Set(IDecode.PC.stName name)
        {
            First = IDecodeManager.GetTextFromStInfo(name.First);
            Middle = IDecodeManager.GetTextFromStInfo(name.Middle);
            Last = IDecodeManager.GetTextFromStInfo(name.Last);
            Title = IDecodeManager.GetTextFromStInfo(name.Prefix);
            Suffix = IDecodeManager.GetTextFromStInfo(name.Suffix);
        }

        public override string ToString()
        {
            // The 5 extra characters cover the separators: the space after title, ", " after last,
            // the space after first and the space after middle.
            int capacity = 5;

            if (Title != null) capacity += Title.Length;
            if (First != null) capacity += First.Length;
            if (Middle != null) capacity += Middle.Length;
            if (Last != null) capacity += Last.Length;
            if (Suffix != null) capacity += Suffix.Length;

            StringBuilder stringBuilder = new StringBuilder(capacity);

            // Absent parts are skipped. E.g. title "Dr", last "Cruz", first "Ana" gives "Dr Cruz,
            // Ana " with the trailing space left after the first name.
            if (!String.IsNullOrEmpty(Title))
            {
                stringBuilder.Append(Title);
                stringBuilder.Append(' ');
            }

            if (!String.IsNullOrEmpty(Last))
            {
                stringBuilder.Append(Last);
                stringBuilder.Append(", ");
            }

            if (!String.IsNullOrEmpty(First))
            {
                stringBuilder.Append(First);
                stringBuilder.Append(' ');
            }

            if (!String.IsNullOrEmpty(Middle))
            {
                stringBuilder.Append(Middle);
                stringBuilder.Append(' ');
            }

            if (!String.IsNullOrEmpty(Suffix))
                stringBuilder.Append(Suffix);

            return stringBuilder.ToString();
        }

        public string ToString(string format)
        {
            // A null format falls back to ToString(), and an empty format returns empty.
            if (format == null)
                return ToString();

            if (format == String.Empty)
                return format;

            bool escape = false;
            StringBuilder stringBuilder = new StringBuilder();

            foreach (char c in format)
            {
                // After a backslash, one of the eight placeholder letters is written literally;
                // any other character keeps its backslash, so "\L" gives "L" but "\n" gives "\n".
                // A backslash ending the format writes nothing.
                if (escape)
                {
                    if (c != 'm' &&
                        c != 'M' &&
                        c != 'f' &&
                        c != 'F' &&
                        c != 'l' &&
                        c != 'L' &&
                        c != 'T' &&
                        c != 'S')
                    {
                        stringBuilder.Append('\\');
                    }

                    stringBuilder.Append(c);
                    escape = false;
                }
                else
                {
                    // Placeholders are case-sensitive: lowercase f, l and m give initials, while
                    // uppercase F, L, M, T and S give whole parts; every other character,
                    // including lowercase t and s, is copied. E.g. "L, F m." with last Cruz, first
                    // Ana, middle Lee gives "Cruz, Ana L.", and absent parts add nothing.
                    switch (c)
                    {
                        case 'f': //first initial
                            stringBuilder.Append(FirstInitial);
                            break;

                        case 'F': //whole first name
                            stringBuilder.Append(First);
                            break;

                        case 'l': //last initial
                            stringBuilder.Append(LastInitial);
                            break;

                        case 'L': //whole last name
                            stringBuilder.Append(Last);
                            break;

                        case 'm': //middle initial
                            stringBuilder.Append(MiddleInitial);
                            break;

                        case 'M': //whole middle name
                            stringBuilder.Append(Middle);
                            break;

                        case 'T': //whole title
                            stringBuilder.Append(Title);
                            break;

                        case 'S': //whole suffix
                            stringBuilder.Append(Suffix);
                            break;

                        case '\\':
                            escape = true;
                            break;

                        default:
                            stringBuilder.Append(c);
                            break;
                    }
                }
            }

            return stringBuilder.ToString();
        }

        #endregion Methods
    }
}
