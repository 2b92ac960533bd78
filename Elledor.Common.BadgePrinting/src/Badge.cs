using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AxElledor.IDsPlus.Badge;
using Elledor.App.Common.Validate;
using Elledor.Common.Mapping;

namespace Elledor.Common.BadgePrinting
{
  /// <summary>
  /// Hidden host for the badge ActiveX control: borderless, minimized and kept off the taskbar.
  /// Each bool wrapper treats an engine return code of 0 as success. Its short twin passes the raw
  /// code through for callers that need the specific value.
  /// </summary>
  class frmIDsPlus : Form
  {
    private AxElledor.IDsPlus.Badge.AxITBadge axITBadge1;
    private System.ComponentModel.IContainer components = null;

    public frmIDsPlus()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Any exception from the control is swallowed, so a failed initialisation is only seen when a
    /// later call fails.
    /// </summary>
    public void InitializeControl()
    {
      try
      {
        axITBadge1.InitializeControl();
      }
      catch
      {
        // does not need a message
      }
    }

    public string DesignPath
    {
      get
      {
        return axITBadge1.DesignPath;
      }
      set
      {
      }
    }

    /// <summary>
    /// The control stores this flag as a short. Any value other than 1 reads as false, and writing
    /// always stores exactly 1 or 0.
    /// </summary>
    public bool SkipLinkedBadges
    {
      get
      {
        return this.axITBadge1.SkipLinkedBadges == 1;
      }
      set
      {
        if (value) this.axITBadge1.SkipLinkedBadges = 1; else this.axITBadge1.SkipLinkedBadges = 0;
      }
    }

    public bool SpoolerOpened
    {
      get
      {
        // True only when the control reports exactly 1.
        return (this.axITBadge1.SpoolerOpened == 1 ? true : false);
      }
      set
      {
      }
    }

    public bool CallSpooler()
    {
      return (this.axITBadge1.CallSpooler() == 0 ? true : false);
    }

    public bool CloseOutput()
    {
      return (this.shortCloseOutput() == 0 ? true : false);
    }


    public short shortCloseOutput()
    {
      return this.axITBadge1.CloseOutput();
    }

    public void CancelOutput()
    {
      this.axITBadge1.CancelOutput();
    }

    /// Process method to select a badge to print.
    /// Before selected, CloseOutput() must be done 
    public bool SelectBadgeFile(string sBadge)
    {
      return (this.shortSelectBadgeFile(sBadge) == 0 ? true : false);
    }

    /// Process method to select a badge to print.
    /// Before selected, CloseOutput() must be done 
    public short shortSelectBadgeFile(string sBadge)
    {
      return this.axITBadge1.SelectBadgeFile(sBadge);
    }

    public List<FieldDefinition> FieldsOnBadge(string sBadge)
    {
      var lRes = new List<FieldDefinition>();

      // Reinitialises the control before selecting the design. If selection fails, the result is
      // an empty list rather than an error.
      InitializeControl();
      if (this.SelectBadgeFile(sBadge))
      {
        var l = this.BadgeFields();
        foreach (var f in l)
          if (f.OnBadge) lRes.Add(IDDesignReader.IDDesignReader.FieldResolution(f.Name));
      }

      return lRes;
    }

    public bool SelectDataFile(string sDataFile)
    {
      return (this.shortSelectDataFile(sDataFile) == 0 ? true : false);
    }

    public short shortSelectDataFile(string sDataFile)
    {
      return this.axITBadge1.SelectDataFile(sDataFile);
    }

    public string SelectedBadgeFile()
    {
      return this.axITBadge1.SelectedBadgeFile;
    }

    /// <summary>
    /// A zero or negative count is reported as 1, so a record loop runs at least once. For example,
    /// RecordsInDesign 0 gives 1.
    /// </summary>
    public int NumberOfRecords()
    {
      short r = this.axITBadge1.RecordsInDesign;
      if (r <= 0) r = 1;
      return Convert.ToInt32(r);
    }

    public string SelectedDataFile()
    {
      return this.axITBadge1.SelectedDataFile;
    }

    public bool NextRecord()
    {
      bool res = false;
      // Exceptions are reported as false, so a loop driven by this method ends instead of
      // throwing.
      try
      {
        res = (this.axITBadge1.NextRecord() == 0 ? true : false);
      }
      catch
      { }
      return res;
    }

    public short CurrentRecordNumber()
    {
      // -1 means no spooler session is open. The control is only asked for the record number when
      // one is.
      short res = -1;
      if (this.axITBadge1.SpoolerOpened == 1)
        res = this.axITBadge1.CurrentRecordNumber;
      return res;
    }

    public bool OpenOutput()
    {
      return (this.shortOpenOutput() == 0 ? true : false);
    }

    public short shortOpenOutput()
    {
      return this.axITBadge1.OpenOutput();
    }

