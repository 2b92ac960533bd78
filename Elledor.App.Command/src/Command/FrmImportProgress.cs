/*
 * Imports incident data from a file that may be gzip-compressed, bzip2-compressed or plain XML.
 * The worker opens the file and sniffs its first bytes to pick a decompression stream. It then
 * builds a schema-validating XmlReader over that stream and hands the reader to ImportDataHandler.
 * Each failure stage reports a status message, writes a trace line, releases what it opened and
 * returns.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Diagnostics;
using Elledor.App.Command.Properties;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Replication;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.BZip2;
using Elledor.Common.Configuration;

namespace Elledor.App.Command
{
	internal partial class FrmImportProgress : FrmImportExportProgress
	{
        /// <summary>
        /// The format is passed as Unknown because the worker detects compression from the file
        /// content, not from the name.
        /// </summary>
        public FrmImportProgress(string fullPath)
            : base(fullPath, Int32.MinValue, ImportExportFormat.Unknown)
		{
			InitializeComponent();
		}

		#region Methods

		protected override void WorkerMethod(ImportExportArguments args)
		{
			FileStream sourceStream = null;

			UpdateStatus(String.Format("Opening import file '{0}'...", args.Filename));

			try
			{
				sourceStream = new FileStream(args.FullPath, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch (Exception Ex)
			{
				UpdateStatus(String.Format("The file '{0}' could not be opened for reading.", args.Filename));
				Trace.WriteLine(String.Format("{0}: Unable to open file '{1}' for reading - {2}", DateTime.Now, args.FullPath, Ex));
				return;
			}

			Byte[] magicBytes = new byte[3];		// sufficient bytes to identify gzip, and bzip2

			int readLen = 0;
			int totalBytesRead = 0;
			try
			{
				// Read may return fewer bytes than asked, so the loop repeats until three bytes
				// are counted or a read returns zero at end of file.
				do
				{
					readLen = sourceStream.Read(magicBytes, 0, magicBytes.Length);
					totalBytesRead += readLen;
				} while (readLen > 0 && totalBytesRead < magicBytes.Length);
				// Rewinding is required because the decompressors and the XmlReader must see the
				// header bytes that the sniffing read consumed.
				sourceStream.Seek(0, SeekOrigin.Begin);
			}
			catch (Exception ex)
			{
				UpdateStatus(String.Format("The file '{0}' could not be read.", args.Filename));
				Trace.WriteLine(String.Format("{0}: Unable to read file '{1}' for identification - {2}", DateTime.Now, args.FullPath, ex));
				sourceStream.Dispose();
				return;
			}

			Stream inStream = null;
			try
			{
				// A file shorter than the signature, or with no match, leaves inStream null and is
				// read as uncompressed XML.
				if (totalBytesRead > 1 && (magicBytes[0] == 0x1f) && (magicBytes[1] == 0x8b))
				{
					inStream = new GZipInputStream(sourceStream);
				}
				else if (totalBytesRead > 2 && (magicBytes[0] == 0x42) && (magicBytes[1] == 0x5a) && (magicBytes[2] == 0x68))
				{
					inStream = new BZip2InputStream(sourceStream);
				}
			}
			catch (Exception Ex)
			{
				UpdateStatus(String.Format("Unable to decompress file '{0}' for import.", args.Filename));
				Trace.WriteLine(String.Format("{0}: A decompression stream could not be created for the file '{1}' - {2}", DateTime.Now, args.FullPath, Ex));
				sourceStream.Dispose();
				return;
			}

			XmlReaderSettings readerSettings = new XmlReaderSettings();
			XmlSchema schema;
			// The incident schema is loaded from a resource embedded in the assembly that defines
			// Table.
			using(Stream ss = System.Reflection.Assembly.GetAssembly(typeof(Table)).GetManifestResourceStream("Elledor.DataAccess.xml.incident.xsd"))
			{
				schema = XmlSchema.Read(ss, null);
				readerSettings.IgnoreComments = true;
				readerSettings.Schemas.Add(schema);
				readerSettings.ValidationType = ValidationType.Schema;
			}

			readerSettings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
			readerSettings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
			// With warnings reported, both warnings and errors reach the handler below, which can
			// abort the import by throwing.
			readerSettings.ValidationEventHandler += new ValidationEventHandler(readerSettings_ValidationEventHandler);

			XmlReader reader = null;

			try
			{
				if (inStream != null)
					reader = XmlReader.Create(inStream, readerSettings);
				else
					reader = XmlReader.Create(sourceStream, readerSettings);
			}
			catch (Exception Ex)
			{
				UpdateStatus(String.Format("The file '{0}' could not be imported.", args.Filename));
				Trace.WriteLine(String.Format("{0}: An XmlReader could not be created for '{1}' - {2}", DateTime.Now, args.FullPath, Ex));
				if (inStream != null) inStream.Dispose();
				sourceStream.Dispose();
				return;
			}

			UpdateStatus(String.Format("Importing data from '{0}'...", args.Filename));

			ImportDataHandler import = new ImportDataHandler();

			// The finally block runs on every path, including the early returns in the catch
			// blocks, so the reader and both streams are always closed once the reader exists.
			try
			{
				import.ImportIncidentData(reader);
			}
			catch(XmlException Ex)
			{
				UpdateStatus(String.Format("The import file '{0}' did not contain valid XML data.", args.Filename));
				Trace.WriteLine(String.Format("{0}: The import file '{1}' did not contain valid XML data - {2}", DateTime.Now, args.FullPath, Ex) );
				return;
			}
			catch(System.Xml.Schema.XmlSchemaException Ex)
			{
				UpdateStatus(String.Format("The import file '{0}' failed validation.", args.Filename));
				Trace.WriteLine(String.Format("{0}: Schema validation on file '{1}' failed - {2}", DateTime.Now, args.FullPath, Ex));
				return;
			}
			catch (Exception Ex)
			{
				UpdateStatus(String.Format("The data in file '{0}' could not be imported.", args.Filename));
				Trace.WriteLine(String.Format("{0}: An attempt to import data from file '{1}' failed - {2}", DateTime.Now, args.FullPath, Ex));
				return;
			}
			finally
			{
				reader.Close();
				if (inStream != null) inStream.Close();
				sourceStream.Close();
			}
			
			
			UpdateStatus(String.Format("Data was imported successfully from '{0}'!", args.Filename));
		}

		/// <summary>
		/// Ignore errors caused by the IncidentQualification table not being
		/// defined by the schema.
		/// </summary>
		private static void readerSettings_ValidationEventHandler(object sender, ValidationEventArgs e)
		{
			// A rethrown exception leaves the reader's read inside ImportIncidentData and lands in
			// the XmlSchemaException catch, which reports failed validation.
			if (!e.Message.Contains("IncidentQualification"))
			{
				throw e.Exception;
			}
		}

		#endregion
	}
}
