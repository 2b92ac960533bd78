using System;

namespace Elledor.UIControls.Diagram
{
    /// <summary>
    /// Raised when the diagram cannot carry out a change (unknown node, missing parent, failed move).
    /// </summary>
    [Serializable]
    public class DiagramException : Exception
    {
        public DiagramException(string message) : base(message) { }
        public DiagramException(string message, Exception innerException) : base(message, innerException) { }
    }
}
