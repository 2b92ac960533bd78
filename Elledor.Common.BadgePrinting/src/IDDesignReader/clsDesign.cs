/*
 * Holds one design's settings: its name, file info, printer counter, badges per page, orientation
 * and page resolution, plus dictionaries of design areas, build, verify and mag lines, linked
 * badges and mag font, prefix and suffix strings. Public getters expose the scalar settings, but
 * every setter is internal, so only code in this assembly fills an instance. Several setters clamp
 * or normalise what they receive, and some also check clsCommon flags. As a result, a stored value
 * can differ from the value passed in. The collection and mag members are internal and not
 * checked, and they stay null until assigned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Elledor.Common.BadgePrinting.IDDesignReader
{
    public class clsDesign
    {
        /// <summary>
        /// Upper bound for intbadgesperpage; the setter lowers any larger value to this.
        /// </summary>
        public const int MaxRecords = 99;

        private clsFileInfo _FileInfo = null;
        private string _Name = null;
        private string _strDATABASEFILE = null;
        /// <summary>
        /// int.MinValue marks "not set"; the parameterless constructor leaves these three scalars
        /// at it because their setters never run.
        /// </summary>
        private int _lngDATECREATED = int.MinValue;
        private int _lngPRINTERCOUNTER = int.MinValue;
        private int _intbadgesperpage = int.MinValue;
        private string _strOrientation = null;
        private bool _bolUseDetailedPagePrint = false;
        private bool _bolSkipDetailRendering = false;
        /// <summary>
        /// Default kept whenever the intPagePixelsPerIN setter receives a value outside its
        /// accepted range.
        /// </summary>
        private int _intPagePixelsPerIN = 300;
        private Dictionary<int, clsDesignArea> _DetailDesignAreas = null;
        private Dictionary<int, clsDesignArea> _BadgeDesignAreas = null;
        private Dictionary<int, clsDesignArea> _PageOverlayDesignAreas = null;
        private Dictionary<int, clsDesignArea> _PageDesignAreas = null;
        private List<clsLinkedBadge> _LinkedBadges = null;
        private Dictionary<int, clsBuildLine> _BuildLines = null;
        /// <summary>
        /// Each int key maps to a list of verify entries rather than a single one, unlike
        /// BuildLines and MagLines.
        /// </summary>
        private Dictionary<int, List<clsVerify>> _VerifyLines = null;
        private Dictionary<int, clsBuildLine> _MagLines = null;
        private string _MagSetting = null;
        private string _MagFont = null;
        private float _MagFontSize = 9;
        private string _MagFontAttributes = null;
        private string _Mag1Prefix = null;
        private string _Mag1Suffix = null;
        private string _Mag2Prefix = null;
        private string _Mag2Suffix = null;
        private string _Mag3Prefix = null;
        private string _Mag3Suffix = null;


        public clsDesign() { }
        /// <summary>
        /// Each argument goes through its internal setter rather than the field, so clamping
        /// applies here too; for example, badgesperpage 0 is stored as 1 and orientation "X" as
        /// null.
        /// </summary>
        public clsDesign(string name, int dATECREATED, int pRINTERCOUNTER, string dATABASEFILE, int badgesperpage, 
            bool useDetailedPagePrint, bool skipDetailRendering, string orientation, int pagePixelsPerIN)
            : this()
        {
            Name = name; lngDATECREATED = dATECREATED; lngPRINTERCOUNTER = pRINTERCOUNTER; strDATABASEFILE = dATABASEFILE;
            intbadgesperpage = badgesperpage; bolUseDetailedPagePrint = useDetailedPagePrint; 
            bolSkipDetailRendering = skipDetailRendering; strOrientation = orientation; intPagePixelsPerIN = pagePixelsPerIN;
        }

        public clsFileInfo FileInfo { get { return _FileInfo; } internal set { _FileInfo = value; } }
        public string Name { get { return _Name; } internal set { _Name = value; } }
        public string strDATABASEFILE { get { return _strDATABASEFILE; } internal set { _strDATABASEFILE = value; } }
        public int lngDATECREATED { get { return _lngDATECREATED; } internal set { _lngDATECREATED = value; } }
        /// <summary>
        /// Stores 0 in place of any negative value (for example, -5 becomes 0), and stores 0 for
        /// every value while clsCommon.bolAlwaysUseDefaultPrinter is true.
        /// </summary>
        public int lngPRINTERCOUNTER { get { return _lngPRINTERCOUNTER; } internal set { if (!clsCommon.bolAlwaysUseDefaultPrinter) { if (!(value < 0)) _lngPRINTERCOUNTER = value; else _lngPRINTERCOUNTER = 0; } else _lngPRINTERCOUNTER = 0; } }
        /// <summary>
        /// Clamps to 1..MaxRecords, so every int lands in range: 0 or -3 become 1, 150 becomes 99,
        /// and 12 stays 12.
        /// </summary>
        public int intbadgesperpage { get { return _intbadgesperpage; } internal set { if (value >= 1 && value <= MaxRecords) _intbadgesperpage = value; else if (value < 1) _intbadgesperpage = 1; else if (value > MaxRecords) _intbadgesperpage = MaxRecords; } }
        /// <summary>
        /// Keeps only the exact, case-sensitive strings "L" or "P"; "l", "Landscape", empty and
        /// null are all stored as null.
        /// </summary>
        public string strOrientation { get { return _strOrientation; } internal set { if (!string.IsNullOrEmpty(value)) { if (value.Equals("L")) _strOrientation = value; else if (value.Equals("P")) _strOrientation = value; else _strOrientation = null; } else _strOrientation = null; } }
        /// <summary>
        /// The requested value is kept only while clsCommon.UseFullDesignTransparency is true;
        /// otherwise false is stored.
        /// </summary>
        public bool bolUseDetailedPagePrint { get { return _bolUseDetailedPagePrint; } internal set { if (clsCommon.UseFullDesignTransparency) _bolUseDetailedPagePrint = value; else _bolUseDetailedPagePrint = false; } }
        /// <summary>
        /// Same rule as bolUseDetailedPagePrint: stored as false unless
        /// clsCommon.UseFullDesignTransparency is true.
        /// </summary>
        public bool bolSkipDetailRendering { get { return _bolSkipDetailRendering; } internal set { if (clsCommon.UseFullDesignTransparency) _bolSkipDetailRendering = value; else _bolSkipDetailRendering = false; } }
        /// <summary>
        /// Accepts 1..7199 only; anything else is ignored and the previous value stays, so 0 or
        /// 7200 leave the default 300 in place.
        /// </summary>
        public int intPagePixelsPerIN { get { return _intPagePixelsPerIN; } internal set { if (value > 0 && value < 7200) _intPagePixelsPerIN = value; } }

        /// <summary>
        /// These setters do not check their values and may store null; callers reading the
        /// collections must allow for null until they are assigned.
        /// </summary>
        internal Dictionary<int, clsDesignArea> DetailDesignAreas { get { return _DetailDesignAreas; } set { _DetailDesignAreas = value; } }
        internal Dictionary<int, clsDesignArea> BadgeDesignAreas { get { return _BadgeDesignAreas; } set { _BadgeDesignAreas = value; } }
        internal Dictionary<int, clsDesignArea> PageOverlayDesignAreas { get { return _PageOverlayDesignAreas; } set { _PageOverlayDesignAreas = value; } }
        internal Dictionary<int, clsDesignArea> PageDesignAreas { get { return _PageDesignAreas; } set { _PageDesignAreas = value; } }
        internal List<clsLinkedBadge> LinkedBadges { get { return _LinkedBadges; } set { _LinkedBadges = value; } }
        internal Dictionary<int, clsBuildLine> BuildLines { get { return _BuildLines; } set { _BuildLines = value; } }
        internal Dictionary<int, List<clsVerify>> VerifyLines { get { return _VerifyLines; } set { _VerifyLines = value; } }
        internal Dictionary<int, clsBuildLine> MagLines { get { return _MagLines; } set { _MagLines = value; } }
        internal string MagSetting { get { return _MagSetting; } set { _MagSetting = value; } }
        internal string MagFont { get { return _MagFont; } set { _MagFont = value; } }
        internal float MagFontSize { get { return _MagFontSize; } set { _MagFontSize = value; } }
        internal string MagFontAttributes { get { return _MagFontAttributes; } set { _MagFontAttributes = value; } }
        internal string Mag1Prefix { get { return _Mag1Prefix; } set { _Mag1Prefix = value; } }
        internal string Mag1Suffix { get { return _Mag1Suffix; } set { _Mag1Suffix = value; } }
        internal string Mag2Prefix { get { return _Mag2Prefix; } set { _Mag2Prefix = value; } }
        internal string Mag2Suffix { get { return _Mag2Suffix; } set { _Mag2Suffix = value; } }
        internal string Mag3Prefix { get { return _Mag3Prefix; } set { _Mag3Prefix = value; } }
        internal string Mag3Suffix { get { return _Mag3Suffix; } set { _Mag3Suffix = value; } }
    }
}
