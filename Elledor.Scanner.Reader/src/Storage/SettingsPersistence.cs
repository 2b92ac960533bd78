/*
 * Holds string key/value pairs and stores them as an XML file, or as an XML string, through
 * XmlSerializer with a list of SettingsPersistenceData. Each entry keeps its own key, so the
 * dictionary is rebuilt from the list on load. The filename constructor loads the file at once.
 * The data constructor only copies the given pairs, so a following SaveAppSettings replaces the
 * file with them. Errors from I/O and serialization are rethrown to the caller.
 */
namespace Elledor.Scanner.Reader.Storage
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    public class SettingsPersistence
    {
        // Constructor.
        public SettingsPersistence()
        {
        }

        // Constructor.
        public SettingsPersistence(string fullfilename)
        {
            this.FullFileName = fullfilename;
            this.LoadAppSettings();
        }

        public SettingsPersistence(string fullfilename, Dictionary<string, string> data)
        {
            this.FullFileName = fullfilename;
            foreach (string key in data.Keys)
            {
                // The indexer assignment replaces existing entries, so this never throws on a
                // repeated key.
                this.Data[key] = new SettingsPersistenceData(key, data[key]);
            }
        }

        // ---------Members
        private string _FullFileName;
        /// <summary>
        /// Keyed by the entry's own Key, so both always agree after a load.
        /// </summary>
        private Dictionary<string, SettingsPersistenceData> Data = new Dictionary<string, SettingsPersistenceData>();

        // ---------Properties

        // Filename
        public string FullFileName
        {
            get { return _FullFileName; }
            set { _FullFileName = value; }
        }

        // Access Data
        public string this[string key]
        {
            get
            {
                SettingsPersistenceData data;
                // A missing key gives a default entry whose Value is string.Empty, so reads never
                // return null for an absent key.
                this.Data.TryGetValue(key, out data);
                if (data == null)
                {
                    data = new SettingsPersistenceData();
                }

                return data.Value;
            }

            set { this.Data[key] = new SettingsPersistenceData(key, value); }
        }

        // Return the array of keys
        public string[] Keys
        {
            get
            {
                // Returns a copy, so callers can change the settings while looping over it.
                string[] keys = new string[this.Data.Count];
                this.Data.Keys.CopyTo(keys, 0);
                return keys;
            }
        }

        // ---------Methods

        // Method to persist application settings.
        public void SaveAppSettings()
        {
            StreamWriter s = null;
            XmlSerializer xs = null;

            try
            {
                //serialise object
                List<SettingsPersistenceData> d = new List<SettingsPersistenceData>(this.Data.Values);
                
                XmlRootAttribute xRoot = new XmlRootAttribute();
                // The root name is set explicitly and matches the one LoadAppSettings expects, so
                // a saved file can be read back.
                xRoot.ElementName = "ArrayOfSettingsPersistenceData";
                xRoot.IsNullable = true;
                
                xs = new XmlSerializer(typeof(List<SettingsPersistenceData>), xRoot);
                // The second argument is false, so an existing file is overwritten, not appended
                // to.
                s = new StreamWriter(this.FullFileName, false);
                xs.Serialize(s, d);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
        }

        // Method to load application settings
        public bool LoadAppSettings()
        {
            XmlSerializer xs = null;
            FileStream fs = null;
            bool bLoaded = false;

            try
            {
                XmlRootAttribute xRoot = new XmlRootAttribute();
                xRoot.ElementName = "ArrayOfSettingsPersistenceData";
                xRoot.IsNullable = true;

                xs = new XmlSerializer(typeof(List<SettingsPersistenceData>), xRoot);

                FileInfo fi = new FileInfo(this.FullFileName);

                // A missing file returns false and leaves Data as it was; the caller sees no keys
                // if nothing was loaded earlier.
                if (fi.Exists)
                {
                    fs = fi.OpenRead();
                    List<SettingsPersistenceData> loaded = xs.Deserialize(fs) as List<SettingsPersistenceData>;
                    // Data is cleared before entries are added, so a file with a repeated key
                    // throws from Add and leaves Data partly filled.
                    this.Data.Clear();
                    foreach (SettingsPersistenceData d in loaded)
                    {
                        this.Data.Add(d.Key, d);
                    }
                    bLoaded = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return bLoaded;
        }

        public override string ToString()
        {
            string d = string.Empty;

            StringWriter sw = new StringWriter();
            XmlSerializer xs = null;

            try
            {
                //serialise object
                List<SettingsPersistenceData> l = new List<SettingsPersistenceData>(this.Data.Values);
                // No root is given, so XmlSerializer uses its default name for this list type,
                // ArrayOfSettingsPersistenceData, which is the same root the file methods use.
                xs = new XmlSerializer(typeof(List<SettingsPersistenceData>));
                xs.Serialize(sw, l);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sw != null)
                {
                    d = sw.ToString();
                    sw.Close();
                    sw.Dispose();
                }
            }
            return d;
        }

        /// <summary>
        /// Replaces Data with the entries parsed from xml, and returns true on success. On failure
        /// the exception is rethrown, not reported as false.
        /// </summary>
        public bool FromString(string xml)
        {
            bool b = false;
            XmlSerializer xs = null;
            StringReader sr = null;

            try
            {
                sr = new StringReader(xml);
                xs = new XmlSerializer(typeof(List<SettingsPersistenceData>));
                List<SettingsPersistenceData> d = (List<SettingsPersistenceData>)xs.Deserialize(sr);
                this.Data.Clear();
                foreach (SettingsPersistenceData o in d)
                {
                    this.Data.Add(o.Key,o);
                }
                b = true;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }
            return b;
        }
    }

    /// <summary>
    /// XmlSerializer needs the public parameterless constructor and the public read-write
    /// properties. Both fields start as empty strings, which the indexer relies on for absent keys.
    /// </summary>
    public class SettingsPersistenceData
    {
        private string _Key = string.Empty;
        private string _Value = string.Empty;

        public SettingsPersistenceData(){}
        
        public SettingsPersistenceData(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key
        {
            get { return _Key; }
            set { _Key = value; }
        }

        public string Value 
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }
}
