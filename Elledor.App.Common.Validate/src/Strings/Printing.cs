using System.Collections.Generic;

namespace Elledor.App.Common.Validate.Strings
{
    public static class Printing
    {
        /// <summary>
        /// The display name of a print configuration: its non-empty output, content and project
        /// joined by " - ", e.g. "IDDesigner - People - IncidentRTag".
        /// </summary>
        public static string ConfigName(string output, string content, string project)
        {
            List<string> parts = new List<string>(3);
            foreach (string part in new[] { output, content, project })
                if (!string.IsNullOrEmpty(part)) parts.Add(part.Trim());
            return string.Join(" - ", parts.ToArray());
        }
    }
}
