/*
 * Pairs one equipment record with its qualification codes so both travel as a single value.
 */
using Elledor.DataAccess.Model.Incident;

namespace Elledor.UIControls.Windows.UserControls.Incident
{
    public class EquipmentEditValues
    {
        private TraxEquipment _traxEquipment = null;
        public TraxEquipment traxEquipment
        {
            get { return _traxEquipment; }
            set {  _traxEquipment = value; }
        }

        /// <summary>
        /// Starts as an empty array, so with the parameterless constructor callers get zero codes
        /// rather than null.
        /// </summary>
        private string[] _QualificationCodes = new string[] { };
        public string[] QualificationCodes
        {
            get { return _QualificationCodes; }
            set { _QualificationCodes = value; }
        }

        public EquipmentEditValues(){}
        
        /// <summary>
        /// Stores the given array reference without copying it, so later changes to that array show
        /// here.
        /// </summary>
        public EquipmentEditValues(TraxEquipment equipment, string[] sQualificationCodes)
        {
            traxEquipment = equipment;
            QualificationCodes = sQualificationCodes;
        }
    }
}
