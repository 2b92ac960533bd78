using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Reflection;

namespace Elledor.DataAccess.Common
{
    /// <summary>
    /// Loads and saves database configuration (xml) files ("db.config"),
    /// one model per named section.
    /// </summary>
    public class DbConfig
    {
        private string _modelName;
        private Dictionary<string, string> _properties;

        #region Constants

        /// <summary>
        /// The databse schema config file path
        /// </summary>
        public static readonly string DEFAULT_PATH;

        private static string _dbConfigPath;
        public static string DbConfigPath
        {
            get
            {
                return _dbConfigPath;
            }
            set
            {
                _dbConfigPath = value;
            }
        }

        private const string POOLING_ON = "On";
        private const string POOLING_OFF = "Off";
        /// <summary>
        /// The default state of Connection Pooling
        /// </summary>
        public const bool DEFAULT_CONNECTIONPOOL = false;
        /// <summary>
        /// The default connection factory string
        /// </summary>
        public const string DEFAULT_CONNECTIONFACTORY = "Elledor.DataAccess.EventHandlers.SqlConnectionFactory, TableEventHandler";
        /// <summary>
        /// The default table event handler
        /// </summary>
        public const string DEFAULT_TABLEEVENTHANDLER = "Elledor.DataAccess.EventHandlers.SqlTableEventHandler, TableEventHandler";
        /// <summary>
        /// The default table interface
        /// </summary>
        public const string DEFAULT_ITABLEINTERFACE = "Elledor.DataAccess.Interface.ITable, IDataAccess";
        /// <summary>
        /// The default maximum number of connections
        /// </summary>
        public const int DEFAULT_MAXCONNECTIONS = 1;

        #endregion

        static DbConfig()
        {
            // CodeBase is a file URI, so LocalPath turns it into a file path; the config file is
            // looked up beside this assembly, not the process working directory.
            Uri u = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase);
            DEFAULT_PATH = Path.GetDirectoryName(u.LocalPath);
            // DbConfigPath can be changed later; it is shared by every DbConfig instance because
            // it is static.
            DbConfigPath = Path.Combine(DEFAULT_PATH, "db.config");
        }

        /// <summary>
        /// Gets the model name used with this config object
        /// </summary>
        public string ModelName
        {
            get { return _modelName; }
        }

        /// <summary>
        /// Gets or sets the connection pooling setting.  Valid values are true or false.
        /// </summary>
        public bool ConnectionPool
        {
            // Any stored value other than "On" in any letter case, including empty, reads as
            // false.
            get { return string.Equals(this["ConnectionPool"], POOLING_ON, StringComparison.InvariantCultureIgnoreCase); }
            set { this["ConnectionPool"] = value ? POOLING_ON : POOLING_OFF; }
        }

        /// <summary>
        /// Gets or sets the connection string used to connect to the database
        /// </summary>
        public string ConnectionString
        {
            get { return this["ConnectionString"]; }
            set { this["ConnectionString"] = value; }
        }

        /// <summary>
        /// Gets or sets the name of the provider type used to connect to the database.
        /// </summary>
        public string Provider
        {
            get { return this["Provider"]; }
            set { this["Provider"] = value; }
        }

        /// <summary>
        /// Gets or sets the maximum number of connections used for any single DataCommand.
        /// </summary>
        public int MaxConnections
        {
            get
            {
                string value = this["MaxConnections"];
                // An empty value falls back to the default; non-numeric text throws
                // FormatException.
                if (!string.IsNullOrEmpty(value))
                    return Convert.ToInt32(value);
                else
                    return DEFAULT_MAXCONNECTIONS;
            }
            set { this["MaxConnections"] = value.ToString(); }
        }

        /// <summary>
        /// Gets or sets the assembly qualified name of a IConnectionFactory implementation
        /// that is used to produce new connections.
        /// </summary>
        public string ConnectionFactory
        {
            get
            {
                string value = this["ConnectionFactory"];
                return string.IsNullOrEmpty(value) ? DEFAULT_CONNECTIONFACTORY : value;
            }
            set { this["ConnectionFactory"] = value; }
        }

        /// <summary>
        /// Gets or sets the name of a ITableEventHandler implementation that is instantiated
        /// on each table replica.
        /// </summary>
        public string TableEventHandler
        {
            get
            {
                string value = this["TableEventHandler"];
                return string.IsNullOrEmpty(value) ? DEFAULT_TABLEEVENTHANDLER : value;
            }
            set { this["TableEventHandler"] = value; }
        }

        /// <summary>
        /// Gets or sets the assembly qualified name of a ITable implementation that is instantiated
        /// on each table replica.
        /// </summary>
        public string ITableInterface
        {
            get
            {
                string value = this["ITableInterface"];
                return string.IsNullOrEmpty(value) ? DEFAULT_ITABLEINTERFACE : value;
            }
            set { this["ITableInterface"] = value; }
        }

        /// <summary>
        /// Gets or sets the value associated with the given key.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string this[string key]
        {
            get
            {
                // A missing key reads as "", the same as a stored empty value, so getters cannot
                // tell them apart.
                return _properties.ContainsKey(key) ? _properties[key] : string.Empty;
            }
            set
            {
                // Null is stored as "", which Write skips, so assigning null keeps a key out of
                // the file.
                _properties[key] = value == null ? string.Empty : value;
            }
        }