    public bool OpenOutput(bool bOutputAsDesignerData, string sSpoolDescription,
      short iStartingRecordNumber, short iNumCopies,
      bool bForceDeleteRecordImages, string sDestinationPrinter)
    {
      return (this.shortOpenOutput(bOutputAsDesignerData, sSpoolDescription,
      iStartingRecordNumber, iNumCopies,
      bForceDeleteRecordImages, sDestinationPrinter) == 0 ? true : false);
    }

    public short shortOpenOutput(bool bOutputAsDesignerData, string sSpoolDescription,
      short iStartingRecordNumber, short iNumCopies,
      bool bForceDeleteRecordImages, string sDestinationPrinter)
    {
      // The control takes flags as shorts, so each bool is passed as 1 or 0.
      return this.axITBadge1.OpenOutput((bOutputAsDesignerData ? (short)1 : (short)0),
      sSpoolDescription,
      iStartingRecordNumber, iNumCopies,
      (bForceDeleteRecordImages ? (short)1 : (short)0),
      sDestinationPrinter);
    }

    public bool AddData(string sFieldName, string sValue)
    {
      return (this.shortAddData(sFieldName, sValue) == 0 ? true : false);
    }

    public short shortAddData(string sFieldName, string sValue)
    {
      return this.axITBadge1.AddDataByDescription(sFieldName, sValue);
    }
    /// <summary>
    /// Description:   Transfers a graphics image from the Windows clipboard to a colum in the 
    /// open data file.
    /// </summary>
    /// <param name="sFieldName">Name of the column that the image must be transfered back to. 
    /// Matches the description given for the column with the LIST command.</param>
    /// <returns>
    /// 0 = OK (the image on the clipboard was saved to the column)
    /// 1 = Property not enabled (no spooler session opened)
    /// 2 = No image in the clipboard  
    /// 3 = Unable to locate a column that matched the sFieldName
    /// </returns>
    public bool AddImageFromClipboard(string sFieldName)
    {
      return (this.shortAddImageFromClipboard(sFieldName) == 0 ? true : false);
    }

    /// <summary>
    /// Description:   Transfers a graphics image from the Windows clipboard to a colum in the 
    /// open data file.
    /// </summary>
    /// <param name="sFieldName">Name of the column that the image must be transfered back to. 
    /// Matches the description given for the column with the LIST command.</param>
    /// <returns>
    /// 0 = OK (the image on the clipboard was saved to the column)
    /// 1 = Property not enabled (no spooler session opened)
    /// 2 = No image in the clipboard  
    /// 3 = Unable to locate a column that matched the sFieldName
    /// </returns>
    public short shortAddImageFromClipboard(string sFieldName)
    {
      // Passes 0 for the clear flag, which leaves the image on the clipboard.
      return this.axITBadge1.AddImageByClipboard(sFieldName, 0);
    }

    /// <summary>
    /// Description:   Transfers a graphics image from the Windows clipboard to a colum in the 
    /// open data file.
    /// </summary>
    /// <param name="sFieldName">Name of the column that the image must be transfered back to. 
    /// Matches the description given for the column with the LIST command.</param>
    /// <param name="bClearClipboard">True to clear the clipboard after adding the image to the record</param>
    /// <returns>
    /// 0 = OK (the image on the clipboard was saved to the column)
    /// 1 = Property not enabled (no spooler session opened)
    /// 2 = No image in the clipboard  
    /// 3 = Unable to locate a column that matched the sFieldName
    /// </returns>
    public bool AddImageFromClipboard(string sFieldName, bool bClearClipboard)
    {
      return (this.shortAddImageFromClipboard(sFieldName, bClearClipboard) == 0 ? true : false);
    }


    /// <summary>
    /// Description:   Transfers a graphics image from the Windows clipboard to a colum in the 
    /// open data file.
    /// </summary>
    /// <param name="sFieldName">Name of the column that the image must be transfered back to. 
    /// Matches the description given for the column with the LIST command.</param>
    /// <param name="bClearClipboard">True to clear the clipboard after adding the image to the record</param>
    /// <returns>
    /// 0 = OK (the image on the clipboard was saved to the column)
    /// 1 = Property not enabled (no spooler session opened)
    /// 2 = No image in the clipboard  
    /// 3 = Unable to locate a column that matched the sFieldName
    /// </returns>
    public short shortAddImageFromClipboard(string sFieldName, bool bClearClipboard)
    {
      return this.axITBadge1.AddImageByClipboard(sFieldName, (bClearClipboard ? (short)1 : (short)0));
    }

    /// List Data files, based in the Badge Folder, call it after SelectBadgeFile()
    public List<string> Projects()
    {
      var lProjects = new List<string>();
      // The control's collections are 1-based, so the loop runs from 1 to n inclusive. A count of
      // zero or less gives an empty list.
      short n = this.axITBadge1.DataFiles.Count;

      if (n > 0)
      {
        for (short i = 1; i <= n; i++)
          lProjects.Add(this.axITBadge1.DataFiles.get_File(i));
      }

      return lProjects
    ;
    }

