using System;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.UIControls.Windows.UserControls.Incident
{
    /// <summary>
    /// Value holder for one person being edited in PersonnelEdit (used by PersonnelEdit and 028's
    /// FrmPersonnel/FrmMain), in the pattern of PatientEditValues.
    /// </summary>
    public class PersonnelEditValues
    {
        private TraxPerson _traxPerson;
        /// <summary>
        /// DateTime.MinValue stands for an unknown birth date.
        /// </summary>
        private DateTime _BirthDate = DateTime.MinValue;
        private bool _RankIsNew;
        private string[] _QualificationCodes = new string[0];

        public PersonnelEditValues()
        {
        }

        #region Properties
        public TraxPerson traxPerson
        {
            get { return _traxPerson; }
            set { _traxPerson = value; }
        }
        public DateTime BirthDate
        {
            get { return _BirthDate; }
            set { _BirthDate = value; }
        }
        /// <summary>
        /// True when the rank typed in is not one of the listed ranks.
        /// </summary>
        public bool RankIsNew
        {
            get { return _RankIsNew; }
            set { _RankIsNew = value; }
        }
        public string[] QualificationCodes
        {
            get { return _QualificationCodes; }
            set { _QualificationCodes = value; }
        }
        #endregion
    }
}
