using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;

namespace Printing.Tests
{
    /// <summary>
    /// An IDs Plus design folder for the tests, found as the code finds it: Mono's registry (kept in a temp folder through
    /// MONO_REGISTRY_PATH) holds HKLM SOFTWARE\Contoso\IDsPlus\ENVIRONMENT "Design Base"; its "Design Files" folder holds
    /// Globals.gdx, the project IncidentRTag.BDB (fields 1 First_Name, 2 Last_Name) and the design Front.BDX (a build
    /// line using both fields), in the fixed-size record formats IDDesignReader parses.
    /// </summary>
    internal static class Designs
    {
        public static readonly string Base;
        /// <summary>The header record of every design file.</summary>
        public static readonly string[] Header = { "H", "3:05:03", "04/26/2007", "10:33:44PM", "ADMIN", "TEST" };
        public static string Folder { get { return Path.Combine(Base, "Design Files"); } }

        static Designs()
        {
            Base = Path.Combine(Path.GetTempPath(), "PrintingTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Base, "Design Files"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Base, "registry"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Contoso\IDsPlus\ENVIRONMENT"))
                key.SetValue("Design Base", Base);

            Write("Globals.gdx", 423, Header, new[] { "h" });
            Write("IncidentRTag.BDB", 300, Header, new[] { "D", "IncidentRTag" },
                new[] { "F", "1", "First_Name", "Text" }, new[] { "F", "2", "Last_Name", "Text" }, new[] { "h" });
            Write("Front.BDX", 1221, Header, new[] { "N", "1", "0", "IncidentRTag", "1", "F", "F", "P", "300" },
                new[] { "B", "1", "", "", "0", "0", "0", "line" },
                new[] { "B", "1", "F", "1", "0", "1", "0" }, new[] { "B", "1", "F", "2", "0", "2", "0" }, new[] { "h" });
        }

        /// <summary>Records of a 2-byte divider and a zero-padded body of fields, each ended by a zero byte.</summary>
        public static void Write(string file, int length, params string[][] records)
        {
            using (FileStream fs = File.Create(Path.Combine(Folder, file)))
                foreach (string[] record in records)
                {
                    byte[] body = new byte[length];
                    byte[] fields = Encoding.ASCII.GetBytes(string.Join("\0", record) + "\0");
                    Array.Copy(fields, body, fields.Length);
                    fs.Write(new byte[] { 13, 10 }, 0, 2);
                    fs.Write(body, 0, length);
                }
        }

        /// <summary>The records of a spool file (64 bytes: '>', 0, then zero-padded text) as their zero-separated fields.</summary>
        public static List<string[]> SpoolRecords(string file)
        {
            byte[] bytes = File.ReadAllBytes(file);
            List<string[]> records = new List<string[]>();
            for (int i = 0; i + 64 <= bytes.Length; i += 64)
                records.Add(Encoding.ASCII.GetString(bytes, i + 2, 62).TrimEnd('\0').Split('\0'));
            return records;
        }

        /// <summary>The spool files the stand-in spooler took from this folder (its printed/ folder).</summary>
        public static string[] Printed(string folder)
        {
            string printed = Path.Combine(folder, "printed");
            return Directory.Exists(printed) ? Directory.GetFiles(printed, "ITISpoolFile*") : new string[0];
        }
    }
}
