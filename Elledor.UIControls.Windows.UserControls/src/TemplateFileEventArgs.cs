/*
 * Event data holding one file name.
 */
using System;

namespace Elledor.UIControls.Windows.UserControls.Incident
{
    public class TemplateFileEventArgs : EventArgs
    {
        /// <summary>
        /// FileName starts as an empty string; the setter stores any value, null included.
        /// </summary>
        private string _FileName = string.Empty;
        public TemplateFileEventArgs()
        {
        }

        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }
    }
}
