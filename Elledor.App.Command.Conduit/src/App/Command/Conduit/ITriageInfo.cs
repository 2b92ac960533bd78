using System;

namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// Triage data for one subject; clonable so an edit can work on a copy and then be applied back
    /// with CopyFrom.
    /// </summary>
    public interface ITriageInfo : ICloneable
    {
        ///<summary>
        /// Gets or sets the ID of the special needs type.
        /// </summary>
        int SpecialNeedsRefID { get; set; }
        ///<summary>
        /// Gets or sets the TraxID of the responder who will transport the subject.
        /// </summary>
        int TransportTraxID { get; set; }
        ///<summary>
        /// Gets or sets the time at which the subject will be transported to the expected medical facility.
        /// </summary>
        int TransportETA { get; set; }
        ///<summary>
        /// Gets or sets the age of the subject.
        /// </summary>
        int Age { get; set; }
        ///<summary>
        /// Gets or sets the units of the age of the subject (days, weeks, months, years, or decades).
        /// </summary>
        string AgeUnit { get; set; }
        ///<summary>
        /// Gets or sets the chief complaint or perceived cause of injury.
        /// </summary>
        string Complaint { get; set; }
        ///<summary>
        /// Gets or sets the triage priority code of the subject.
        /// </summary>
        string PriorityCode { get; set; }
        ///<summary>
        /// Gets or sets the triage priority name of the subject (Green (minor), Yellow (delayed), or Red (immediate).
        /// </summary>
        string PriorityName { get; set; }
        ///<summary>
        /// Gets or sets the classification level of the subject (Alive or Deceased).
        /// </summary>
        string Level { get; set; }
        ///<summary>
        /// Gets or sets the time at which the subject was triaged.
        /// </summary>
        DateTime TriageTime { get; set; }
        /// <summary>
        /// Copy the contents of another ITriageInfo into this one.
        /// </summary>
        /// <param name="triageInfo">The instance from which this instance will be updated.</param>
        void CopyFrom(ITriageInfo triageInfo);
        /// <summary>
        ///  The SetAgeFromDOB method computes the subject's age relative to the current date.
        /// </summary>
        /// <param name="birthDate">The date from which age will be calculated.</param>
        void SetAgeFromDOB(DateTime birthDate);
    }
}
