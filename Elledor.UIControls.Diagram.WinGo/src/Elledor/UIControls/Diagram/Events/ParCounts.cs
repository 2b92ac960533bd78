namespace Elledor.UIControls.Diagram.Events
{
    /// <summary>
    /// Personnel accountability counts of the resources on scene: teams (companies), equipment,
    /// responders and patients by triage colour.
    /// </summary>
    public class ParCounts
    {
        public int Companies { get; set; }
        public int Equipment { get; set; }
        public int Responders { get; set; }
        public int PatientRed { get; set; }
        public int PatientYellow { get; set; }
        public int PatientGreen { get; set; }
        public int PatientWhite { get; set; }
        public int PatientBlack { get; set; }
    }
}
