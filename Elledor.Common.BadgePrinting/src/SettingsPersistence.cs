/*
 * Keeps string settings in memory by key and saves or loads them as an XML list of key/value pairs
 * in a file under the per-user local application data folder. Reading an unknown key gives an
 * empty string, and setting a key replaces its entry. Loading replaces everything in memory only
 * when the file exists. Failures during save or load are passed on to the caller, and the file is
 * closed in either case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Elledor.Common.BadgePrinting {
    public class SettingsPersistence {
        private string _FileName;
        private Dictionary<string, SettingsPersistenceData> Data = new Dictionary<string, SettingsPersistenceData>();

        public SettingsPersistence()
            : this("ApplicationSettings.config") {
        }
        public SettingsPersistence(string filename) {
            _FileName = filename;
        }

        public string FileName {
            get {
                return _FileName;
            }
        }
        /// <summary>
        /// A missing key yields a fresh entry's Value, which is the empty string, and nothing is
        /// added to the dictionary.
        /// </summary>
        public string this[string key] {
            get {
                SettingsPersistenceData value;
                Data.TryGetValue(key, out value);
                if ( value == null ) value = new SettingsPersistenceData();
                return value.Value;
            }
            set {
                Data[key] = new SettingsPersistenceData(key, value);
            }
        }
        /// <summary>
        /// Overwrites the whole file with the current entries; entries are written in the
        /// dictionary's enumeration order.
        /// </summary>
        public void SaveAppSettings() {
            StreamWriter outputfile = null;
            XmlSerializer serializer = null;
            try {
                List<SettingsPersistenceData> data = new List<SettingsPersistenceData>(Data.Values);

                serializer = new XmlSerializer(typeof(List<SettingsPersistenceData>));
                outputfile = new StreamWriter(Path.Combine(Application.LocalUserAppDataPath, _FileName), false);
                serializer.Serialize(outputfile, data);
            }
            catch (Exception e) {
                throw e;
            }
            finally {
                if (outputfile != null) outputfile.Close(); 
            }
        }
        /// <summary>
        /// Returns false without touching memory when the file is missing. A file holding the same
        /// key twice makes Add throw, and that exception reaches the caller after Clear has already
        /// emptied memory.
        /// </summary>
        public bool LoadAppSettings() {
            XmlSerializer reader = null;
            FileStream file = null;
            bool loaded = false;
            try {
                reader = new XmlSerializer(typeof(List<SettingsPersistenceData>));
                FileInfo fileInfo = new FileInfo(Path.Combine(Application.LocalUserAppDataPath, _FileName));
                if (fileInfo.Exists) {
                    file = fileInfo.OpenRead();
                    List<SettingsPersistenceData> data = (List<SettingsPersistenceData>)reader.Deserialize(file);
                    Data.Clear();
                    foreach (SettingsPersistenceData d in data) Data.Add(d.Key, d);
                    loaded = true;
                }
            }
            catch (Exception e) {
                throw e;
            }
            finally {
                if (file != null) file.Close();
            }
            return loaded;
        }
    }

    /// <summary>
    /// XmlSerializer needs the public parameterless constructor and the public read/write Key and
    /// Value properties to rebuild entries.
    /// </summary>
    public class SettingsPersistenceData {
        private string _Key = string.Empty;
        private string _Value = string.Empty;

        public SettingsPersistenceData() { }
        public SettingsPersistenceData(string key, string value) {
            Key = key;
            Value = value;
        }
        public string Key {
            get {
                return _Key;
            }
            set {
                _Key = value; 
            }
        }

        public string Value {
            get {
                return _Value;
            }
            set {
                _Value = value;
            }
        }
    }
}
