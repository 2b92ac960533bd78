/*
 * Presents a Datacard printer as one badge-printing target by joining two IBadgePrinting objects.
 * The first is a designer (IDsPlusPrinting) that supplies projects, badges, records and print
 * output. The second is an optional smart-card encoder (SmartCardEncoding) that supplies encoders,
 * encodings and card identity. Project names carry a "Datacard-" prefix that is stripped before
 * reaching the designer, and an extra "Encode Only" badge is offered that needs no designer badge.
 * ProcessData checks that a project, badge, printer and data are present, then hands both objects
 * and a DatacardPrinterControl to a modal form that runs the job, while ManagedOptions saves and
 * restores the chosen encoder and encoding as a small XML string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Data;
using Elledor.Common.Mapping;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.App.Common.Validate;
using System.Windows.Forms;
using System.Xml;
using Elledor.Common.BadgePrinting.IDDesignReader;

namespace Elledor.Common.BadgePrinting
{
	/// <summary>
	/// Most members forward to IDsPlusPrinting and return a failure value (false, null, an empty
	/// list or -10000) when it is null; encoding and identity members forward to SmartCardEncoding
	/// in the same way.
	/// </summary>
	internal class CDatacardEncoder : IBadgePrinting, IPrintControl, IManagedPrint, IEncodingSelection, ICardIdentity, ISupportedContent
	{
		#region private members

		private IBadgePrinting _IDsPlusPrinting = null;

		private IBadgePrinting _SmartCardEncoding = null;

		/// <summary>
		/// Badge name accepted by the last SelectBadge or shortSelectBadge call, including "Encode
		/// Only"; it is emptied when that call fails.
		/// </summary>
		private string _SelectedBadge = string.Empty;
		/// <summary>
		/// Kept only when SelectEncoder found the name in the encoder's printer list;
		/// SelectedEncoder hides it while SmartCardEncoding is null.
		/// </summary>
		private string _SelectedEncoder = string.Empty;

		/// <summary>
		/// Content flags, all on by default; Projects copies them into the designer before listing
		/// projects.
		/// </summary>
		private bool _SupportAssignments = true;
		private bool _SupportTeams = true;
		private bool _SupportEquipment = true;
		private bool _SupportEvacuees = true;
		private bool _SupportPeople = true;

		#endregion

		#region public members

		/// <summary>
		/// Gets or sets the ID Design encoder (Required!).
		/// </summary>
		public IBadgePrinting IDsPlusPrinting
		{
			get { return _IDsPlusPrinting; }
			set { _IDsPlusPrinting = value; }
		}

		/// <summary>
		/// Gets or sets the Encoding (Optional).
		/// </summary>
		public IBadgePrinting SmartCardEncoding
		{
			get { return _SmartCardEncoding; }
			set { _SmartCardEncoding = value; }
		}

		public bool SupportedOutput
		{
			// Output counts as supported only when an encoder is attached and reports support; the
			// designer's own flag is not consulted here.
			get { return (SmartCardEncoding == null ? false : SmartCardEncoding.SupportedOutput); }
		}

		public void Refresh()
		{
			if (IDsPlusPrinting != null)
				IDsPlusPrinting.Refresh();
			
			if (SmartCardEncoding != null)
				SmartCardEncoding.Refresh();
		}

		public List<string> Projects()
		{
			List<string> projects = new List<string>();

			if (IDsPlusPrinting != null)
			{
				// The flags are pushed on every call, so changes made through the Support* setters
				// take effect the next time projects are listed.
				IDsPlusPrinting.SupportAssignments = SupportsAssignments;
				IDsPlusPrinting.SupportTeams = SupportsTeams;
				IDsPlusPrinting.SupportEquipment = SupportsEquipment;
				IDsPlusPrinting.SupportEvacuees = SupportsEvacuees;
				IDsPlusPrinting.SupportPeople = SupportsPeople;

				// Each designer project is prefixed, e.g. "Staff" becomes "Datacard-Staff";
				// SelectProject and shortSelectProject strip the prefix again.
				foreach (string project in this.IDsPlusPrinting.Projects())
					projects.Add(string.Format("Datacard-{0}", project)); 
			}

			return projects;
		}

		public List<string> Printers()
		{
			List<string> printers = new List<string>();

			// Printers are listed only when both objects report supported output; otherwise the
			// list stays empty, which also makes ProcessData reject any destination printer.
			if (SmartCardEncoding != null && IDsPlusPrinting != null &&
				SmartCardEncoding.SupportedOutput &&
				IDsPlusPrinting.SupportedOutput)
				printers = DatacardPrinterControl.Printers(); 

			return printers;
		}

		public bool SelectProject(string sProject)
		{
			bool bSelected = false;

			if (this.IDsPlusPrinting != null)
				if (sProject.StartsWith("Datacard-"))
					bSelected = this.IDsPlusPrinting.SelectProject(sProject.Substring(9));

			return bSelected;
		}

		public List<string> Badges()
		{
			if (this.IDsPlusPrinting != null)
			{
				List<string> badges = this.IDsPlusPrinting.Badges();

				// The pseudo-badge goes first in the list; SelectBadge, shortSelectBadge and
				// FieldsOnBadge recognise it by exact text.
				badges.Insert(0, "Encode Only");

				return badges;
			}

			return new List<string>();
		}

		public bool SelectBadge(string sBadge)
		{
			bool bSelected = false;

			if (this.IDsPlusPrinting != null)
			{
				// "Encode Only" is accepted without asking the designer.
				if (sBadge.Equals("Encode Only"))
					bSelected = true;
				else
					bSelected = this.IDsPlusPrinting.SelectBadge(sBadge);

				if (bSelected)
					this._SelectedBadge = sBadge;
				else
					this._SelectedBadge = string.Empty;
			}

			return bSelected;
		}

		public bool OpenOutput()
		{
			if (IDsPlusPrinting != null)
				return IDsPlusPrinting.OpenOutput();
			else
				return false;
		}

		public bool NextRecord()
		{
			if (IDsPlusPrinting != null)
				return IDsPlusPrinting.NextRecord();
			else
				return false;
		}

		public bool OpenOutput(bool bOutputAsDesignerData, string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter)
		{
			if (IDsPlusPrinting != null)
				return IDsPlusPrinting.OpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter);
			else
				return false;
		}

		public void CancelOutput()
		{
			if (IDsPlusPrinting != null)
				IDsPlusPrinting.CancelOutput();
		}

		public bool CloseOutput()
		{
			if (IDsPlusPrinting != null)
				return IDsPlusPrinting.CloseOutput();
			else
				return false;
		}

		public bool SpoolerOpened()
		{
			if (IDsPlusPrinting != null)
				return IDsPlusPrinting.SpoolerOpened();
			else
				return false;
		}

		public string SelectedProject()
		{
			string project = string.Empty;
			string id = SelectedProjectIDsPlus();

			// An empty designer project yields an empty name rather than a bare "Datacard-".
			if (!string.IsNullOrEmpty(id))
				project = string.Format("Datacard-{0}", id);

			return project;
		}

		private string SelectedProjectIDsPlus()
		{
			string project = string.Empty;

			if (this.IDsPlusPrinting != null)
				project = this.IDsPlusPrinting.SelectedProject();

			return project;
		}

		public string SelectedBadge()
		{
			return this._SelectedBadge;
		}

		public int NumberOfRecords()
		{
			// With no designer the count is 1, not 0.
			if (IDsPlusPrinting != null)
				return IDsPlusPrinting.NumberOfRecords();
			else
				return 1;
		}

		public CMappedFields MappedFields
		{
			get
			{
				if (IDsPlusPrinting != null)
					return IDsPlusPrinting.MappedFields;
				else
					return null;
			}
		}

		public DataTable Table
		{
			get
			{
				if (IDsPlusPrinting != null)
					return IDsPlusPrinting.Table;
				else
					return null;
			}
		}

		public string RecordDescription(CPrintData data)
		{
			// Uses the static reader directly, so it does not depend on a designer being attached.
			return IDDesignReader.IDDesignReader.GetRecordDescription(data);
		}

		public List<FieldDefinition> FieldsOnBadge(string sBadge)
		{
			//The Datacard2 allows the selection of an Encoder-Only "Project"
			//If we don't have the information for the Encoder-Only "Project", add the project's 
			//encoding badge fields so that we at least can still validate the data.
			List<FieldDefinition> fields = this.FieldsOnEncoding(string.Empty);

			// "Encode Only" returns only the encoding fields. Otherwise each badge field is merged
			// by name. It replaces the matching encoding field when both limits are positive and
			// the badge's is larger, or when the encoding field's limit is negative and the
			// badge's is positive. E.g. encoding Name 10 vs badge Name 20 leaves only the badge
			// field. Encoding 20 vs badge 10 keeps the encoding field and also appends the badge
			// one, so the name then appears twice.
			if (!sBadge.Equals("Encode Only"))
			{
				if (this.IDsPlusPrinting != null)
				{
					List<FieldDefinition> badgeFields = this.IDsPlusPrinting.FieldsOnBadge(sBadge);

					bool Added = false;
					foreach (FieldDefinition fd in badgeFields)
					{
						Added = false;
						for (int i = 0; i < fields.Count; i++)
						{
							if (string.Compare(fields[i].Name, fd.Name) == 0)
							{
								if ((fields[i].MaxLength > 0 && fd.MaxLength > 0 && fields[i].MaxLength < fd.MaxLength) ||
									(fields[i].MaxLength < 0 && fd.MaxLength > 0))
								{
									Added = true;
									fields[i] = fd;
									break;
								}
							}
						}
						if (!Added)
						{
							fields.Add(fd);
						}
					}
				}
			}

			return fields;
		}

		public short shortSelectProject(string sProject)
		{
			// -10000 is returned when the designer is missing or the prefix is absent.
			short sError = -10000;

			if (this.IDsPlusPrinting != null)
				if (sProject.StartsWith("Datacard-"))
					sError = this.IDsPlusPrinting.shortSelectProject(sProject.Substring(9));

			return sError;
		}

		public short shortSelectBadge(string sBadge)
		{
			short sError = -10000;

			if (this.IDsPlusPrinting != null)
			{
				if (sBadge.Equals("Encode Only"))
					sError = 0;
				else
					sError = this.IDsPlusPrinting.shortSelectBadge(sBadge);
			}

			// Unlike SelectBadge, the stored badge is cleared even when no designer is attached,
			// because sError then stays -10000.
			if (sError == 0)
				this._SelectedBadge = sBadge;
			else
				this._SelectedBadge = string.Empty;

			return sError;
		}

		public short shortOpenOutput(bool bOutputAsDesignerData, string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter)
		{
			if (IDsPlusPrinting != null)
				return IDsPlusPrinting.shortOpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter);
			else
				return -10000;
		}

		public short shortOpenOutput()
		{
			if (IDsPlusPrinting != null)
				return IDsPlusPrinting.shortOpenOutput();
			else
				return -10000;
		}

		public short shortAddData(string sFieldName, string sValue)
		{
			return shortAddData(sFieldName, sValue, false);
		}

		public short shortAddData(string sFieldName, string sValue, bool CopyOfImageFiles)
		{
			if (IDsPlusPrinting != null)
				return IDsPlusPrinting.shortAddData(sFieldName, sValue, CopyOfImageFiles);
			else
				return -10000;
		}

		public short shortAddData(string sFieldName, string dataType, string dataFormat, string data)
		{
			return shortAddData(sFieldName, dataType, dataFormat, data, false);
		}

		public short shortAddData(string sFieldName, string dataType, string dataFormat, string data, bool CopyOfImageFiles)
		{
			if (IDsPlusPrinting != null)
				return IDsPlusPrinting.shortAddData(sFieldName, dataType, dataFormat, data, CopyOfImageFiles);
			else
				return -10000;
		}

		public short shortAddData(string sFieldName, string dataType, string dataFormat, byte[] data)
		{
			if (IDsPlusPrinting != null)
				return IDsPlusPrinting.shortAddData(sFieldName, dataType, dataFormat, data);
			else
				return -10000;
		}

		public short shortCloseOutput()
		{
			return shortCloseOutput(string.Empty);
		}

		public short shortCloseOutput(string platform)
		{
			if (IDsPlusPrinting != null)
				return IDsPlusPrinting.shortCloseOutput(platform);
			else
				return -10000;
		}

		public string ReturnCodeDescription(short error)
		{
			return CErrorCodes.ReturnCodeDescription(error);
		}

		#endregion

		#region IManagedPrint Members

		/// <summary>
		/// Only the selected encoder and encoding are serialised. Setting this needs
		/// SmartCardEncoding attached first, since SelectEncoder accepts only names in the
		/// encoder's current list.
		/// </summary>
		public string ManagedOptions
		{
			get
			{
				return this.WriteManagedOptionsXml();
			}
			set
			{
				this.ReadManagedOptionsXml(value);
			}
		}

		public short ProcessData(Form parentForm, string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter, List<CPrintData> data, out string errormsg)
		{
			return this.ProcessData(parentForm, sSpoolDescription, iStartingRecordNumber,
				iNumCopies, bForceDeleteRecordImages, sDestinationPrinter, data, out errormsg, false);
		}

		public short ProcessData(Form parentForm, string sSpoolDescription, short iStartingRecordNumber, 
			short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter, 
			List<CPrintData> data, out string errormsg, bool automated)
		{
			// Stays -10000 when either object is missing or the form throws before a result is
			// read.
			short sError = -10000;
			errormsg = null;

			if (IDsPlusPrinting != null && SmartCardEncoding != null)
			{
				// Checks run in this order and the first failure decides the code: project, badge,
				// printer present in Printers(), then at least one data record.
				if (string.IsNullOrEmpty(IDsPlusPrinting.SelectedProject()))
					sError = CErrorCodes.ITDataFileNotSelected;
				else if (string.IsNullOrEmpty(SelectedBadge()))
					sError = CErrorCodes.ITBadgeFileNotSelected;
				else if (!Printers().Contains(sDestinationPrinter))
					sError = CErrorCodes.ITInvalidPrinterName;
				else if (data == null || data.Count < 1)
					sError = CErrorCodes.ITNoData;
				else
				{
					if (string.IsNullOrEmpty(sSpoolDescription))
						sSpoolDescription = "Datacard Encode and Print";

					// Disposed in finally; its Dispose sends to reject any card still held by an
					// active job, so a run the form leaves unfinished still ends its printer job.
					DatacardPrinterControl control = new DatacardPrinterControl();

					try
					{
						// The form receives both objects, the control and the current selections,
						// runs the job itself, and its Result becomes the return code.
						frmManagedPrint frm = new frmManagedPrint(IDsPlusPrinting,
							SmartCardEncoding, sDestinationPrinter,
							this.SelectedEncoder(), sSpoolDescription, data,
							iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages,
							SelectedProjectIDsPlus(), SelectedBadge(), SelectedEncoding(),
							control);

						if (parentForm != null)
							frm.Icon = (System.Drawing.Icon)parentForm.Icon.Clone();

						if (parentForm != null)
							frm.ShowDialog(parentForm);
						else
						{
							frm.ShowDialog();
							frm.TopMost = true;
						}
						
						sError = frm.Result;

						// Only on success are the form's encoder and encoding copied back, so
						// ManagedOptions then saves the choices that worked.
						if (sError == 0)
						{
							this.SelectEncoder(frm.SelectedEncoder);
							this.SelectEncoding(frm.SelectedEncoding);									
						}
					}
					catch (Exception ex)
					{
						// The message goes back to the caller while sError keeps its earlier
						// value.
						errormsg = ex.Message;
					}
					finally
					{
						control.Dispose();
					}
				}
			}

			return sError;
		}

		private void ReadManagedOptionsXml(string xml)
		{
			// Null or empty XML leaves the current selections unchanged.
			if (string.IsNullOrEmpty(xml)) return;

			StringReader input = new StringReader(xml);
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreComments = true;
			settings.IgnoreProcessingInstructions = true;
			// Comments and processing instructions are skipped so they cannot end the read loop
			// early as unknown nodes.
			XmlReader reader = XmlReader.Create(input, settings);

			try
			{
				this.ReadManagedOptionsXml(reader);
			}
			finally
			{
				reader.Close();
				reader = null;
				input.Close();
				input.Dispose();
				input = null;
			}
		}

		private string WriteManagedOptionsXml()
		{
			StringWriter output = new StringWriter();

			XmlWriterSettings settings = new XmlWriterSettings();
			// The declaration is omitted so the value is a bare MPO fragment.
			settings.OmitXmlDeclaration = true;

			XmlWriter writer = XmlWriter.Create(output, settings);

			try
			{
				WriteManagedOptionsXml(writer);
			}
			finally
			{
				writer.Close();
				writer = null;
				output.Close();
			}

			// The text is taken after the writer is closed, so all buffered output is included.
			return output.ToString();
		}

		private void ReadManagedOptionsXml(XmlReader reader)
		{
			string xmlElement;

			// Input not starting with an MPO element, or an empty MPO element, is ignored.
			if (!reader.IsStartElement("MPO"))
				return;

			if (reader.IsEmptyElement)
				return;

			bool err = false;

			// Children are handled in any order; the loop stops at the first node whose name is
			// neither D nor E, which includes the closing MPO tag, and ReadString consumes each
			// element's text.
			while (!err && reader.Read())
			{
				xmlElement = reader.Name;
				switch (xmlElement)
				{
					case "D": //SelectedEncoder()
						this.SelectEncoder(reader.ReadString());
						break;

					case "E": //SelectedEncoding()
						this.SelectEncoding(reader.ReadString());
						break;

					default:
						err = true;
						break;
				}
			}
		}

		private void WriteManagedOptionsXml(XmlWriter writer)
		{
			writer.WriteStartElement("MPO");

			// Both children are written only when an encoder is selected; E uses the same encoder
			// test, so an encoding alone is not saved.
			if (!string.IsNullOrEmpty(this.SelectedEncoder()))
				writer.WriteElementString("D", this.SelectedEncoder());  //Encoder
			
			if (!string.IsNullOrEmpty(this.SelectedEncoder()))
				writer.WriteElementString("E", this.SelectedEncoding());  //Encoding
			
			writer.WriteEndElement();
		}

		#endregion

		#region IEncodingSelection Members

		public List<string> EncodingSelections()
		{
			// Encodings are the encoder object's badges.
			if (this.SmartCardEncoding != null)
				return this.SmartCardEncoding.Badges();
			else
				return new List<string>();
		}

		public bool SelectEncoding(string sEncoding)
		{
			if (this.SmartCardEncoding != null)
				return this.SmartCardEncoding.SelectBadge(sEncoding);
			else
				return false;
		}

		public string SelectedEncoding()
		{
			if (this.SmartCardEncoding != null)
				return this.SmartCardEncoding.SelectedBadge();
			else
				return string.Empty;
		}

		public List<string> EncoderSelections()
		{
			// Encoders are the encoder object's printers.
			if (this.SmartCardEncoding != null)
				return  this.SmartCardEncoding.Printers();
			else
				return new List<string>();
		}

		public bool SelectEncoder(string sEncoder)
		{
			bool succeed = false;

			// A name not in the current list is rejected and the earlier selection kept.
			if (this.EncoderSelections().Contains(sEncoder))
			{
				this._SelectedEncoder = sEncoder;
				succeed = true;
			}

			return succeed;
		}

		public string SelectedEncoder()
		{
			if (this.SmartCardEncoding != null)
				return this._SelectedEncoder;
			else
				return string.Empty;
		}

		public List<FieldDefinition> FieldsOnEncoding(string sEncoding)
		{
			if (this.SmartCardEncoding != null)
				return this.SmartCardEncoding.FieldsOnBadge(sEncoding);
			else
				return new List<FieldDefinition>();
		}

		#endregion

		#region ICardIdentity Members

		public string CardIdentity(CPrintData data)
		{
			// The encoder object must also implement ICardIdentity, otherwise the cast throws.
			if (this.SmartCardEncoding != null)
				return ((ICardIdentity)this.SmartCardEncoding).CardIdentity(data);
			else
				return string.Empty;
		}

		public Elledor.App.Common.Validate.Interfaces.IIdentityEqualityComparer<byte[]> CardIdentityPersonnelBarcodeComparer
		{
			get 
			{
				if (this.SmartCardEncoding != null)
					return ((ICardIdentity)this.SmartCardEncoding).CardIdentityPersonnelBarcodeComparer;
				else
					return null;
			}
			set { ((ICardIdentity)this.SmartCardEncoding).CardIdentityPersonnelBarcodeComparer = value; }
		}

		public bool CardIdentityValidate
		{
			get 
			{
				if (this.SmartCardEncoding != null)
					return ((ICardIdentity)this.SmartCardEncoding).CardIdentityValidate;
				else
					return false;
			}
			set { ((ICardIdentity)this.SmartCardEncoding).CardIdentityValidate = value; }
		}

		public string CardIdentityCurrent
		{
			get 
			{
				if (this.SmartCardEncoding != null)
					return ((ICardIdentity)this.SmartCardEncoding).CardIdentityCurrent;
				else
					return null;
			}
		}

		public string CardIdentityNew
		{
			get
			{
				if (this.SmartCardEncoding != null)
					return ((ICardIdentity)this.SmartCardEncoding).CardIdentityNew;
				else
					return null;
			}
		}

		#endregion

		#region IPrintControl2 Members

		public bool SupportAssignments
		{
			get
			{
				return this._SupportAssignments;
			}
			set
			{
				this._SupportAssignments = value;
			}
		}

		public bool SupportTeams
		{
			get
			{
				return this._SupportTeams;
			}
			set
			{
				this._SupportTeams = value;
			}
		}

		public bool SupportEquipment
		{
			get
			{
				return this._SupportEquipment;
			}
			set
			{
				this._SupportEquipment = value;
			}
		}

		public bool SupportEvacuees
		{
			get
			{
				return this._SupportEvacuees;
			}
			set
			{
				this._SupportEvacuees = value;
			}
		}

		public bool SupportPeople
		{
			get
			{
				return this._SupportPeople;
			}
			set
			{
				this._SupportPeople = value;
			}
		}

		/// <summary>
		/// Read-only views of the same fields as the Support* setters; Projects reads these when
		/// configuring the designer.
		/// </summary>
		public bool SupportsAssignments
		{
			get
			{
				return this._SupportAssignments;
			}
		}

		public bool SupportsTeams
		{
			get
			{
				return this._SupportTeams;
			}
		}

		public bool SupportsEquipment
		{
			get
			{
				return this._SupportEquipment;
			}
		}

		public bool SupportsEvacuees
		{
			get
			{
				return this._SupportEvacuees;
			}
		}

		public bool SupportsPeople
		{
			get
			{
				return this._SupportPeople;
			}
		}

		#endregion

		#region IPrintControl3 Members

		/// <summary>
		/// Part of IManagedPrint (nothing outside 021 calls it): runs ProcessData
		/// and reports its result through UpdateResult.
		/// </summary>
		public void ProcessDataAsync(string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages,
			string sDestinationPrinter, List<CPrintData> data, out string errormsg, bool automated)
		{
			// Runs on the caller's thread with no parent form, and raises UpdateResult with the
			// return code only after ProcessData has finished.
			OnUpdateResult(this, new UpdateResultEventArgs(ProcessData(null, sSpoolDescription, iStartingRecordNumber, iNumCopies,
				bForceDeleteRecordImages, sDestinationPrinter, data, out errormsg, automated)));
		}

		public event UpdateResultHandler UpdateResult;
		protected virtual void OnUpdateResult(object sender, UpdateResultEventArgs e)
		{
			// Nothing is raised when no handler is attached.
			if (UpdateResult != null)
			{
				UpdateResult(sender, e);
			}
		}

		public event UpdateUxHandler UpdateUx;
		protected virtual void OnUpdateUx(object sender, UpdateUxEventArgs e) 
		{
			if (UpdateUx != null)
			{
				UpdateUx(sender, e);
			}
		}

		#endregion
	}
}
