/*
 * Writes one incident as UTF-8 XML to a file, optionally through a BZip2 or GZip compressor, on
 * the worker thread started by the base progress form. Each setup stage (file, compressor, XML
 * writer) that fails reports a status line and a trace entry, disposes what earlier stages opened,
 * and returns. The label's last message is what the user sees. After the data is written, the
 * writer, compressor and file are closed in that order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.GZip;
using Elledor.DataAccess.Replication;

namespace Elledor.App.Command
{
	/// <summary>
	/// A class to represent the progress bar form that displays while exporting an Incident.
	/// </summary>
	internal partial class FrmExportProgress : FrmImportExportProgress
	{
		public FrmExportProgress(string fullPath, int incidentId, ImportExportFormat format)
			: base(fullPath, incidentId, format)
		{
			InitializeComponent();
		}

		protected override void WorkerMethod(ImportExportArguments args)
		{
			UpdateStatus(string.Format("Opening file '{0}' for writing...", args.Filename));

			FileStream exportFile = null;
			try
			{
				// FileMode.Create replaces an existing file, and FileShare.None keeps other
				// handles from opening it during the export.
				exportFile = new FileStream(args.FullPath, FileMode.Create, FileAccess.Write, FileShare.None);
			}
			catch (Exception ex)
			{
				// Just allow the Export to fail and handle it gracefully.
				UpdateStatus(string.Format("The file '{0}' could not be created.", args.Filename));
				Trace.WriteLine(string.Format("{0}: A FileStream for the export file '{1}' could not be created - {2}", DateTime.Now, args.FullPath, ex));
				return;
			}

			Stream compressedStream = null;
			try
			{
				// Uncompressed matches no case, so compressedStream stays null and the XML is
				// written straight to the file below.
				switch (args.Format)
				{
					case ImportExportFormat.BZip2:
						compressedStream = new BZip2OutputStream(exportFile, 900000);
						break;

					case ImportExportFormat.GZip:
						// SetLevel(9) asks for the highest deflate compression level.
						compressedStream = new GZipOutputStream(exportFile);
						((GZipOutputStream)compressedStream).SetLevel(9);
						break;
				}
			}
			catch (Exception ex)
			{
				UpdateStatus("There was a problem compressing the data.");
				Trace.WriteLine(string.Format("{0}: Initializing the compression stream for export file '{1}' failed - {2}", DateTime.Now, args.FullPath, ex));
				exportFile.Dispose();
				return;
			}

			XmlWriter xmlWriter = null;
			XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
			xmlWriterSettings.Encoding = Encoding.UTF8;
			xmlWriterSettings.Indent = false;
			try
			{
				if (compressedStream != null)
				{
					xmlWriter = XmlWriter.Create(compressedStream, xmlWriterSettings);
				}
				else
				{
					xmlWriter = XmlWriter.Create(exportFile, xmlWriterSettings);
				}
			}
			catch (Exception ex)
			{
				
				UpdateStatus("The data could not be exported to XML.");
				Trace.WriteLine(string.Format("{0}: Unable to create an XmlWriter for '{1}' - {2}", DateTime.Now, args.FullPath, ex));
				if (compressedStream != null)
				{
					compressedStream.Dispose();
				}
				exportFile.Dispose();
				return;
			}

			UpdateStatus(string.Format("Exporting data to '{0}'...", args.Filename));

			var exportHandler = new ExportDataHandler();
			try
			{
				// Now save the records
				exportHandler.ExportIncidentData(xmlWriter, args.IncidentId);
			}
			catch (Exception ex)
			{
				UpdateStatus(string.Format("There was a problem exporting the incident to '{0}'.", args.Filename));
				Trace.WriteLine(string.Format("{0}: The ExportDataHandler encountered an error while exporting to '{1}' - {2}", DateTime.Now, args.FullPath, ex));
				// Returning here still runs the finally block, so the streams are closed on
				// failure too.
				return;
			}
			finally
			{
				// Closing in this order flushes buffered XML into the compressor, then lets the
				// compressor finish its output into the file before the file itself is closed.
				xmlWriter.Close();
				if (compressedStream != null)
				{
					compressedStream.Close();
				}
				exportFile.Close();
			}

			UpdateStatus(string.Format("Export to '{0}' completed successfully!", args.Filename));
		}
	}
}
