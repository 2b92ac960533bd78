// Stand-in for the Datacard ID Works print server (idsdk.PrintServer.Interop): device software that can't be had.
// Each card (BeginCardByName .. EndCard) is written as text lines to IDWORKS_OUTPUT (else <temp>/IDWorks/printed)
// as card-<job>.txt: a header line, then "field=value" (file fields as "field=@path").
using System;
using System.IO;
using System.Text;

namespace idsdk.PrintServer.Interop
{
    public interface DataInput2
    {
        void Initialize();
        int BeginCardByName(string project, string card, bool print, bool wait, string printer, short copies, short options, bool preview);
        void SetFieldDataByName(string field, string data);
        void SetFieldDataFromFileByName(string field, string file, bool keep);
        void EndCard();
        void AbortCard(int jobID);
    }

    public class DataInput2Class : DataInput2
    {
        private static int _nextJob = 1;
        private StringBuilder _card;
        private int _job;

        public void Initialize() { }

        public int BeginCardByName(string project, string card, bool print, bool wait, string printer, short copies, short options, bool preview)
        {
            _job = _nextJob++;
            _card = new StringBuilder();
            _card.AppendLine(string.Format("printer={0};project={1};card={2};copies={3}", printer, project, card, copies));
            return _job;
        }

        public void SetFieldDataByName(string field, string data) { _card.AppendLine(field + "=" + data); }
        public void SetFieldDataFromFileByName(string field, string file, bool keep) { _card.AppendLine(field + "=@" + file); }

        public void EndCard()
        {
            string folder = Environment.GetEnvironmentVariable("IDWORKS_OUTPUT") ?? Path.Combine(Path.Combine(Path.GetTempPath(), "IDWorks"), "printed");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "card-" + _job + ".txt"), _card.ToString());
            _card = null;
        }

        public void AbortCard(int jobID) { _card = null; }
    }
}
