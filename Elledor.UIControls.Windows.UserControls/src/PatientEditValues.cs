/*
 * Gathers a patient's editable values (person, triage priority, gender, birth date and org ID)
 * into one object, with sentinel defaults for anything not supplied. The full constructor writes
 * each value through its property, except the org ID, which goes straight to its field. Every
 * property is a plain get/set over its backing field, apart from Name, which is derived from the
 * person, and TypePatient, which returns the fixed value "P".
 */
using System;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.UIControls.Windows.UserControls.Incident
{
    public class PatientEditValues
    {
        private TraxPerson _traxPerson;
        /// <summary>
        /// int.MinValue is the value left in place when no org ID is given.
        /// </summary>
        private int _OrgTraxID = int.MinValue;
        /// <summary>
        /// The default triage code is the text "-2147483648", not an empty string, so a blank check
        /// will not catch an unset code.
        /// </summary>
        private string _TriagePriorityCode = Int32.MinValue.ToString();
        private string _TriagePriorityName = string.Empty;
        private string _GenderCode = "U";
        private string _GenderName = String.Empty;
        /// <summary>
        /// The default constructor leaves DateTime.MinValue here when no birth date is supplied.
        /// </summary>
        private DateTime _BirthDate = DateTime.MinValue;
        /// <summary>
        /// Sets up default values
        /// </summary>
        public PatientEditValues()
        {
        }

        /// <summary>
        /// Sets up initial values based on specified patient data
        /// </summary>
        public PatientEditValues(TraxPerson mtraxPerson, String sTriagePriorityCode, String sTriagePriorityName, String sGenderCode, String sGenderName, DateTime dtBirthDate, int orgTraxID)
        {
            traxPerson = mtraxPerson;
            TriagePriorityCode = sTriagePriorityCode;
            TriagePriorityName = sTriagePriorityName;
            GenderCode = sGenderCode;
            GenderName = sGenderName;
            BirthDate = dtBirthDate;
            // Writing the field directly has the same effect as the setter, because the setter
            // does nothing else.
            _OrgTraxID = orgTraxID;
        }
        
        #region Properties
        
        public int OrgTraxID
        {
            get { return _OrgTraxID; }
            set { _OrgTraxID = value; }
        }
        public TraxPerson traxPerson
        {
            get { return _traxPerson; }
            set { _traxPerson = value; }
        }
        public String Name
        {
            // Returns an empty string instead of null when no person is set, and only ever exposes
            // the last name.
            get { if (traxPerson == null) { return string.Empty; } else { return traxPerson.LastName; } ; }
        }
        
        public String TypePatient 
        {
           // This value has no setter and does not depend on any field.
           get { return "P"; }
        }

        public String TriagePriorityCode
        {
            get { return _TriagePriorityCode; }
            set { _TriagePriorityCode = value; }
        }
        public String TriagePriorityName
        {
            get { return _TriagePriorityName; }
            set { _TriagePriorityName = value; }
        }
        public String GenderCode
        {
            get { return _GenderCode; }
            set { _GenderCode = value; }
        }
        public String GenderName
        {
            get { return _GenderName; }
            set { _GenderName = value; }
        }
        public DateTime BirthDate
        {
            get { return _BirthDate; }
            set { _BirthDate = value; }
        }
        #endregion
    }
}
