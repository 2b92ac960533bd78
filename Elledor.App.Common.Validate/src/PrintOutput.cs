using System;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.App.Common.Validate.Strings;

namespace Elledor.App.Common.Validate
{
    /// <summary>
    /// Holds output, content, project and destination names. There is no logic here.
    /// </summary>
    public class CProjectDestination : IProjectDestination
    {
        public string Output { get; set; }
        public string Content { get; set; }
        public string Project { get; set; }
        public string Destination { get; set; }
    }

    /// <summary>A print configuration; by default one starting record and one copy.</summary>
    public class CPrintOutput : IPrintOutput
    {
        public CPrintOutput()
        {
            StartingRecordNumber = 1;
            Copies = 1;
        }

        /// <summary>Takes output, content and project from the definition and names it after them.</summary>
        public CPrintOutput(IProjectDefinition definition) : this()
        {
            // A null definition keeps only the defaults, and Name, Output, Content and Project
            // stay null.
            if (definition == null) return;
            Output = definition.Output;
            Content = definition.Content;
            Project = definition.Project;
            // Name is set last because it is built from the three values copied just above.
            Name = Printing.ConfigName(Output, Content, Project);
        }

        public string Name { get; set; }
        public string Output { get; set; }
        public string Content { get; set; }
        public string Project { get; set; }
        public string Design { get; set; }
        public int StartingRecordNumber { get; set; }
        public string Printer { get; set; }
        public int Copies { get; set; }
        public string ManagedOptions { get; set; }
    }

    /// <summary>
    /// Issued and Expires are DateTime.MinValue and UseExistingDates is false until they are set.
    /// </summary>
    public class CPrintOutputFields : CPrintOutput, IPrintOutputFields
    {
        public string[] Fields { get; set; }
        public bool UseExistingDates { get; set; }
        public DateTime Issued { get; set; }
        public DateTime Expires { get; set; }
    }
}
