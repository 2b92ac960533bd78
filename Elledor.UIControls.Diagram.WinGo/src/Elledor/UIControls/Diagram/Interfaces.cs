using System;

using Northwoods.Go;

namespace Elledor.UIControls.Diagram
{
    /// <summary>
    /// Public enumeration for types of organizations a particular item is associated with
    /// <para>These values need to match SetPersonnelStatus.cOrganizationType ordinal values</para>
    /// </summary>
    public enum CommandOrganizationType : byte
    {
        EmergencyManagementAgency = (byte)'A',
        EmergencyMedicalServices = (byte)'E',
        FireService = (byte)'F',
        GovernmentAdministrative = (byte)'G',
        Hazmat = (byte)'M',
        HealthCare = (byte)'H',
        LawEnforcement = (byte)'P',
        Other = (byte)'O',
        PublicHealth = (byte)'D',
        PublicSafetyCommunications = (byte)'C',
        PublicWorks = (byte)'W',
        SearchAndRescue = (byte)'S',
        Unknown = (byte)'Z',
        Education = (byte)'K',
        Volunteer = (byte)'V',
    }

    /// <summary>
    /// Public enumeration for types of triage for a patient
    /// <para>These values need to match SetPatientProgerssStatus.cTriageCode ordinal values</para>
    /// </summary>
    public enum CommandPatientTriage
    {
        Red = 1,
        Yellow = 2,
        Green = 3,
        White = 4,
        Black = 5,
        Unknown = -1,
    }

    /// <summary>
    /// Public enumeration for resource type
    /// </summary>
    public enum CommandResourceType
    {
        Assignment = 1,
        Patient = 2,
        Person = 3,
        Equipment = 4,
        Team = 5,
        Note = 6,
        Timer = 7,
        Card = 8,
    }

    /// <summary>
    /// Enumeration for types of roles within a team
    /// </summary>
    public enum CommandTeamRole
    {
        Leader = 1,
        Engineer = 2,
        Firefighter = 3,
    }

    /// <summary>
    /// This interface represents the palette that is shown when the user is in editor/command mode for the IncidentView
    /// </summary>
    public interface IElledorPalette
    {
        IElledorPaletteNode AssignmentNode { get; }
        IElledorPaletteNode TeamNode { get; }
        IElledorPaletteNode PersonnelNode { get; }
        IElledorPaletteNode EquipmentNode { get; }
        IElledorPaletteNode PatientNode { get; } 
        IElledorPaletteNode NoteNode { get; }
        IElledorPaletteNode TimerNode { get; }
    }

    /// <summary>
    /// This interface represents the palette node that exists inside the IElledorPalette
    /// </summary>
    public interface IElledorPaletteNode 
    {
        string NodeText { get; }
        CommandResourceType ResourceType { get; set; }
    }

    /// <summary>
    /// This interface represents the record area of the application (ie, the main part of the app that displays the incident map and event info)
    /// </summary>
    public interface IElledorView
    {
        /// <summary>
        /// Property that can be used to set the zoom factor on the internal Diagram object
        /// </summary>
        float DocScale { get; set; }

        /// <summary>
        /// Adjusts the zoom factor to fit the entire diagram into the viewable region
        /// </summary>
        void ZoomFit();
        /// <summary>
        /// Adjusts the zoom factor to fit the entire diagram's width into the viewable region
        /// </summary>
        void ZoomWidth();
        /// <summary>
        /// Activates the mouse tool to let the user draw a zoom rectangle
        /// </summary>
        void DoZoomBox();

        event EventHandler ZoomComplete;
        void OnZoomComplete(EventArgs args);
    }
}