    /// List Badge/design files, just after open
    public List<BadgeDesign> BadgeDesigns()
    {
      var lBadges = new List<BadgeDesign>();
      short n = this.axITBadge1.Badges.Count;

      if (n > 0)
      {
        for (short i = 1; i <= n; i++)
        {
          // A fresh instance is needed on each pass because BadgeDesign properties can only be set
          // once.
          BadgeDesign bd = new BadgeDesign();
          bd.Name = this.axITBadge1.Badges.get_File(i);
          bd.Records = this.axITBadge1.Badges.get_RecordsInDesign(i);
          lBadges.Add(bd);
        }
      }

      return lBadges;
    }

    /// List Badge fields, call it after SelectBadgeFile();
    public List<BadgeField> BadgeFields()
    {
      var lFields = new List<BadgeField>();
      short n = this.axITBadge1.Fields.Count;

      if (n > 0)
      {
        for (short i = 1; i <= n; i++)
        {
          BadgeField bd = new BadgeField();
          bd.Name = this.axITBadge1.Fields.get_Description(i);
          // Only a value of exactly 1 marks the field as on the badge.
          bd.OnBadge = (this.axITBadge1.Fields.get_FieldOnBadge(i) == 1 ? true : false);
          // Engine type 1 maps to Image, 2 to DeleteImage and 4 to Numeric. Every other code,
          // including unknown ones, maps to Text, and Date is never produced here.
          switch (this.axITBadge1.Fields.get_FieldType(i))
          {
            case 1: bd.FieldType = BadgeField.FieldTypes.Image; break;
            case 2: bd.FieldType = BadgeField.FieldTypes.DeleteImage; break;
            case 3: bd.FieldType = BadgeField.FieldTypes.Text; break;
            case 4: bd.FieldType = BadgeField.FieldTypes.Numeric; break;
            case 5: bd.FieldType = BadgeField.FieldTypes.Text; break;
            case 6: bd.FieldType = BadgeField.FieldTypes.Text; break;
            case 7: bd.FieldType = BadgeField.FieldTypes.Text; break;
            case 8: bd.FieldType = BadgeField.FieldTypes.Text; break;
            default: bd.FieldType = BadgeField.FieldTypes.Text; break;
          }
          lFields.Add(bd);
        }
      }

      return lFields;
    }


    /// Clean up any resources being used.

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmIDsPlus));
      this.axITBadge1 = new AxElledor.IDsPlus.Badge.AxITBadge();
      ((System.ComponentModel.ISupportInitialize)(this.axITBadge1)).BeginInit();
      this.SuspendLayout();
      // 
      // axITBadge1
      // 
      this.axITBadge1.Enabled = true;
      this.axITBadge1.Location = new System.Drawing.Point(12, 12);
      this.axITBadge1.Name = "axITBadge1";
      this.axITBadge1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axITBadge1.OcxState")));
      this.axITBadge1.Size = new System.Drawing.Size(33, 33);
      this.axITBadge1.TabIndex = 0;
      // 
      // frmIDsPlus
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(115, 57);
      this.ControlBox = false;
      this.Controls.Add(this.axITBadge1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmIDsPlus";
      this.ShowInTaskbar = false;
      this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
      ((System.ComponentModel.ISupportInitialize)(this.axITBadge1)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }

  /// <summary>
  /// Write-once record. Name accepts a value only while it is still empty, and Records only while
  /// it is 0. Setting Name "A" then "B" leaves "A". Assigning 0 to Records, or an empty string to
  /// Name, keeps the property open for a later value.
  /// </summary>
  public class BadgeDesign
  {
    private string _Name = string.Empty;
    public string Name
    {
      get { return this._Name; }
      set { if (this._Name == string.Empty) this._Name = value; }
    }
    private short _Records = 0;
    public short Records
    {
      get { return this._Records; }
      set { if (this._Records == 0) this._Records = value; }
    }
  }

  /// <summary>
  /// Write-once like BadgeDesign. OnBadge can go from false to true but never back. FieldType can
  /// be set only while it is UnKnowen, so assigning UnKnowen leaves it open.
  /// </summary>
  public class BadgeField
  {
    public string Name
    {
      get { return this._Name; }
      set { if (this._Name == string.Empty) this._Name = value; }
    }
    public bool OnBadge
    {
      get { return this._OnBadge; }
      set { if (!this._OnBadge) this._OnBadge = value; }
    }

    public enum FieldTypes
    {
      Text,
      Numeric,
      Date,
      Image,
      DeleteImage,
      UnKnowen
    }

    public FieldTypes FieldType
    {
      get { return this._FieldType; }
      set { if (this._FieldType == FieldTypes.UnKnowen) this._FieldType = value; }
    }

    private string _Name = string.Empty;
    private bool _OnBadge = false;
    private FieldTypes _FieldType = FieldTypes.UnKnowen;
  }

}
