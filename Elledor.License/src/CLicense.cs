/*
 * Holds one license record as a map from column to raw string. The record is read from the first
 * line of a license file, which is base-64 text decrypted with EncryptDecrypt2, and it can be
 * written back out the same way. The LicenseData setter finds the License element whose name and
 * version attributes fit LicenseName and LicenseVersion, then copies each child element named like
 * a Columns member into _properties. ValueGet uses the column-type table built in the constructor
 * to turn stored strings into typed values, while the Is* checks compare the raw strings.
 * LicenseName, LicenseVersion and DeviceID (plus CpuId for IsActive) need to be set before a load
 * or check, because matching and device tests read them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Elledor.License
{
	/// <summary>
	/// Summary description for CLicense.
	/// </summary>
	public class CLicense
	{
		public enum States {ON, OFF, DISABLED, EXPIRED, TRIAL};
		/// <summary>
		/// Only Method1 passes the Is* checks; ConvertLicenseMethod maps any unknown text to
		/// Undefined.
		/// </summary>
		public enum LicenseMethod {Method1, Undefined};

		// Column names and order of columns in table CFG_License in the database
		public enum  Columns {
							/// <summary>
							/// The LicenseData getter uses these member names as XML element names,
							/// and the setter matches element names against them case-sensitively,
							/// so renaming a member makes stored licenses lose that value.
							/// </summary>
							Method, Product, Licensor, Licensee, name, LicenseeUser,
							Key, IDecodeKey, IEngineLicense, State, Domain,
							DeviceID, CpuId, ActivationDays, Motherboard, 
							CreateDate, ExpireDate, MaintenanceExpireDate, Term, ExpireMsg,
							CreatorUser, CreatorHost, Version,
							PO, PurchaseDate, EMail, Reason, IvIssuer,
							IvIssuerSerialNum, IvIssuerBytes, LoginUserID, 
							MaxOrganizations, MaxResponders, MaxEquipment, 
							SerialNumber,
							AllowICS, AllowEMS, AllowCompany, AllowPIV, AllowMap, AllowImage, 
                            AllowEMSTransport, AllowSmartCard, AllowBarcode, AllowWebOptions,
                            SERVER_DATE, DATE_OFFSET
		}

        /// <summary>
        /// Any column missing from this table is read as a string by ColumnType; the table is
        /// filled once in the constructor and only read afterwards.
        /// </summary>
        private readonly Dictionary<Columns, Type> columnTypes;

        /// <summary>
        /// Set by the LicenseData setter when it loads an ON license whose ExpireDate has passed,
        /// or a TRIAL license whose CreateDate plus Term has passed. LicenseFileLoad consumes it,
        /// and both getter and setter reset it.
        /// </summary>
        private bool newlyExpired = false;

        private const string VERSION_2_1 = "2.1";
        private const int DEFAULT_MAXEQUIPMENT = 20;
        private const int DEFAULT_MAXORGANIZATIONS = 2;
        private const int DEFAULT_MAXRESPONDERS = 250;

        public static int DefaultMaxEquipment
        {
            get { return CLicense.DEFAULT_MAXEQUIPMENT; }
        }

        public static int DefaultMaxOrganizations
        {
            get
            {
                return DEFAULT_MAXORGANIZATIONS;
            }
        }

        public static int DefaultMaxResponders
        {
            get
            {
                    return DEFAULT_MAXRESPONDERS;
            }
        }

        public CLicense()
        {
            # region Create column types dictionary
            
            // DEFAULT_MAXEQUIPMENT (20) serves here only as the initial capacity; the dictionary
            // grows to hold the 25 entries added below.
            Dictionary<CLicense.Columns, Type> types = new Dictionary<Columns, Type>(CLicense.DEFAULT_MAXEQUIPMENT);
            // convert certain columns to something other than a string
		    types.Add(Columns.Method, typeof (LicenseMethod));
            types.Add(Columns.State, typeof(States));

            // Date times
            types.Add(Columns.CreateDate, typeof(DateTime));
            // These date columns hold tick counts as text; GetDateTime turns them into DateTime
            // and yields MinValue when a value is absent or not a number.
            types.Add(Columns.ExpireDate, typeof(DateTime));
            types.Add(Columns.MaintenanceExpireDate, typeof(DateTime));
            types.Add(Columns.PurchaseDate, typeof(DateTime));
            types.Add(Columns.SERVER_DATE, typeof(DateTime));

            // Time spans
            types.Add(Columns.Term, typeof(TimeSpan));
            types.Add(Columns.ActivationDays, typeof(TimeSpan));
            types.Add(Columns.DATE_OFFSET, typeof(TimeSpan));

            // Byte arrays
            types.Add(Columns.IEngineLicense, typeof(byte[]));
            // Byte-array columns hold base-64 text that ValueGet decodes.
            types.Add(Columns.IvIssuerBytes, typeof(byte[]));

            //int
            types.Add(Columns.MaxEquipment, typeof(int));
            types.Add(Columns.MaxOrganizations, typeof(int));
            types.Add(Columns.MaxResponders, typeof(int));

            //bool
            types.Add(Columns.AllowICS, typeof(bool));
            // FlagColumns and AppFlags find flag columns by their bool type, so mapping a new
            // column to bool here is enough for both to list it.
            types.Add(Columns.AllowEMS, typeof(bool));
            types.Add(Columns.AllowCompany, typeof(bool));
            types.Add(Columns.AllowPIV, typeof(bool));
            types.Add(Columns.AllowMap, typeof(bool));
            types.Add(Columns.AllowImage, typeof(bool));
            types.Add(Columns.AllowEMSTransport, typeof(bool));
            types.Add(Columns.AllowSmartCard, typeof(bool));
            types.Add(Columns.AllowBarcode, typeof(bool));
            types.Add(Columns.AllowWebOptions, typeof(bool));

            columnTypes = types;

            #endregion
        }
		/// <summary>
		/// Has keys only for elements present in the loaded license; values stay as the raw text
		/// read from the XML.
		/// </summary>
		protected IDictionary<Columns,string> _properties = new Dictionary<Columns, string>();
		/// <summary>
		/// Name attribute of the last License element the setter examined, even if that element did
		/// not match.
		/// </summary>
		protected string fileLicName = string.Empty;
		protected string fileLicVersion = string.Empty;
        /// <summary>
        /// Cached IsActive result: OFF means not yet evaluated. ClearProperties resets it to OFF.
        /// </summary>
        private States _isActive = States.OFF;
		private string _licenseName = string.Empty;
		private string _licenseVersion = string.Empty;
		private string _deviceID = string.Empty;
        private string _cpuID = string.Empty;
		private string _licenseFile = string.Empty;
        #region properties

        /// <summary>
        /// Returns null for an absent column, so the string comparisons in the Is* checks evaluate
        /// false instead of throwing.
        /// </summary>
        private string this[Columns key]
		{
			get
			{
				string sPropertyValue;
				if (!_properties.TryGetValue(key, out sPropertyValue))
					return null;
				else
					return sPropertyValue;
			}
		}

        public bool AllowICS
		{
			get
			{
				return Allow(Columns.AllowICS);
			}	
		}

        public bool AllowEMS
		{
			get
			{
				return Allow(Columns.AllowEMS);
			}	
		}

        public bool AllowCompany
		{
			get
			{
				return Allow(Columns.AllowCompany);
			}	
		}

        public bool AllowPIV
        {
            get
            {
                return Allow(Columns.AllowPIV);
            }
        }

        public bool AllowMap
        {
            get
            {
                return Allow(Columns.AllowMap);
            }
        }

        public bool AllowImage
        {
            get
            {
                return Allow(Columns.AllowImage);
            }
        }

        public bool AllowEMSTransport
        {
            get
            {
                return Allow(Columns.AllowEMSTransport);
            }
        }

        public bool AllowSmartCard
        {
            get
            {
                return Allow(Columns.AllowSmartCard);
            }
        }

        public bool AllowBarcode
        {
            get
            {
                return Allow(Columns.AllowBarcode);
            }
        }
        
        public bool AllowWebOptions
        {
            get
            {
                return Allow(Columns.AllowWebOptions);
            }
        }

		public string IDecodeKey
		{
			get
			{
				// Returns the stored string, or null when the column is absent.
				return (string)ValueGet(Columns.IDecodeKey, null);
			}
		}

		public byte[] IEngineLicense
		{
			get
			{
				// Null when the column is absent, empty or not valid base-64.
				return (byte[])ValueGet(Columns.IEngineLicense, null);
			}
		}

		public byte[] IvIssuerBytes
		{
			get
			{
				return (byte[])ValueGet(Columns.IvIssuerBytes, null);
			}
		}

		public string IvIssuer
		{
			get
			{
				string sPropertyValue;
				// An absent key and an empty value both give an empty string.
				if (_properties.TryGetValue(Columns.IvIssuer, out sPropertyValue))
				{
					if (!string.IsNullOrEmpty(sPropertyValue))
					{
						return sPropertyValue;
					}
				}
				return string.Empty;
			}
		}

		public string IvIssuerSerialNum
		{
			get
			{
				string sPropertyValue;
				if (_properties.TryGetValue(Columns.IvIssuerSerialNum, out sPropertyValue))
				{
					if (!string.IsNullOrEmpty(sPropertyValue))
					{
						return sPropertyValue;
					}
				}
				return string.Empty;
			}
		}

		public string LoginUserID
		{
			get
			{
				string sPropertyValue;
				// TryGetValue sets the out value to null when the key is missing, so ?? turns that
				// into an empty string.
				_properties.TryGetValue(Columns.LoginUserID, out sPropertyValue);
				return sPropertyValue ?? string.Empty;
			}
		}

		public int MaxEquipment
		{
			get
			{
				// Falls back to 20 when the column is absent or not an integer; for example, "abc"
				// makes int.Parse throw and ValueGet returns the default.
				return (int)ValueGet(Columns.MaxEquipment, DEFAULT_MAXEQUIPMENT);
			}
		}

		public int MaxOrganizations
		{
			get
			{
				// Uses the property rather than the constant; both yield 2.
				return (int)ValueGet(Columns.MaxOrganizations, DefaultMaxOrganizations);
			}
		}

		public int MaxResponders
		{
			get
			{
				int maxResp = (int)ValueGet(Columns.MaxResponders, DEFAULT_MAXRESPONDERS);
				return maxResp;
			}
		}

		public DateTime Issued
		{
			// Unlike ValueGet, this gives DateTime.MinValue when CreateDate is absent or
			// unparsable.
			get{return GetDateTime(Columns.CreateDate);}
		}

		public DateTime Expires
		{
			get{return GetDateTime(Columns.ExpireDate);}
		}

		public string LicenseName
		{
			get{return _licenseName;}
			// Null becomes an empty string. The LicenseData setter compares against this name, and
			// an empty version means a 2.1 license is expected.
			set{_licenseName = value != null ? value : string.Empty;}
		}

		public string LicenseVersion
		{
			get{return _licenseVersion;}
			set{_licenseVersion = value != null ? value : string.Empty;}
		}

		public string DeviceID
		{
			get {return _deviceID;}
			// IsDeviceID requires this to be non-empty, so every Is* check fails until a device ID
			// is set.
			set {_deviceID = value != null ? value : string.Empty;}
		}
        /// <summary>
        /// properties cpuID
        /// </summary>
        public string CpuId
        {
            get { return _cpuID; }
            // CpuIDsMatch compares this case-sensitively, unlike the case-insensitive DeviceID
            // comparison.
            set { _cpuID = value ?? string.Empty; }
        }

		// get the type for a column
		public Type ColumnType(Columns column)
		{
			// Columns not in the table default to string.
			Type _t;
			if (!columnTypes.TryGetValue(column, out _t))
				return typeof(string);
			else
				return _t;

		}

		// Returns a collection of the feature flag columns.
		public ICollection<Columns> FlagColumns
		{
			get
			{
                // Builds a new list on each call, in the dictionary's enumeration order; changing
                // the list does not affect the license.
                ICollection<Columns> _flgCols = new LinkedList<Columns>();
                foreach (KeyValuePair<Columns, Type> kvp in this.columnTypes)
                {
                    if (kvp.Value == typeof(bool))
                        _flgCols.Add(kvp.Key);
                }
                return _flgCols;
			}
		}

		// returns a dictionary of key/value pairs that contain the column and
		// value of the feature flag columns
		public Dictionary<Columns, bool> AppFlags
		{
			get
			{
				// Every flag column gets an entry. A missing or unparsable value gives false, and
				// bool.Parse accepts "True" or "false" in any letter case.
				Dictionary<Columns, bool> _flags = new Dictionary<Columns, bool>();
                foreach (KeyValuePair<Columns, Type> kvp in this.columnTypes)
                {
                    if (kvp.Value == typeof(bool))
                        _flags.Add(kvp.Key, (bool)ValueGet(kvp.Key, false));
                }

				return _flags;
			}

		}
        #endregion

		// Allow a client to determine the maximum length of a column
		// for proper formatting of labels and text boxes.
		public int ValueGetMaxLength(Columns column)
		{
			// Lengths apply to string columns. Typed columns such as dates, numbers and flags fall
			// to the default and get int.MinValue, meaning no length is defined.
			switch(column)
			{
				case Columns.IDecodeKey:
				case Columns.State:
				case Columns.DeviceID:
				case Columns.CpuId:
				case Columns.Motherboard:
				case Columns.CreatorUser:
				case Columns.CreatorHost:
				case Columns.Version:
				case Columns.Reason:
				case Columns.IvIssuerSerialNum:
				case Columns.Method:
				case Columns.Product:
				case Columns.Licensor:
				case Columns.Licensee:
				case Columns.name:
				case Columns.LicenseeUser:
				case Columns.PO:
					return 50;
				case Columns.EMail:
					return 100;
				case Columns.IvIssuer:
					return 200;
				case Columns.ExpireMsg:
					return 140;
				// These sometimes need to be formatted with spaces.
				case Columns.Key:
					return 36;
				case Columns.IvIssuerBytes:
					return 4000;
				case Columns.LoginUserID:
					return 10;
				default:
					return int.MinValue;
			}
		}

		// Get the value of the column if it is not empty otherwise return the
		// default value.
		// DefaultValue = null
		public object ValueGet(Columns column)
		{
			// Passes null as the default, so absent or unparsable typed values come back as null.
			return ValueGet(column, null);
		}

		public object ValueGet(Columns column, object DefaultValue)
		{
			string sColString;
			// An absent column yields DefaultValue. A present but empty string-typed column
			// returns "" rather than the default.
			if (_properties.TryGetValue(column, out sColString))
			{
                Type t = ColumnType(column);
                if (t == typeof(DateTime))
                {
                    // GetDateTime reports both failure and a stored "0" as MinValue, so either
                    // case returns DefaultValue.
                    DateTime returnVal = GetDateTime(column);
                    if (returnVal != DateTime.MinValue)
                        return returnVal;
                    else return DefaultValue;
                }
                else if (t == typeof(TimeSpan))
                {
                    TimeSpan returnVal;
                    try
                    {
                        // The value is a tick count; for example, "864000000000" gives one day.
                        returnVal = TimeSpan.FromTicks(long.Parse(sColString));
                        return returnVal;
                    }
                    catch
                    {
                        return DefaultValue;
                    }
                }
                else if (t == typeof(LicenseMethod))
                {
                    // The two enum branches never use DefaultValue: unknown text becomes Undefined
                    // here and OFF for States.
                    return ConvertLicenseMethod(sColString);
                }
                else if (t == typeof(States))
                {
                    return ConvertStates(sColString);
                }
                else if (t == typeof(bool))
                {
                    bool returnVal;
                    try
                    {
                        returnVal = bool.Parse(sColString);
                        return returnVal;
                    }
                    catch
                    {
                        return DefaultValue;
                    }
                }
                else if (t == typeof(int))
                {
                    int returnVal;
                    try
                    {
                        returnVal = int.Parse(sColString);
                        return returnVal;
                    }
                    catch
                    {
                        return DefaultValue;
                    }
                }
                else if (t == typeof(byte[]))
                {
                    // Empty text or invalid base-64 leaves this branch without returning, which
                    // reaches the final return DefaultValue.
                    if (!string.IsNullOrEmpty(sColString))
                    {
                        byte[] returnVal;
                        try
                        {
                            returnVal = Convert.FromBase64String(sColString);
                            return returnVal;
                        }
                        catch
                        {
                            // fall through to return default
                        }
                    }
                }
                else
                {
                    return sColString;
                }
			}
			return DefaultValue;
		}


		public static LicenseMethod ConvertLicenseMethod(string Description)
		{
			// Enum.IsDefined with a string is case-sensitive, so "method1" gives Undefined.
			if (Enum.IsDefined(typeof(LicenseMethod), Description))
				return (LicenseMethod)Enum.Parse(typeof(LicenseMethod), Description);
			else
				return LicenseMethod.Undefined;
		}

		public static States ConvertStates(string Description)
		{
			// For example, "on" or "Active" is not a defined name and gives OFF.
			if (Enum.IsDefined(typeof(States), Description))
				return (States)Enum.Parse(typeof(States), Description);
			else
				return States.OFF;
		}
		public bool LicenseFileLoad(string sFile)
		{
			// A missing file returns false and leaves the current properties untouched.
			if (!File.Exists(sFile))
				return false;
			else
			{
				string licData = null;

				using (StreamReader sr = new StreamReader(sFile))
				{
					// Only the first line is read; the whole license is expected as one base-64
					// line.
					licData = sr.ReadLine();
				}

                if (licData != null)
                {
                    // The setter clears the properties and swallows its own errors, so true below
                    // only means a first line was read, not that a matching license was found.
                    LicenseData = licData;
                    _licenseFile = sFile;
                    if (newlyExpired)
                    {
                        newlyExpired = false;
                        // Marks the license EXPIRED, then re-serializes it through the getter. The
                        // file is overwritten with only this license's element under the root,
                        // re-encrypted.
                        _properties[Columns.State] = States.EXPIRED.ToString();
                        licData = LicenseData;
                        using (StreamWriter sw = new StreamWriter(sFile))
                        {
                            // Written without a trailing newline; the next load still reads it as
                            // the first line.
                            sw.Write(licData);
                        }

                    }  
                    return true;
                }
			}
			return false;
		}
		public string LicenseData
		{
			get
			{
                    // Reading the data clears the pending-expiry flag.
                    newlyExpired = false;

					string sResult = "";
					StringWriter _test = new StringWriter();

                    XmlWriter w = XmlWriter.Create(_test);
					try
					{
                        w.WriteStartElement("ElledorLicenses");

                            w.WriteStartElement("License");
                            w.WriteAttributeString("name", _licenseName);
                            w.WriteAttributeString("version", _licenseVersion);

                        // Elements are written in dictionary enumeration order; the setter matches
                        // them by name, so order does not matter when reading back.
                        foreach(KeyValuePair<Columns,string> kvp in _properties)
                        {
                            w.WriteElementString(kvp.Key.ToString(), kvp.Value);
                        }
                            // end License element
                            w.WriteEndElement();

                        // end root node element (ElledorLicenses)
                        w.WriteEndElement();

                        w.WriteEndDocument();
                    }
                    finally
                    {
                        // Closing flushes the XmlWriter into the StringWriter;
                        // StringWriter.ToString still returns the text after Close.
                        w.Close();
						w = null;
                        _test.Close();
                    }
					// A null encoding makes EncryptDecrypt2 use its default UTF-16 little-endian
					// encoding.
					sResult = EncryptDecrypt2.EncryptToBase64(_test.ToString(), null);
					return sResult;
			}
			set
			{
				newlyExpired = false;
				StringReader _licDec = null;
				XmlReader r = null;
				// Clearing first means a failed decrypt or parse leaves no properties and resets
				// the IsActive cache.
				ClearProperties();

				try
				{
					// Invalid base-64 or a failed decryption throws here; the empty catch below
					// absorbs it and leaves the license empty.
					_licDec = new StringReader(EncryptDecrypt2.DecryptFromBase64(value, null));
					r = XmlReader.Create(_licDec);
					bool found = false;
					// Scans License elements in document order and stops at the first one whose
					// name and version both fit.
					while (!found && r.ReadToFollowing("License"))
					{
						fileLicName = r.GetAttribute("name");
						// A License element without a name attribute makes GetAttribute return
						// null, so Equals throws and the catch leaves the properties empty.
						if (fileLicName.Equals(_licenseName))
						{
							found = true;
						}
                        else if (fileLicName.Equals(string.Format("{0} Express", _licenseName)))
                        {
                            // With LicenseName "X", an element named "X Express" also matches, and
                            // LicenseName becomes that name, so later saves write the Express
                            // name.
                            _licenseName = fileLicName;
                            found = true;
                        }
						
						if (found)
						{
                            // Version rules: a file element with no version is accepted only when
                            // the expected version is empty or "2.1". An empty expected version
                            // requires "2.1". Otherwise the versions must be equal; for example,
                            // expected "2.2" against file "2.1" keeps searching.
                            fileLicVersion = r.GetAttribute("version");
							if (string.IsNullOrEmpty(fileLicVersion))
							{
								// The file does not have a version attribute.  This could be a
								// valid 2.1 license file or it could be a 2.2 license file
								// with no version attribute.  Force it through as a 2.1
								// license file since version is a new element for 2.2.
								if (!string.IsNullOrEmpty(_licenseVersion) && _licenseVersion != CLicense.VERSION_2_1)
								{
									// continue the search
									found = false;
								}
							}
							else if (string.IsNullOrEmpty(_licenseVersion))
							{
								// The expected license is 2.1 but the file is not 2.1.
								// Continue the search
								if (fileLicVersion != CLicense.VERSION_2_1)
									found = false;
							}
							else if (fileLicVersion != _licenseVersion)
							{
								// continue the search
								found = false;
							}
						}
					}
					if (found)
					{
						// Reads until the License end tag. Elements whose names are not Columns
						// members are skipped.
						while(r.Read()
							&& !(r.NodeType == XmlNodeType.EndElement && r.Name == "License")
							)
						{
							if (r.IsStartElement() && Enum.IsDefined(typeof(Columns),r.Name))
							{
								Columns col = (Columns)Enum.Parse(typeof(Columns),r.Name);
								// A repeated element overwrites the earlier value.
								_properties[col] = r.ReadString();
							}
						}

                        // This indexer throws KeyNotFoundException when State is absent. The catch
                        // absorbs it, so the columns already read stay loaded and newlyExpired
                        // stays false.
                        if (_properties[Columns.State] == States.ON.ToString() || _properties[Columns.State] == States.TRIAL.ToString())
                        {
                            if (_properties[Columns.State] == States.ON.ToString())
                            {
                                // A missing ExpireDate reads as MinValue, so an ON license without
                                // one is flagged too. TRIAL licenses use CreateDate plus Term
                                // instead.
                                if (GetDateTime(Columns.ExpireDate) < DateTime.Now)
                                    newlyExpired = true;
                            }
                            else if (GetTerminalDate() < DateTime.Now)
                                newlyExpired = true;
                        }
					}
				}
				catch(Exception)
				{
				}
				finally
				{
					// Reader and string reader are closed whether or not parsing succeeded.
					if (r != null)
						r.Close();
					if (_licDec != null)
						_licDec.Close();
				}
			}
		}

		private bool CpuIDsMatch()
		{
			string _cpu;
			// Both the caller-supplied CpuId and the stored CpuId must be non-empty and exactly
			// equal, in addition to IsOn.
			return IsOn() &&
				(!string.IsNullOrEmpty(_cpuID) &&
				_properties.TryGetValue(Columns.CpuId, out _cpu) &&
				!(string.IsNullOrEmpty(_cpu)) &&
				_cpu == _cpuID);
		}
		
		// check if the license is active
		public bool IsActive()
		{
            // The result is cached in _isActive. The first call evaluates the license and stores
            // ON or DISABLED, and later calls return the cached answer until ClearProperties runs.
            // Changing DeviceID or CpuId after a call does not change the result.
            bool returnVal = false;
            States storedVal = _isActive;

            // no need to check if on again
            switch (storedVal)
            {
                case States.ON:
                    returnVal = true;
                    break;

                // If it's off, check the member variable (may have been changed)
                case States.OFF:
                    // new load, check owned license
                    // assume error until know otherwise, will save a check on errors
                    _isActive = States.DISABLED;
                    // A valid trial passes without a CPU check; an ON license also needs the CPU
                    // IDs to match.
                    if (IsTrial() || (IsOn() && CpuIDsMatch()))
                    {
                        returnVal = true;
                        _isActive = States.ON;
                    }
                    break;

                case States.DISABLED:
                    returnVal = false;
                    break;
            }

			return returnVal;
		}
		// check if the license itself is on

		public bool IsOn()
		{
			// Method must be exactly "Method1", the device must match, State must be "ON", and
			// ExpireDate must not be past. A missing ExpireDate reads as MinValue, which gives
			// false.
			return(this[Columns.Method] == LicenseMethod.Method1.ToString() &&
				   IsDeviceID() &&
				   this[Columns.State] == States.ON.ToString() &&
				   GetDateTime(Columns.ExpireDate) >= DateTime.Now
				   );
		}

		public bool IsExpired()
		{
			// True for a stored EXPIRED state, or for any state whose ExpireDate has passed,
			// including a missing ExpireDate, which reads as MinValue.
			return(this[Columns.Method] == LicenseMethod.Method1.ToString() &&
				IsDeviceID() &&
				(this[Columns.State] == States.EXPIRED.ToString() ||
				   GetDateTime(Columns.ExpireDate) <= DateTime.Now)
				);
		}

		public bool IsTrial()
		{
			// The terminal date is CreateDate plus Term ticks. If either is missing or invalid it
			// is MinValue, so this returns false.
			return(this[Columns.Method] == LicenseMethod.Method1.ToString() &&
				IsDeviceID() &&
				this[Columns.State] == States.TRIAL.ToString() &&
				GetTerminalDate() >= DateTime.Now
				);
		}

		public bool IsTrialExpired()
		{
			// A missing CreateDate or Term gives MinValue, which is earlier than now, so a TRIAL
			// license lacking them counts as expired.
			return(this[Columns.Method] == LicenseMethod.Method1.ToString() &&
				IsDeviceID() &&
				this[Columns.State] == States.TRIAL.ToString() &&
				GetTerminalDate() < DateTime.Now
				);
		}

		public bool IsDisabled()
		{
			return(this[Columns.Method] == LicenseMethod.Method1.ToString() &&
				IsDeviceID() &&
				this[Columns.State] == States.DISABLED.ToString()
				);
		}

		public bool IsDeviceID()
		{
			// Uses a case-insensitive invariant comparison. An absent stored DeviceID reads as
			// null and never matches.
			return !string.IsNullOrEmpty(DeviceID) && string.Equals(this[Columns.DeviceID], DeviceID, StringComparison.InvariantCultureIgnoreCase);
		}
		protected void ClearProperties()
		{
			_properties.Clear();
            
            // Resetting to OFF makes the next IsActive call evaluate the license again.
            _isActive = States.OFF;
		}

		private DateTime GetDateTime(Columns column)
		{
			string _val;
			if (_properties.TryGetValue(column, out _val))
			{
				try
				{
					// The stored text is a tick count; "0" yields DateTime.MinValue itself.
					// Unparsable or out-of-range values throw and also end at MinValue.
					return new DateTime(Int64.Parse(_val));
				}
				catch
				{
				}
			}
			return DateTime.MinValue;
		}
		private DateTime GetTerminalDate()
		{
			DateTime createDate = GetDateTime(Columns.CreateDate);
			string _val;
			if(createDate > DateTime.MinValue && _properties.TryGetValue(Columns.Term, out _val))
			{
				try
				{
                    // Term is a tick count; for example, Term "864000000000" puts the terminal
                    // date one day after CreateDate.
                    return createDate.AddTicks(Int64.Parse(_val));
				}
				catch
				{
                    // an error happened, return the minimum date time
				}
			}
			return DateTime.MinValue;
		}

		public void Clear()
		{
			// Unlike ClearProperties, which loading uses, this also resets the expected name and
			// version.
			_licenseName = string.Empty;
			_licenseVersion = string.Empty;
			ClearProperties();
		}

        /// <summary>
        /// Return the boolean value of a license column
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        private bool Allow(Columns col)
        {
            // Parses the same way as the bool branch of ValueGet with a false default; an absent
            // or unparsable flag denies the feature.
            string _val;
            if (_properties.TryGetValue(col, out _val))
            {
                try
                {
                    return bool.Parse(_val);
                }
                catch
                {
                }
            }
            return false;
        }
	}
}
