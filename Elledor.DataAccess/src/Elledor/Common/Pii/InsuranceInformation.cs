using System;
namespace Elledor.Common.Pii
{
    /// <summary>
    /// Represents a collection of information that individusal owns about their insurance.
    /// </summary>
    public sealed class InsuranceInformation : ICloneable, IEquatable<InsuranceInformation>
    {
        /// <summary>
        /// Immutable after construction; both fields are trimmed and never null.
        /// </summary>
        private string _company;
        private string _policyNumber;
        private int _hashCode;
        /// <summary>
        /// Initializes a new instance of the InsuranceInformation class.
        /// </summary>
        /// <param name="info">InsuranceInformation object to use for initialization.</param>
        public InsuranceInformation(InsuranceInformation info)
        {
            // Copies the cached hash, which stays valid because the fields never change.
            if (info == null) throw new ArgumentNullException();
            _company = info._company;
            _policyNumber = info._policyNumber;
            _hashCode = info._hashCode;
        }
        /// <summary>
        /// Initializes a new instance of the InsuranceInformation class.
        /// </summary>
        /// <param name="companyName">Name of the company issued the insurance policy.</param>
        /// <param name="policyNumber">Policy number.</param>
        public InsuranceInformation(string companyName, string policyNumber)
        {
            // Null becomes empty and surrounding spaces are dropped, so " Acme " and "Acme" are
            // equal.
            companyName = (companyName == null ? string.Empty : companyName.Trim());
            policyNumber = (policyNumber == null ? string.Empty : policyNumber.Trim());
            _company = companyName;
            _policyNumber = policyNumber;
            // The hash is computed once, since the fields never change after construction.
            _hashCode = _company.GetHashCode() ^ _policyNumber.GetHashCode();
        }
        /// <summary>
        /// Gets the name of the insurance company that issued the policy.
        /// </summary>
        public string Company { get { return _company; } }
        /// <summary>
        /// Gets the policy number.
        /// </summary>
        public string PolicyNumber { get { return _policyNumber; } }

        #region ICloneable Members

        /// <summary>
        /// Creates copy of the object.
        /// </summary>
        /// <returns>Copy of the object.</returns>
        public object Clone() { return new InsuranceInformation(this); }

        #endregion
        #region IEquatable<InsuranceInformation> Members

        public override bool Equals(object obj) { return obj is InsuranceInformation && Equals((InsuranceInformation)obj); }
        /// <summary>
        /// The comparison is ordinal and case-sensitive on the trimmed values; a null argument
        /// gives false.
        /// </summary>
        public bool Equals(InsuranceInformation other) { return other != null && other._company == _company && other._policyNumber == _policyNumber; }
        public override int GetHashCode() { return _hashCode; }

        #endregion
    }
}
