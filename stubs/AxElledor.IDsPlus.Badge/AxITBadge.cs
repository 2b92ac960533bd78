// Stand-in for the IDs Plus badge ActiveX control wrapper (AxElledor.IDsPlus.Badge.AxITBadge): device software
// that can't be had. A plain control: the design folder is the one IDs Plus is set up with (HKLM
// SOFTWARE\Contoso\IDsPlus\ENVIRONMENT "Design Base", + "Design Files", as 021's IDDesignReader reads it); its *.BDB
// files are the data files (projects), its *.BDX files the badges, both named without extension. It reads no design
// content, so a badge has no fields and one record. An output session collects the records added and CloseOutput
// writes them as text lines ("field=value") to <design folder>/spool/IDsPlus-<n>.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Elledor.IDsPlus.Badge;

namespace AxElledor.IDsPlus.Badge
{
    public class AxITBadge : Control, System.ComponentModel.ISupportInitialize
    {
        private string _selectedBadge = "";
        private string _selectedData = "";
        private StringBuilder _spool;
        private short _record;

        public AxITBadge() { Fields = new ITFields(); }

        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        public string DesignPath
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Contoso\IDsPlus\ENVIRONMENT"))
                    return Path.Combine(key == null ? "" : (string)key.GetValue("Design Base", ""), "Design Files");
            }
        }

        public short SkipLinkedBadges { get; set; }
        public short SpoolerOpened { get { return (short)(_spool == null ? 0 : 1); } }
        public short RecordsInDesign { get { return 1; } }
        public short CurrentRecordNumber { get { return _record; } }
        public string SelectedBadgeFile { get { return _selectedBadge; } }
        public string SelectedDataFile { get { return _selectedData; } }
        public ITFiles DataFiles { get { return List(".BDB"); } }
        public ITFiles Badges { get { return List(".BDX"); } }
        public ITFields Fields { get; private set; }

        public void InitializeControl() { }

        /// <summary>The design folder's files with this extension, by name without extension.</summary>
        private ITFiles List(string extension)
        {
            ITFiles files = new ITFiles();
            if (Directory.Exists(DesignPath))
                foreach (string f in Directory.GetFiles(DesignPath))
                    if (Path.GetExtension(f).ToUpperInvariant() == extension) files.Add(Path.GetFileNameWithoutExtension(f), 1);
            return files;
        }

        public short SelectBadgeFile(string badge) { _selectedBadge = badge; return 0; }
        public short SelectDataFile(string dataFile) { _selectedData = dataFile; return 0; }

        public short OpenOutput() { return OpenOutput(0, "", 1, 1, 0, ""); }

        public short OpenOutput(short outputAsDesignerData, string spoolDescription, short startingRecord, short copies, short forceDeleteImages, string printer)
        {
            _spool = new StringBuilder();
            _spool.AppendLine(string.Format("printer={0};design={1};data={2};copies={3};description={4}", printer, _selectedBadge, _selectedData, copies, spoolDescription));
            _record = startingRecord;
            return 0;
        }

        public short NextRecord()
        {
            if (_spool == null) return 1;
            _spool.AppendLine("--");
            _record++;
            return 0;
        }

        public short AddDataByDescription(string field, string value)
        {
            if (_spool == null) return 1;
            _spool.AppendLine(field + "=" + value);
            return 0;
        }

        public short AddImageByClipboard(string field, short clear)
        {
            if (_spool == null) return 1;
            if (!Clipboard.ContainsImage()) return 2;
            _spool.AppendLine(field + "=<image>");
            if (clear == 1) Clipboard.Clear();
            return 0;
        }

        public short CloseOutput()
        {
            if (_spool == null) return 1;
            string folder = Path.Combine(DesignPath, "spool");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "IDsPlus-" + DateTime.Now.Ticks + ".txt"), _spool.ToString());
            _spool = null;
            return 0;
        }

        public void CancelOutput() { _spool = null; }

        public short CallSpooler() { return 0; }
    }
}
