// Stand-in for the IDs Plus print spooler COM server (ITIPrint32.ITIPrintSpooler, interop Elledor.IDsPlus.Print):
// device software that can't be had. It "takes" spool files like the real auto-loop spooler: every file in the
// auto-loop folder that matches prefix*suffix, and every file handed to NewSpoolFile, is moved into the
// printed/ folder beside it (a name already taken there gets a number), where the printout can be read.
using System.IO;

namespace Elledor.IDsPlus.Print
{
    public class ITIPrintSpoolerClass
    {
        private string _path = "", _prefix = "", _suffix = "";

        public int GetID() { return 1; }

        public void SetAutoLoopProcessing(string path, string prefix, string suffix)
        {
            _path = path; _prefix = prefix; _suffix = suffix;
            if (!Directory.Exists(path)) return;
            foreach (string file in Directory.GetFiles(path, prefix + "*" + suffix))
                NewSpoolFile(file);
        }

        public string GetAutoLoopPath() { return _path; }
        public string GetAutoLoopFilePrefix() { return _prefix; }
        public string GetAutoLoopFileSuffex() { return _suffix; }

        public void NewSpoolFile(string file)
        {
            if (!File.Exists(file)) return;
            string printed = Path.Combine(Path.GetDirectoryName(file), "printed");
            Directory.CreateDirectory(printed);
            string target = Path.Combine(printed, Path.GetFileName(file));
            for (int n = 1; File.Exists(target); n++)
                target = Path.Combine(printed, Path.GetFileNameWithoutExtension(file) + "-" + n + Path.GetExtension(file));
            File.Move(file, target);
        }
    }
}
