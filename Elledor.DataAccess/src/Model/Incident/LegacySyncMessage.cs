/*
 * Wraps one DataRow of the LegacySyncMessage table and exposes each column as a typed property
 * that reads and writes through the Row base class's GetField and SetField. String setters pass
 * the column's MaximumLength from LegacySyncMessageTable, and most other setters pass a default
 * value. WriteMessageLK stores any object in MessageLogicalKey as XML text, and ReadMessageLK<T>
 * turns that text back into an object of the type T named by the caller.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class LegacySyncMessage : Row
	{
		#region Column Names

		/// <summary>
		/// Column names used as DataRow keys by the properties and as labels in ToString.
		/// </summary>
		public static readonly string C_LEGACYSYNCMESSAGEID = "LegacySyncMessageID";
		public static readonly string C_RECORDTYPE = "RecordType";
		public static readonly string C_DEVICEUID = "DeviceUID";
		public static readonly string C_MESSAGELOGICALKEY = "MessageLogicalKey";
		public static readonly string C_ROWLOGICALKEY = "RowLogicalKey";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";

		#endregion Column Names

		public void WriteMessageLK(Object logicalKey)
		{
			// The key is stored as XML from SerializeLogicalKey; a null key fails at GetType
			// there, and the setter passes MessageLogicalKeyCol.MaximumLength along with the text.
			this.MessageLogicalKey = SerializeLogicalKey(logicalKey);
		}

		public T ReadMessageLK<T>()
		{
			// T must be a type XmlSerializer can read from the stored XML, because the text
			// carries no type information beyond its root element name.
			return DeserializeLogicalKey<T>(this.MessageLogicalKey);
		}

		internal static T DeserializeLogicalKey<T>(string logicalKey)
		{
			using (var sreader = new StringReader(logicalKey))
			{
				// CloseInput is false because the outer using already disposes the StringReader.
				var readerSettings = new System.Xml.XmlReaderSettings() { CloseInput = false };
				using (var reader = XmlReader.Create(sreader, readerSettings))
				{
					var ser = new XmlSerializer(typeof(T));
					return (T)ser.Deserialize(reader);
				}
			}
		}

		internal static string SerializeLogicalKey(object logicalKey)
		{
			using (var sw = new StringWriter())
			{
				// No XML declaration is written, so the stored text starts directly with the root
				// element.
				var writerSettings = new System.Xml.XmlWriterSettings { CloseOutput = false, OmitXmlDeclaration = true };
				using (var writer = XmlWriter.Create(sw, writerSettings))
				{
					var ser = new XmlSerializer(logicalKey.GetType());
					var ns = new System.Xml.Serialization.XmlSerializerNamespaces();
					// Mapping the empty prefix to the empty namespace stops XmlSerializer from
					// adding the xsi and xsd namespace declarations to the root element. For a
					// class Key with an int property Id set to 5, the result is
					// <Key><Id>5</Id></Key>.
					ns.Add(string.Empty, string.Empty);
					ser.Serialize(writer, logicalKey, ns);
				}
				// Read only after the XmlWriter is disposed, which flushes its buffered output
				// into the StringWriter.
				return sw.ToString();
			}
		}

		/// <summary>
		/// Constructor initializes the <see cref="Row" /> and
		/// assigns the <see cref="Table" /> and <see cref="DataRow" /> fields.
		/// </summary>
		/// <param name="table"><see cref="LegacySyncMessageTable" /> that contains the <see cref="DataRow" />.</param>
		/// <param name="row"><see cref="DataRow" /> that contains data for the row.</param>
		public LegacySyncMessage(Table table, DataRow row)
			:base(table, row)
		{
		}

		#region Column Getters and Setters

		/// <summary>
		/// LegacySyncMessageID property.
		/// </summary>
		public int LegacySyncMessageID
		{
			get
			{
				// int.MinValue is passed as the default value to both GetField and SetField.
				return this.GetField<int>(C_LEGACYSYNCMESSAGEID, int.MinValue);
			}
			set
			{
				this.SetField(C_LEGACYSYNCMESSAGEID, value, int.MinValue);
			}
		}

		/// <summary>
		/// RecordType property.
		/// </summary>
		public int RecordType
		{
			get
			{
				return this.GetField<int>(C_RECORDTYPE, int.MinValue);
			}
			set
			{
				this.SetField(C_RECORDTYPE, value, int.MinValue);
			}
		}

		/// <summary>
		/// DeviceUID property.
		/// </summary>
		public string DeviceUID
		{
			get
			{
				return this.GetField<string>(C_DEVICEUID, string.Empty);
			}
			set
			{
				this.SetField(C_DEVICEUID, value, LegacySyncMessageTable.DeviceUIDCol.MaximumLength);
			}
		}

		/// <summary>
		/// MessageLogicalKey property.
		/// </summary>
		public string MessageLogicalKey
		{
			get
			{
				return this.GetField<string>(C_MESSAGELOGICALKEY, string.Empty);
			}
			set
			{
				this.SetField(C_MESSAGELOGICALKEY, value, LegacySyncMessageTable.MessageLogicalKeyCol.MaximumLength);
			}
		}

		/// <summary>
		/// RowLogicalKey property.
		/// </summary>
		public Guid RowLogicalKey
		{
			get
			{
				return this.GetField<Guid>(C_ROWLOGICALKEY, Guid.Empty);
			}
			set
			{
				// Guid setters call SetField with no default value or length.
				this.SetField(C_ROWLOGICALKEY, value);
			}
		}

		/// <summary>
		/// RowID property.
		/// </summary>
		public override Guid RowID
		{
			get
			{
				return this.GetField<Guid>(C_ROWID, Guid.Empty);
			}
			set
			{
				this.SetField(C_ROWID, value);
			}
		}

		/// <summary>
		/// RowCreated property.
		/// </summary>
		public override DateTime RowCreated
		{
			get
			{
				return this.GetField<DateTime>(C_ROWCREATED, DateTime.MinValue);
			}
			set
			{
				this.SetField(C_ROWCREATED, value, DateTime.MinValue);
			}
		}

		/// <summary>
		/// RowVersion property.
		/// </summary>
		public override DateTime RowVersion
		{
			get
			{
				return this.GetField<DateTime>(C_ROWVERSION, DateTime.MinValue);
			}
			set
			{
				this.SetField(C_ROWVERSION, value, DateTime.MinValue);
			}
		}

		/// <summary>
		/// RowStatus property.
		/// </summary>
		public override string RowStatus
		{
			get
			{
				return this.GetField<string>(C_ROWSTATUS, string.Empty);
			}
			set
			{
				this.SetField(C_ROWSTATUS, value, LegacySyncMessageTable.RowStatusCol.MaximumLength);
			}
		}

		#endregion

		/// <summary>
		/// Creates a string of the contents of the row.
		/// </summary>
		/// <returns>The formatted string</returns>
		public override string ToString()
		{
			// Produces one line such as LegacySyncMessage Row | LegacySyncMessageID=12 |
			// RecordType=3 | and so on, with each value taken through its property getter.
			StringBuilder sb = new StringBuilder();

			sb.Append("LegacySyncMessage Row");
			sb.Append(" | " + C_LEGACYSYNCMESSAGEID + "=");
			sb.Append(this.LegacySyncMessageID);
			sb.Append(" | " + C_RECORDTYPE + "=");
			sb.Append(this.RecordType);
			sb.Append(" | " + C_DEVICEUID + "=");
			sb.Append(this.DeviceUID);
			sb.Append(" | " + C_MESSAGELOGICALKEY + "=");
			sb.Append(this.MessageLogicalKey);
			sb.Append(" | " + C_ROWLOGICALKEY + "=");
			sb.Append(this.RowLogicalKey);
			sb.Append(" | " + C_ROWID + "=");
			sb.Append(this.RowID);
			sb.Append(" | " + C_ROWCREATED + "=");
			sb.Append(this.RowCreated);
			sb.Append(" | " + C_ROWVERSION + "=");
			sb.Append(this.RowVersion);
			sb.Append(" | " + C_ROWSTATUS + "=");
			sb.Append(this.RowStatus);
			return sb.ToString();
		}
	}
}
