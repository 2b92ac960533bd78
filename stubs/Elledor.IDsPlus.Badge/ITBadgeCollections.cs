// Stand-in for the IDs Plus badge ActiveX type library (Elledor.IDsPlus.Badge): device software that can't be had.
// Only the 1-based file and field lists that 021's frmIDsPlus reads from the control.
using System;
using System.Collections.Generic;

namespace Elledor.IDsPlus.Badge
{
    /// <summary>A 1-based list of file names (data files or badge designs) with their record counts.</summary>
    public class ITFiles
    {
        private readonly List<string> _files = new List<string>();
        private readonly List<short> _records = new List<short>();

        public void Add(string file, short records) { _files.Add(file); _records.Add(records); }
        public short Count { get { return (short)_files.Count; } }
        public string get_File(short index) { return _files[index - 1]; }
        public short get_RecordsInDesign(short index) { return _records[index - 1]; }
    }

    /// <summary>The 1-based list of the fields of the selected badge: the stand-in reads no design content, so it is empty.</summary>
    public class ITFields
    {
        public short Count { get { return 0; } }
        public string get_Description(short index) { throw new ArgumentOutOfRangeException("index"); }
        public short get_FieldOnBadge(short index) { throw new ArgumentOutOfRangeException("index"); }
        public short get_FieldType(short index) { throw new ArgumentOutOfRangeException("index"); }
    }
}
