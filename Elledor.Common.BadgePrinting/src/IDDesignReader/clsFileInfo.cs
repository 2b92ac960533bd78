/*
 * Plain holder for the company, version, file type, file date and file time strings of one file
 * header. It keeps date and time as separate unparsed strings, with no validation. The
 * parameterless constructor leaves all five null, and the other constructor passes each argument
 * through its public setter.
 */
using System;
using System.Xml.Serialization;

namespace Elledor.Common.BadgePrinting.IDDesignReader
{
    public class clsFileInfo
    {
        private string _Company = null;
        private string _Version = null;
        private string _FileType = null;
        private string _FileDate = null;
        private string _FileTime = null;

        public clsFileInfo() { }
        public clsFileInfo(string company, string version, string fileType, string fileDate, string fileTime) : this()
        {
            Company = company; Version = version; FileType = fileType;
            FileDate = fileDate; FileTime = fileTime;
        }

        public string Company { get { return _Company; } set { _Company = value; } }
        public string Version { get { return _Version; } set { _Version = value; } }
        public string FileType { get { return _FileType; } set { _FileType = value; } }
        public string FileDate { get { return _FileDate; } set { _FileDate = value; } }
        public string FileTime { get { return _FileTime; } set { _FileTime = value; } }
    }
}
