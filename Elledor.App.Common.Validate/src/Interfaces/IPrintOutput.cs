using System;

namespace Elledor.App.Common.Validate.Interfaces
{
    /// <summary>Where a print job goes: output (back end), content (record kind) and project.</summary>
    public interface IProjectDefinition
    {
        string Output { get; set; }
        string Content { get; set; }
        string Project { get; set; }
    }

    /// <summary>A project definition with a destination (printer or encoder).</summary>
    public interface IProjectDestination : IProjectDefinition
    {
        string Destination { get; set; }
    }

    /// <summary>A named print configuration.</summary>
    public interface IPrintOutput : IProjectDefinition
    {
        string Name { get; set; }
        string Design { get; set; }
        int StartingRecordNumber { get; set; }
        string Printer { get; set; }
        int Copies { get; set; }
        string ManagedOptions { get; set; }
    }

    /// <summary>A print configuration with its field list and card dates.</summary>
    public interface IPrintOutputFields : IPrintOutput
    {
        string[] Fields { get; set; }
        bool UseExistingDates { get; set; }
        DateTime Issued { get; set; }
        DateTime Expires { get; set; }
    }
}
