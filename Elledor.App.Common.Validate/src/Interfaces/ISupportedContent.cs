namespace Elledor.App.Common.Validate.Interfaces
{
    /// <summary>
    /// Which kinds of record a print/encode back end handles. Support* are the switches,
    /// Supports* what the back end reports (it may refuse a switched-on kind).
    /// </summary>
    public interface ISupportedContent
    {
        bool SupportAssignments { get; set; }
        bool SupportTeams { get; set; }
        bool SupportEquipment { get; set; }
        bool SupportEvacuees { get; set; }
        bool SupportPeople { get; set; }

        bool SupportsAssignments { get; }
        bool SupportsTeams { get; }
        bool SupportsEquipment { get; }
        bool SupportsEvacuees { get; }
        bool SupportsPeople { get; }
    }
}
