/*
 * Plain data holders for design-reader records: a build line that owns a list of detail lines, a
 * constant with an index, description and text, and a design area that owns a list of design-area
 * lines. Each class keeps its values in private fields behind read-write properties with no
 * checks, and each constructor with arguments only copies those arguments into the properties.
 * Integer fields start at Int32.MinValue and references at null, so a value still at its start can
 * mark one never set. The list properties start null, so callers must assign a list before adding
 * to it.
 */
using System;
using System.Collections.Generic;

namespace Elledor.Common.BadgePrinting.IDDesignReader
{
  /// <summary>
  /// Groups detail lines under one build number and name; the two-argument constructor sets only
  /// those two, so DetailLines stays null until assigned.
  /// </summary>
  public class clsBuildLine
  {
    #region Declarations
    /// <summary>
    /// Int32.MinValue is the starting value; an object built with the parameterless constructor
    /// keeps it until the property is set.
    /// </summary>
    private Int32 _intBUILDNUMBER = Int32.MinValue;
    private String _Name = null;

    private List<clsBuildLineDetail> _DetailLines = null;

    #endregion
    #region Init
    public clsBuildLine() { }
    public clsBuildLine(Int32 bUILDNUMBER, String name)
    {
      this.intBUILDNUMBER = bUILDNUMBER;
      this.Name = name;
    }
    #endregion
    #region Properties

    public Int32 intBUILDNUMBER
    {
      get { return this._intBUILDNUMBER; }
      set
      { this._intBUILDNUMBER = value; }
    }

    public String Name
    {
      get { return this._Name; }
      set
      { this._Name = value; }
    }

    /// <summary>
    /// The getter returns the stored reference itself, so items added through it show up on this
    /// object; it is null until a list is assigned.
    /// </summary>
    public List<clsBuildLineDetail> DetailLines
    {
      get { return this._DetailLines; }
      set
      { this._DetailLines = value; }
    }

    #endregion
  }

  /// <summary>
  /// Holds one detail record; the eight-argument constructor copies each argument into the matching
  /// property, with no checks on ranges or nulls.
  /// </summary>
  public class clsBuildLineDetail
  {
    #region Declarations
    /// <summary>
    /// Like the other integer fields here, this starts at Int32.MinValue, and the string fields
    /// start at null.
    /// </summary>
    private Int32 _intBUILDNUMBER = Int32.MinValue;
    private String _strLineType = null;
    private String _strFIELDNAME_INDEX = null;
    private Int32 _intOFFSET = Int32.MinValue;
    private Int32 _intMAXLENGTH = Int32.MinValue;
    private Int32 _intPADTRIM = Int32.MinValue;
    private String _strDESCRIPTION = null;
    private String _strDEFAULTDATA = null;
    #endregion
    #region Init
    public clsBuildLineDetail() { }
    public clsBuildLineDetail(Int32 bUILDNUMBER, String lineType, String fIELDNAME_INDEX, Int32 oFFSET, Int32 mAXLENGTH, Int32 pADTRIM, String dESCRIPTION, String dEFAULTDATA)
    {
      this.intBUILDNUMBER = bUILDNUMBER;
      this.strLineType = lineType;
      this.strFIELDNAME_INDEX = fIELDNAME_INDEX;
      this.intOFFSET = oFFSET;
      this.intMAXLENGTH = mAXLENGTH;
      this.intPADTRIM = pADTRIM;
      this.strDESCRIPTION = dESCRIPTION;
      this.strDEFAULTDATA = dEFAULTDATA;
    }
    #endregion
    #region Properties

    public Int32 intBUILDNUMBER
    {
      get { return this._intBUILDNUMBER; }
      set
      { this._intBUILDNUMBER = value; }
    }

    public String strLineType
    {
      get { return this._strLineType; }
      set
      { this._strLineType = value; }
    }

    public String strFIELDNAME_INDEX
    {
      get { return this._strFIELDNAME_INDEX; }
      set
      { this._strFIELDNAME_INDEX = value; }
    }

    public Int32 intOFFSET
    {
      get { return this._intOFFSET; }
      set
      { this._intOFFSET = value; }
    }

    public Int32 intMAXLENGTH
    {
      get { return this._intMAXLENGTH; }
      set
      { this._intMAXLENGTH = value; }
    }

    public Int32 intPADTRIM
    {
      get { return this._intPADTRIM; }
      set
      { this._intPADTRIM = value; }
    }

    public String strDESCRIPTION
    {
      get { return this._strDESCRIPTION; }
      set
      { this._strDESCRIPTION = value; }
    }

    public String strDEFAULTDATA
    {
      get { return this._strDEFAULTDATA; }
      set
      { this._strDEFAULTDATA = value; }
    }

    #endregion
  }

  /// <summary>
  /// The constructor with arguments chains to the empty one through this(), which does nothing, so
  /// the declared starting values hold until the three assignments run.
  /// </summary>
  public class clsConstant
  {
    #region Declarations
    private Int32 _Index = Int32.MinValue;
    private String _Description = null;
    private String _Text = null;
    #endregion
    public clsConstant()
    {
    }
    #region Init
    public clsConstant(Int32 index, String description, String text) : this()
    {
      this.Index = index;
      this.Description = description;
      this.Text = text;
    }
    #endregion
    #region Properties

    public Int32 Index
    {
      get { return this._Index; }
      set
      { this._Index = value; }
    }

    public String Description
    {
      get { return this._Description; }
      set
      { this._Description = value; }
    }

    public String Text
    {
      get { return this._Text; }
      set
      { this._Text = value; }
    }

    #endregion
  }

  /// <summary>
  /// Width and height are Int32 values stored exactly as passed; the constructor sets the four
  /// scalars and leaves DesignAreaLines null.
  /// </summary>
  public class clsDesignArea
  {
    #region Declarations
    private Int32 _intDesignArea = Int32.MinValue;
    private Int32 _sngWIDTHIN = Int32.MinValue;
    private Int32 _sngHEIGHTIN = Int32.MinValue;
    private String _strDESCRIPTION = null;

    private List<clsDesignAreaLine> _DesignAreaLines = null;

    #endregion
    #region Init
    public clsDesignArea() { }
    public clsDesignArea(Int32 designArea, Int32 wIDTHIN, Int32 hEIGHTIN, String dESCRIPTION)
      : this()
    {
      this.intDesignArea = designArea;
      this.sngWIDTHIN = wIDTHIN;
      this.sngHEIGHTIN = hEIGHTIN;
      this.strDESCRIPTION = dESCRIPTION;
    }
    #endregion
    #region Properties

    public Int32 intDesignArea
    {
      get { return this._intDesignArea; }
      set
      { this._intDesignArea = value; }
    }

    public Int32 sngWIDTHIN
    {
      get { return this._sngWIDTHIN; }
      set
      { this._sngWIDTHIN = value; }
    }

    public Int32 sngHEIGHTIN
    {
      get { return this._sngHEIGHTIN; }
      set
      { this._sngHEIGHTIN = value; }
    }

    public String strDESCRIPTION
    {
      get { return this._strDESCRIPTION; }
      set
      { this._strDESCRIPTION = value; }
    }

    /// <summary>
    /// Same null start as DetailLines; assign a list before adding clsDesignAreaLine items.
    /// </summary>
    public List<clsDesignAreaLine> DesignAreaLines
    {
      get { return this._DesignAreaLines; }
      set
      { this._DesignAreaLines = value; }
    }

    #endregion
  }
}