        public DbConfig()
            : this("Incident")
        { }

        public DbConfig(string modelName)
            : this(modelName, false)
        { }

        public DbConfig(string modelName, bool noRead)
            : this(modelName, noRead, true)
        { }

        /// <summary>
        /// Defaults are set before Read so that values from the file replace them and keys absent
        /// from the file keep their defaults.
        /// </summary>
        public DbConfig(string modelName, bool noRead, bool loadDefaults)
        {
            _properties = new Dictionary<string, string>();
            _modelName = modelName;
            if (loadDefaults)
                this.SetDefaultProperties();
            if (!noRead)
                this.Read();
        }

        /// <summary>
        /// Reads a model from the database config file.
        /// </summary>
        public void Read()
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops external DTDs and entities from being fetched while the file
            // is loaded.
            doc.XmlResolver = null;
            doc.Load(DbConfigPath);
            // The model name goes into an XPath literal, so a name containing a single quote makes
            // the expression invalid.
            XmlNode model = doc.SelectSingleNode(string.Format("DbConfig/Model[@name = '{0}']", _modelName));
            if (model == null) throw new ArgumentException(string.Format("The model name '{0}' does not exist.", _modelName));

            string key;
            XmlText value;
            foreach (XmlNode node in model)
            {
                if (node.NodeType != XmlNodeType.Element) continue;

                key = node.Name;
                // Only an element's first text node is read; elements without text leave the
                // earlier value in place.
                value = node.SelectSingleNode("text()") as XmlText;
                if (value != null) _properties[key] = value.Value;
            }

            // ConnectionString and Provider are required; the defaults set them to "", so a model
            // lacking either always fails here.
            if (ConnectionString == string.Empty) throw new Exception(string.Format("The model '{0}' does not contain a definition for 'ConnectionString'.", _modelName));
            if (Provider == string.Empty) throw new Exception(string.Format("The model '{0}' does not contain a definition for 'Provider'.", _modelName));
        }

        /// <summary>
        /// Writes the model to the database config file without overwriting the file.
        /// </summary>
        public void Write()
        {
            Write(false);
        }

        /// <summary>
        /// Writes the model to the database config file.
        /// </summary>
        /// <param name="overwrite">True if the database config file should not be used as the basis of the new 
        /// config file.  If the option is true, a new configuration file is constructed using the current model.</param>
        public void Write(bool overwrite)
        {
            // With overwrite the existing file is deleted first, so every other model in it is
            // lost.
            if (overwrite)
                File.Delete(DbConfigPath);

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            if (File.Exists(DbConfigPath))
                doc.Load(DbConfigPath);
            else
                doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><DbConfig></DbConfig>");
            XmlElement model = doc.SelectSingleNode(string.Format("DbConfig/Model[@name = '{0}']", _modelName)) as XmlElement;
            if (model == null)
            {
                model = doc.CreateElement("Model");
                model.SetAttribute("name", _modelName);
                doc.DocumentElement.AppendChild(model);
            }

            XmlElement element;
            XmlText value;
            foreach (KeyValuePair<string, string> kvp in _properties)
            {
                // Empty values are skipped and existing elements are never removed, so clearing a
                // property does not clear it in the file.
                if (string.IsNullOrEmpty(kvp.Value))
                    continue;
                // The key is used as an XPath expression and an element name, so keys must be
                // valid XML names.
                element = model.SelectSingleNode(kvp.Key) as XmlElement;
                if (element == null)
                {
                    element = doc.CreateElement(kvp.Key);
                    element.AppendChild(doc.CreateTextNode(kvp.Value));
                    model.AppendChild(element);
                }
                else
                {
                    value = element.SelectSingleNode("text()") as XmlText;
                    if (value == null)
                        element.AppendChild(doc.CreateTextNode(kvp.Value));
                    else
                        value.Value = kvp.Value;
                }
            }
            doc.Save(DbConfigPath);
        }

        /// <summary>
        /// Sets the defaults
        /// </summary>
        public void SetDefaultProperties()
        {
            this.ConnectionString = string.Empty;
            this.Provider = string.Empty;
            this.ConnectionPool = DEFAULT_CONNECTIONPOOL;
            this.ConnectionFactory = DEFAULT_CONNECTIONFACTORY;
            this.TableEventHandler = DEFAULT_TABLEEVENTHANDLER;
            this.ITableInterface = DEFAULT_ITABLEINTERFACE;
            this.MaxConnections = DEFAULT_MAXCONNECTIONS;
        }

        /// <summary>
        /// Removes empty or null optional properties
        /// </summary>
        public void Clean()
        {
            // Keys are collected first because removing from a Dictionary while enumerating it
            // throws.
            List<string> emptyKeys = new List<string>();
            foreach (KeyValuePair<string, string> kvp in _properties)
            {
                if (string.IsNullOrEmpty(kvp.Value))
                    emptyKeys.Add(kvp.Key);
            }
            foreach (string key in emptyKeys)
                _properties.Remove(key);
        }
    }
}
