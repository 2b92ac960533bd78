using System;
using System.Text;
using System.Text.RegularExpressions;
namespace Elledor.Common.Pii
{
    /// <summary>
    /// Structure for holding the information about blood pressure and for validating the input information.
    /// </summary>
    public struct BloodPressure : IEquatable<BloodPressure>
    {
        /// <summary>
        /// Compares the stored, already clamped fields, so two values built from 1200/80 and 999/80
        /// are equal.
        /// </summary>
        public static bool operator ==(BloodPressure l, BloodPressure r) { return l._systolic == r._systolic && l._diastolic == r._diastolic; }
        /// <summary>
        /// Kept as the exact negation of the equality operator; change both together.
        /// </summary>
        public static bool operator !=(BloodPressure l, BloodPressure r) { return l._systolic != r._systolic || l._diastolic != r._diastolic; }
        #region Parse
        /// <summary>
        /// Parses the specified blood pressure string.
        /// </summary>
        /// <param name="bpString">The blood pressure string.</param>
        /// <returns>Blood pressure.</returns>
        /// <exception cref="System.FormatException">Invalid blood pressure string.</exception>
        public static BloodPressure Parse(string bpString)
        {
            // Null and empty input throw FormatException rather than ArgumentNullException, so
            // callers catch a single exception type.
            if (string.IsNullOrEmpty(bpString)) throw new FormatException();
            // Accepts one to three digits on each side of a single slash, with optional
            // surrounding whitespace, for example " 120/80 ".
            if (!Regex.IsMatch(bpString, @"^\s*\d{1,3}\s*/\s*\d{1,3}\s*$")) throw new FormatException();
            // The pattern allows exactly one slash, so the split always yields two parts.
            string[] parts = bpString.Split('/');
            // int.Parse ignores the outer whitespace; the values then go through the property
            // setters and are clamped to 0..999.
            return new BloodPressure() { Systolic = int.Parse(parts[0]), Diastolic = int.Parse(parts[1]) };
        }
        #endregion
        #region ValidateValue
        /// <summary>
        /// Validates the value.
        /// </summary>
        /// <param name="sourceValue">The source value.</param>
        /// <returns>Value.</returns>
        private static int GetValue(int sourceValue)
        {
            // Clamps rather than throws, so out-of-range input is silently saturated: -5 becomes 0
            // and 1200 becomes 999.
            if (sourceValue < 0) return 0;
            else if (sourceValue > 999) return 999;
            else return sourceValue;
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the BloodPressure class.
        /// </summary>
        /// <param name="systolic">The systolic blood pressure.</param>
        /// <param name="diastolic">The diastolic blood pressure.</param>
        public BloodPressure(int systolic, int diastolic)
        {
            // The default struct value bypasses this constructor and is 0/0, which is still inside
            // the clamped range.
            _systolic = GetValue(systolic);
            _diastolic = GetValue(diastolic);
        }

        #region Systolic
        private int _systolic;
        /// <summary>
        /// Gets or sets the systolic BP component.
        /// Valid values are from 0 to 999 inclusive.
        /// </summary>
        public int Systolic
        {
            get { return _systolic; }
            set { _systolic = GetValue(value); }
        }
        #endregion
        #region Diastolic
        private int _diastolic;
        /// <summary>
        /// Gets or sets the diastolic BP component.
        /// Valid values are from 0 to 999 inclusive.
        /// </summary>
        public int Diastolic
        {
            get { return _diastolic; }
            set { _diastolic = GetValue(value); }
        }
        #endregion
        /// <summary>
        /// Returns a string representation of the BloodPressure object.
        /// </summary>
        /// <returns>A string representation.</returns>
        public override string  ToString()
        {
            // Seven characters fit the longest text, "999/999".
            StringBuilder sb = new StringBuilder(7);
            sb.Append(_systolic);
            sb.Append('/');
            sb.Append(_diastolic);
            return sb.ToString();
        }
        #region IEquatable<BloodPressure> Members
        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current System.Object.</param>
        /// <returns>true if the specified System.Object is equal to the current System.Object; otherwise, false.</returns>
        public override bool Equals(object obj) { return obj is BloodPressure && Equals((BloodPressure)obj); }
        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="bpInfo">An object to compare with this object.</param>
        /// <returns>true if the current object is equal to the bpInfo parameter; otherwise, false.</returns>
        public bool Equals(BloodPressure bpInfo) { return _systolic == bpInfo._systolic && _diastolic == bpInfo._diastolic; }
        /// <summary>
        /// Returns a hash code for the value represented by this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode() { return _systolic.GetHashCode() ^ _diastolic.GetHashCode(); }
        #endregion
    }
}
