/*
 * Turns ID design print-file data into object graphs and reports which project fields a design
 * uses. ExtractFields splits a byte record at zero bytes into string fields, and
 * ExtractclsSpecialChar uses it to read special-character records. The Init overloads take records
 * already split into lists and dispatch on each record's first field to build a clsGlobals,
 * clsProject, clsDesign or clsFileInfo. The H record's version decides which field layout the area
 * and line helpers read, so it must come before those records. DesignFields walks a project's
 * designs, following links when the shared IncludeLinkedDesigns switch is on.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Elledor.Common.BadgePrinting.IDDesignReader
{
    /// <summary>
    /// Holds only constants, static switches and static helpers and has no instance state, so the
    /// one settable switch, IncludeLinkedDesigns, is shared by every caller in the process.
    /// </summary>
    static class clsCommon
    {
        //TestProgram - set to false for production - does not show SP dialog and uses a fixed number for each field.
        public const bool TestProgram = false;

        //bolUseSystemFields - tells a clsprintjob if the design uses SYSTEM_FIELD0 or 203
        public const bool UseSystemFields = true;

        // for security cards (large format) only want to set the orientation and not use the entire
        // structure (set_printer_attributes_2)
        public const bool bolSetPrinterOrientationOnly = false;

        //The bolUsePageOverlayDesignAreas determines if we reference PAGE OVERLAYS in a design when performing PageSetup.
        public const bool UsePageOverlayDesignAreas = true;

        //bolUseVignettes - tells a clsprintjob if the design uses designarealine_vignette
        public const bool UseVignettes = true;

        //bolAlwaysUseDefaultPrinter - tells a clsprintjob if we should ignore the printer fields and PrintHeader info
        private static bool _bolAlwaysUseDefaultPrinter = false;
        /// <summary>
        /// Read-only: the backing field starts false and nothing in this class writes it, so every
        /// reader here sees false.
        /// </summary>
        public static bool bolAlwaysUseDefaultPrinter { get { return _bolAlwaysUseDefaultPrinter; } }

        private static bool _UseFullDesignTransparency = true;
		/// <summary>
		/// Read-only view of a backing field that starts true; no member shown here changes it.
		/// </summary>
		public static bool UseFullDesignTransparency { get { return _UseFullDesignTransparency; } }

        //IncludeLinkedDesigns - determines if Linked Designs are referenced when loading design collections
        private static bool _IncludeLinkedDesigns = true;
        /// <summary>
        /// Unlike the other switches this one has a setter, and because it is static, a change
        /// affects every later ValidatedProjectDesigns and DesignFields call in the process, not
        /// just those made by the caller that set it.
        /// </summary>
        public static bool IncludeLinkedDesigns { get { return _IncludeLinkedDesigns; } set { _IncludeLinkedDesigns = value; } }


        #region clsSpecialChar

        //
        // ID Designer supports 51 special characters (not unicode)
        //
        internal static clsSpecialChar ExtractclsSpecialChar(byte[] buffer, int offset, int recordLength)
        {
            // The object is returned even when the record fails validation, so callers get a
            // clsSpecialChar holding only what its parameterless constructor sets, never null, and
            // a non-null result does not prove the record parsed.
            clsSpecialChar val = new clsSpecialChar();

            //read the entry as strings - read all of the data
            //String Version will remove last '00' so we use the Byte[] version
            int finalRecordContentOffset = 0;
            // Asks for exactly four fields: starter, index, description and byte count.
            // ExtractFields stops at the fourth zero byte, so finalRecordContentOffset lands on
            // the first data byte. Example: bytes C,0,'7',0,'a','b',0,'3',0 followed by three data
            // bytes give fields C, 7, ab and 3 and an offset of 9, and the three bytes are copied
            // from offset + 9.
            List<string> specialchar = ExtractFields(buffer, offset, Convert.ToInt32(recordLength), 4, out finalRecordContentOffset);
            
            // The guard below needs exactly four fields, a non-empty integer index in field 1 and
            // a non-empty integer byte count from 0 to 50 in field 3; the description may be null.
            // A count of 0 gives an empty Data array.
            int index = 0;
            int cSize = 0;

            //Specification : C:{index:int},{description:string},{length:int};{(data:byte,length)++}
            if (specialchar != null && specialchar.Count == 4 && !string.IsNullOrEmpty(specialchar[1]) && !string.IsNullOrEmpty(specialchar[3]) && int.TryParse(specialchar[1], out index) && int.TryParse(specialchar[3], out cSize) && cSize >= 0 && cSize <= 50)
            {
                //publish key - 51 special characters max
                val.Index = index;

                //publish description
                val.Description = specialchar[2];

                //publish data
                val.Data = new byte[cSize];
                
                //copy the bytes that follow the last field
                Array.Copy(buffer, offset + finalRecordContentOffset, val.Data, 0, cSize);
            }

            // Index, Description and Data are only set together, inside the guard, so a failed
            // parse leaves all three as the constructor left them.
            return val;
        }

        #endregion

        //ExtractFields
        #region ExtractFields

        //very important - locates all rules within a buffer
        internal static List<string> ExtractFields(byte[] buffer, int offset, int recordLength, int fieldCount)
        {
            // Discards the offset past the last separator; callers that need the bytes after the
            // last field, as ExtractclsSpecialChar does, use the overload with the out parameter.
            int finalRecordContentOffset = 0;
            return ExtractFields(buffer, offset, recordLength, fieldCount, out finalRecordContentOffset);           
        }

        /// <summary>
        /// extracts fields from buffer
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="recordLength"></param>
        /// <param name="fieldCount"></param>
        /// <returns></returns>
        internal static List<string> ExtractFields(byte[] buffer, int offset, int recordLength, int fieldCount, out int finalRecordContentOffset)
        {
            //prime optional params
            finalRecordContentOffset = 0;

            // Ret receives one entry per separator found, so it holds at most fieldCount entries;
            // bytes after the last separator found are never returned as a field.
            List<string> Ret = new List<string>();
            // Separator positions here are relative to offset, not absolute indexes into buffer,
            // and every slice below adds offset back.
            List<int> results = new List<int>();

            // Shared by the scan and the copy loop; after the copy loop it holds the position of
            // the last separator, while the value reported to the caller is
            // finalRecordContentOffset, one past it.
            int i = 0;

            //put all the indexes of the null separators back to back in Record
            for (i = 0; i < recordLength; i++)
            {
                // if its a null separator then keep it
                if (buffer[offset + i] == 0) 
                    results.Add(i);

                // we should break once we have gathered x # of entries
                if(!(results.Count < fieldCount))
                {
                    // Stopping at the fieldCount-th separator keeps later zero bytes, such as
                    // binary data after the header fields, from being split. If recordLength bytes
                    // run out first, fewer fields come back, which is why callers check Count.
                    break;
                }
            }

            //put all the fields into the List<string>
            foreach (int index in results)
            {
                // Example: for bytes A,0,0,B,0 the separators sit at positions 1, 2 and 4, giving
                // A, then null for the empty field between the adjacent zeros, then B. Empty
                // fields therefore come back as null, never as an empty string, and a zero in the
                // first byte yields a null first field.
                i = index;

                //covers the case where we bunched two or more fields together
                if (finalRecordContentOffset == i)
                    Ret.Add(null);
                else
                    //everything between the previous separator and this one
                    Ret.Add(Encoding.UTF8.GetString(buffer, offset + finalRecordContentOffset, i - finalRecordContentOffset));

                // record the index of the last char read
                finalRecordContentOffset = i + 1;
            }

            // Each field is decoded as UTF-8 without its terminating zero byte, and
            // finalRecordContentOffset is left one past the last separator used.
            return Ret;
        }
        #endregion

        //IsTrue
        #region IsTrue
        private static bool IsTrue(string value)
        {
            // Matches t, true, y and yes in any letter case. Every other value, including null,
            // empty, 1 or text with surrounding spaces, gives false.
            bool ret = false;

            if (!string.IsNullOrEmpty(value))
            {
                if (value.ToLower().Equals("t"))
                    ret = true;
                else if (value.ToLower().Equals("true"))
                    ret = true;
                else if (value.ToLower().Equals("y"))
                    ret = true;
                else if (value.ToLower().Equals("yes"))
                    ret = true;
            }

            return ret;
        }
        #endregion

        //
        // ---------------DESIGN transport for dynamic variables------------
        //
        #region DESIGN transport for dynamic variables


        /// <summary>
        /// Transport design into pristine structure 
        /// </summary>
        /// <param name="Data"></param>
        /// <param name="name"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        internal static bool Init(List<List<string>> Data, string name, out clsDesign output)
        {
            // Returns true only when a valid H record and an N record were both seen; otherwise
            // output stays null even if other records parsed.
            bool bRet = false;
            output = null;

            // Kept in a local and passed to each area and line helper as records arrive, so only
            // records after the H record are read with its version's layout; it is attached to the
            // design only after the loop.
            clsFileInfo outputclsFileInfo = null;
            // The J, B, M and V records check this for null and are dropped when no N record has
            // come before them. A later valid N record replaces this reference, so objects
            // attached to an earlier design are not part of the result.
            clsDesign newDesign = null;

            if (Data != null)
            {
                // Scratch values for the TryParse calls; their meaning depends on the record type
                // being handled.
                int iCheck = 0;
                int iCheck2 = 0;
                int iCheck3 = 0;
                int iCheck4 = 0;
                int iCheck5 = 0;
                int iCheck6 = 0;
                float fCheck = 0;

                // Records are handled strictly in list order, so parents must precede children:
                // the N record before its objects, an area record before its line records, and a
                // build-line header before its detail lines.
                foreach (List<string> recordParserContainer in Data)
                {

                    // Null records, empty records and records with no starter are skipped without
                    // touching any state.
                    if (recordParserContainer != null && recordParserContainer.Count > 0 && !string.IsNullOrEmpty(recordParserContainer[0]))
                    {
                        // Cleared for each record so no value parsed for an earlier record is
                        // visible while this one is handled.
                        iCheck = iCheck2 = iCheck3 = iCheck4 = iCheck5 = iCheck6 = 0;

                        //inspect the first char in the list
                        switch (recordParserContainer[0])
                        {
                            //
                            // File Information
                            //
                            case "H":
                                // The bool result is ignored; outputclsFileInfo is set or cleared
                                // through the out parameter alone, so a malformed H record that
                                // comes after a valid one resets it to null.
                                Init(recordParserContainer, out  outputclsFileInfo);
                                break;

                            //
                            // Design
                            //
                            case "N":
                                // An N record needs at least nine fields, non-empty fields 1 to 6
                                // and integers in fields 1, 2 and 4. Fields 5 and 6 go through
                                // IsTrue, so any text other than the accepted yes forms means
                                // false.
                                if (
                                    recordParserContainer.Count > 8 &&

                                    !string.IsNullOrEmpty(recordParserContainer[1]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[2]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[3]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[4]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[5]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[6]) &&

                                    int.TryParse(recordParserContainer[1], out iCheck) &&
                                    int.TryParse(recordParserContainer[2], out iCheck2) &&

                                    int.TryParse(recordParserContainer[4], out iCheck3)
                                   )
                                {
                                    // Field 8 never rejects the design: any value that does not
                                    // parse, including null for an empty field, becomes 0.
                                    int outputiDefault_Badge_Type = 0;

                                    //fix, borked data
                                    if (!int.TryParse(recordParserContainer[8], out outputiDefault_Badge_Type))
                                        outputiDefault_Badge_Type = 0;

                                    // The design name comes from the caller, not the record; field
                                    // 7 is passed on as text without checks and may be null.
                                    newDesign = new clsDesign(
                                        name,
                                        iCheck, //intDesignHeight,
                                        iCheck2,//intDesignWidth,
                                        recordParserContainer[3],//strPersonalizationType,
                                        iCheck3, //intComponentType,
                                        IsTrue(recordParserContainer[5]), //bolSmartCard,
                                        IsTrue(recordParserContainer[6]), //bolLargeFormat,
                                        recordParserContainer[7], //strUseOverlay,
                                        outputiDefault_Badge_Type); //iDefault_Badge_Type);
                                }
                                break;

                            //
                            // DESIGN OBJECT - LINKED BADGE 
                            //
                            case "J":
                                // A J record needs at least three fields, a non-empty name in
                                // field 1, an integer in field 2 and an existing design.
                                // Duplicates are not filtered, so a repeated link is stored twice;
                                // LinkedDesigns copes because it skips names it has already
                                // visited.
                                if (
                                        recordParserContainer.Count > 2 &&
                                        !string.IsNullOrEmpty(recordParserContainer[1]) &&
                                        !string.IsNullOrEmpty(recordParserContainer[2]) &&

                                        int.TryParse(recordParserContainer[2], out iCheck) &&

                                        newDesign != null
                                   )
                                {
                                    // The list is created on first use, so a design without J
                                    // records keeps LinkedBadges null; the same lazy creation
                                    // applies to BuildLines, MagLines, VerifyLines, the area
                                    // dictionaries and their line lists.
                                    if (newDesign.LinkedBadges == null)
                                        newDesign.LinkedBadges = new List<clsLinkedBadge>();

                                    newDesign.LinkedBadges.Add(new clsLinkedBadge(recordParserContainer[1], iCheck));
                                }

                                break;

                            //
                            // DESIGN OBJECT - no BUILD LINE - DEFAULT
                            //
                            case "t":
                                // These record types, like s below, are recognised but carry
                                // nothing this reader keeps; unknown types end the same way
                                // through the default branch.
                                break;

                            //
                            // DESIGN OBJECT - no VERIFY LINE - DEFAULT
                            //
                            case "c":
                                break;

                            //
                            // DESIGN OBJECT - no INI ITEM - DEFAULT
                            //
                            case "i":
                                break;

                            //
                            // DESIGN OBJECT - no design property
                            //
                            case "s":
                                break;

                            //
                            // DESIGN OBJECT - BUILD LINE
                            //
                            case "B":
                                // A B record needs at least nine fields, integers in fields 1, 4,
                                // 5 and 6, and an existing design. Field 1 is the build-line key;
                                // an empty field 2 marks the header record, and a non-empty field
                                // 2 is a detail line's type.
                                if (
                                    recordParserContainer.Count > 8 &&

                                    !string.IsNullOrEmpty(recordParserContainer[1]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[4]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[5]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[6]) &&

                                    int.TryParse(recordParserContainer[1], out iCheck) &&
                                    int.TryParse(recordParserContainer[4], out iCheck2) &&
                                    int.TryParse(recordParserContainer[5], out iCheck3) &&
                                    int.TryParse(recordParserContainer[6], out iCheck4) &&

                                    newDesign != null
                                   )
                                {
                                    if (newDesign.BuildLines == null)
                                        newDesign.BuildLines = new Dictionary<int, clsBuildLine>();

                                    // Case by case: with the key absent and field 2 empty, the
                                    // build line is created from field 7; with the key present, a
                                    // detail line is added whatever field 2 holds, so a repeated
                                    // header becomes a detail line with an empty type; with the
                                    // key absent and field 2 non-empty, the detail is dropped
                                    // because its header has not been seen.
                                    if (!newDesign.BuildLines.ContainsKey(iCheck) && string.IsNullOrEmpty(recordParserContainer[2]))
                                        //add first
                                        newDesign.BuildLines.Add(iCheck, new clsBuildLine(
                                            iCheck,
                                            recordParserContainer[7]));//Extra Data1
                                    else
                                        if (newDesign.BuildLines.ContainsKey(iCheck))
                                        {
                                            if (newDesign.BuildLines[iCheck].DetailLines == null)
                                                newDesign.BuildLines[iCheck].DetailLines = new List<clsBuildLineDetail>();

                                            // Detail lines are appended in file order; fields 2,
                                            // 3, 7 and 8 are passed as text and may be null.
                                            newDesign.BuildLines[iCheck].DetailLines.Add(new clsBuildLineDetail(
                                                iCheck,
                                                recordParserContainer[2],//strLineType
                                                recordParserContainer[3], //strFIELDNAME_INDEX
                                                iCheck2, //iTableIndex
                                                iCheck3, //iFieldIndex
                                                iCheck4, //iMemIndex
                                                recordParserContainer[7], //strExtraData1
                                                recordParserContainer[8])); //strExtraData2
                                        }
                                }
                                break;

                            //
                            // DESIGN OBJECT - MAG LINE
                            //
                            case "M":
                                // An M record has the same field checks as a B record. The keys
                                // matched by the clsMagLine record constants are written straight
                                // onto the design instead of into MagLines.
                                if (
                                    recordParserContainer.Count > 8 &&

                                    !string.IsNullOrEmpty(recordParserContainer[1]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[4]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[5]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[6]) &&

                                    int.TryParse(recordParserContainer[1], out iCheck) &&
                                    int.TryParse(recordParserContainer[4], out iCheck2) &&
                                    int.TryParse(recordParserContainer[5], out iCheck3) &&
                                    int.TryParse(recordParserContainer[6], out iCheck4) &&

                                    newDesign != null
                                   )
                                {
                                    if (newDesign.MagLines == null)
                                        newDesign.MagLines = new Dictionary<int, clsBuildLine>();

                                    //MAG Overlay is Design Object 100
                                    if (iCheck == clsMagLine.SettingNameRecord)
                                    {
                                        // string - aztec overlay name
                                        if (string.IsNullOrEmpty(recordParserContainer[2]))
                                            newDesign.MagSetting = recordParserContainer[7];
                                        else
                                        {
                                            // string - Aztec Font Name = Font File -- Fontname = ''
                                            newDesign.MagFont = recordParserContainer[8];
                                            // string - Aztec Font Attribute
                                            newDesign.MagFontAttributes = recordParserContainer[3];
                                            // string(cast to float) - Aztec Font Size
                                            float outputfloat;
                                            // A size that does not parse leaves MagFontSize as it
                                            // was rather than setting it to 0.
                                            if (float.TryParse(recordParserContainer[7], out outputfloat))
                                                newDesign.MagFontSize = outputfloat;
                                        }
                                    }
                                    else if (iCheck == clsMagLine.Track1PrefixSuffixRecord)
                                    {
                                        //string - prefix
                                        newDesign.Mag1Prefix = recordParserContainer[8];
                                        //string - suffix
                                        newDesign.Mag1Suffix = recordParserContainer[7];
                                    }
                                    else if (iCheck == clsMagLine.Track2PrefixSuffixRecord)
                                    {
                                        // As for track 1, the prefix comes from field 8 and the
                                        // suffix from field 7, and a repeated record for the same
                                        // track overwrites both.
                                        newDesign.Mag2Prefix = recordParserContainer[8];
                                        newDesign.Mag2Suffix = recordParserContainer[7];
                                    }
                                    else if (iCheck == clsMagLine.Track3PrefixSuffixRecord)
                                    {
                                        newDesign.Mag3Prefix = recordParserContainer[8];
                                        newDesign.Mag3Suffix = recordParserContainer[7];
                                    }
                                    else
                                    {
                                        // Any other key follows the build-line header and detail
                                        // rules exactly, storing into MagLines instead of
                                        // BuildLines.
                                        if (!newDesign.MagLines.ContainsKey(iCheck) && string.IsNullOrEmpty(recordParserContainer[2]))
                                            //add first
                                            newDesign.MagLines.Add(iCheck, new clsBuildLine(
                                                iCheck,
                                                recordParserContainer[7]));//Extra Data1
                                        else
                                            if (newDesign.MagLines.ContainsKey(iCheck))
                                            {
                                                if (newDesign.MagLines[iCheck].DetailLines == null)
                                                    newDesign.MagLines[iCheck].DetailLines = new List<clsBuildLineDetail>();

                                                newDesign.MagLines[iCheck].DetailLines.Add(new clsBuildLineDetail(
                                                    iCheck,
                                                    recordParserContainer[2],//strLineType
                                                    recordParserContainer[3], //strFIELDNAME_INDEX
                                                    iCheck2, //iTableIndex
                                                    iCheck3, //iFieldIndex
                                                    iCheck4, //iMemIndex
                                                    recordParserContainer[7], //strExtraData1
                                                    recordParserContainer[8])); //strExtraData2
                                            }
                                    }
                                }
                                break;

                            //
                            // DESIGN OBJECT - DETAIL DESIGN AREA
                            //
                            case "S":
                                // Parsed by InitDesignArea with the current file info, so the
                                // measurement layout depends on an H record that came earlier in
                                // the list.
                                clsDesignArea newDesignArea = InitDesignArea(recordParserContainer, outputclsFileInfo);

                                if (newDesignArea != null)
                                {
                                    if (newDesign.DetailDesignAreas == null)
                                        newDesign.DetailDesignAreas = new Dictionary<int, clsDesignArea>();

                                    // The first area with a given number wins; later duplicates
                                    // are discarded without error.
                                    if (!newDesign.DetailDesignAreas.ContainsKey(newDesignArea.intDesignArea))
                                        newDesign.DetailDesignAreas.Add(newDesignArea.intDesignArea, newDesignArea);
                                }
                                break;

                            //
                            // DESIGN OBJECT - DETAIL DESIGN AREA LINE
                            //
                            case "L":
                                // A line is attached through its intDesignArea to an area already
                                // stored; a line whose area is absent, or arrives before it, is
                                // dropped.
                                clsDesignAreaLine newDesignAreaLine = InitDesignAreaLine(recordParserContainer, outputclsFileInfo);

                                if (newDesignAreaLine != null)
                                {
                                    if (newDesign.DetailDesignAreas != null)
                                    {
                                        if (newDesign.DetailDesignAreas.ContainsKey(newDesignAreaLine.intDesignArea))
                                        {
                                            if (newDesign.DetailDesignAreas[newDesignAreaLine.intDesignArea].DesignAreaLines == null)
                                                newDesign.DetailDesignAreas[newDesignAreaLine.intDesignArea].DesignAreaLines = new List<clsDesignAreaLine>();

                                            newDesign.DetailDesignAreas[newDesignAreaLine.intDesignArea].DesignAreaLines.Add(newDesignAreaLine);
                                        }
                                    }
                                }
                                break;

                            //
                            // DESIGN OBJECT - BADGE DESIGN AREA
                            //
                            case "G":
                                // Same handling as detail areas, but stored in BadgeDesignAreas, a
                                // separate numbering space, so a badge area and a detail area may
                                // share a number.
                                clsDesignArea newBadgeDesignArea = InitDesignArea(recordParserContainer, outputclsFileInfo);

                                if (newBadgeDesignArea != null)
                                {
                                    if (newDesign.BadgeDesignAreas == null)
                                        newDesign.BadgeDesignAreas = new Dictionary<int, clsDesignArea>();

                                    if (!newDesign.BadgeDesignAreas.ContainsKey(newBadgeDesignArea.intDesignArea))
                                        newDesign.BadgeDesignAreas.Add(newBadgeDesignArea.intDesignArea, newBadgeDesignArea);
                                }
                                break;

                            //
                            // DESIGN OBJECT - BADGE DESIGN AREA LINE
                            //
                            case "g":
                                // Badge area lines look up their area only in BadgeDesignAreas,
                                // never in the detail areas.
                                clsDesignAreaLine newBadgeDesignAreaLine = InitDesignAreaLine(recordParserContainer, outputclsFileInfo);

                                if (newBadgeDesignAreaLine != null)
                                {
                                    if (newDesign.BadgeDesignAreas != null)
                                    {
                                        if (newDesign.BadgeDesignAreas.ContainsKey(newBadgeDesignAreaLine.intDesignArea))
                                        {
                                            if (newDesign.BadgeDesignAreas[newBadgeDesignAreaLine.intDesignArea].DesignAreaLines == null)
                                                newDesign.BadgeDesignAreas[newBadgeDesignAreaLine.intDesignArea].DesignAreaLines = new List<clsDesignAreaLine>();

                                            newDesign.BadgeDesignAreas[newBadgeDesignAreaLine.intDesignArea].DesignAreaLines.Add(newBadgeDesignAreaLine);
                                        }
                                    }
                                }                            
                                break;

                            //
                            // DESIGN OBJECT - PAGE OVERLAY DESIGN AREA
                            //
                            case "O":
                                // Page overlay areas follow the same first-wins rule and keep
                                // their own numbering in PageOverlayDesignAreas.
                                clsDesignArea newPageOverlayDesignArea = InitDesignArea(recordParserContainer, outputclsFileInfo);

                                if (newPageOverlayDesignArea != null)
                                {
                                    if (newDesign.PageOverlayDesignAreas == null)
                                        newDesign.PageOverlayDesignAreas = new Dictionary<int, clsDesignArea>();

                                    if (!newDesign.PageOverlayDesignAreas.ContainsKey(newPageOverlayDesignArea.intDesignArea))
                                        newDesign.PageOverlayDesignAreas.Add(newPageOverlayDesignArea.intDesignArea, newPageOverlayDesignArea);
                                }                               
                                break;

                            //
                            // DESIGN OBJECT - PAGE OVERLAY DESIGN AREA LINE
                            //
                            case "o":
                              // Overlay lines attach only to an overlay area already stored under
                              // their intDesignArea.
                              clsDesignAreaLine newPageOverlayDesignAreaLine = InitDesignAreaLine(recordParserContainer, outputclsFileInfo);

                               if (newPageOverlayDesignAreaLine != null)
                                {
                                    if (newDesign.PageOverlayDesignAreas != null)
                                    {
                                        if (newDesign.PageOverlayDesignAreas.ContainsKey(newPageOverlayDesignAreaLine.intDesignArea))
                                        {
                                            if (newDesign.PageOverlayDesignAreas[newPageOverlayDesignAreaLine.intDesignArea].DesignAreaLines == null)
                                                newDesign.PageOverlayDesignAreas[newPageOverlayDesignAreaLine.intDesignArea].DesignAreaLines = new List<clsDesignAreaLine>();

                                            newDesign.PageOverlayDesignAreas[newPageOverlayDesignAreaLine.intDesignArea].DesignAreaLines.Add(newPageOverlayDesignAreaLine);
                                        }
                                    }
                                }
                                break;

                            //
                            // DESIGN OBJECT - PAGE DESIGN AREA
                            //
                            case "P":
                                // Page areas use InitPageArea, whose field layout differs from the
                                // other areas: the text value comes from field 2, and in older
                                // files the coordinates come from fields 3 and 4.
                                clsDesignArea newPageDesignArea = InitPageArea(recordParserContainer, outputclsFileInfo);

                                if (newPageDesignArea != null)
                                {
                                    if (newDesign.PageDesignAreas == null)
                                        newDesign.PageDesignAreas = new Dictionary<int, clsDesignArea>();

                                    if (!newDesign.PageDesignAreas.ContainsKey(newPageDesignArea.intDesignArea))
                                        newDesign.PageDesignAreas.Add(newPageDesignArea.intDesignArea, newPageDesignArea);
                                }
                                break;

                            //
                            // DESIGN OBJECT - PAGE AREA LINE
                            //
                            case "p":
                                // Page lines are parsed like all other area lines, including the
                                // minimum of 38 fields.
                                clsDesignAreaLine newPageDesignAreaLine = InitDesignAreaLine(recordParserContainer, outputclsFileInfo);

                                if (newPageDesignAreaLine != null)
                                {
                                    if (newDesign.PageDesignAreas != null)
                                    {
                                        // page lines are matched to their page design area by page number
                                        if (newDesign.PageDesignAreas.ContainsKey(newPageDesignAreaLine.intPAGENUMBER))
                                        {
                                            if (newDesign.PageDesignAreas[newPageDesignAreaLine.intPAGENUMBER].DesignAreaLines == null)
                                                newDesign.PageDesignAreas[newPageDesignAreaLine.intPAGENUMBER].DesignAreaLines = new List<clsDesignAreaLine>();

                                            // Because InitPageArea keys each page area by its
                                            // field 1, a page line attaches only when its page
                                            // number equals that value.
                                            newDesign.PageDesignAreas[newPageDesignAreaLine.intPAGENUMBER].DesignAreaLines.Add(newPageDesignAreaLine);
                                        }
                                    }
                                }                                
                                break;

                            //
                            // DESIGN OBJECT - VERIFY LINE
                            //
                            case "V":
                                // A V record needs at least nine fields, non-empty fields 1 to 6,
                                // integers in fields 1 and 2, and an existing design.
                                if (
                                    recordParserContainer.Count > 8 &&

                                    !string.IsNullOrEmpty(recordParserContainer[1]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[2]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[3]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[4]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[5]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[6]) &&

                                    int.TryParse(recordParserContainer[1], out iCheck) &&
                                    int.TryParse(recordParserContainer[2], out iCheck2) &&

                                    newDesign != null
                                   )
                                {
                                    // Verify entries are grouped by field 1, and every record for
                                    // a group is kept, in file order.
                                    if (newDesign.VerifyLines == null)
                                        newDesign.VerifyLines = new Dictionary<int, List<clsVerify>>();

                                    if (!newDesign.VerifyLines.ContainsKey(iCheck))
                                        newDesign.VerifyLines.Add(iCheck, new List<clsVerify>());

                                    // Fields 3 to 6 are parsed leniently: TryParse stores 0 when
                                    // the text does not parse, so a non-numeric value becomes 0
                                    // rather than rejecting the record.
                                    int.TryParse(recordParserContainer[3], out iCheck3);
                                    int.TryParse(recordParserContainer[4], out iCheck4);
                                    int.TryParse(recordParserContainer[5], out iCheck5);
                                    int.TryParse(recordParserContainer[6], out iCheck6);

                                    newDesign.VerifyLines[iCheck].Add(new clsVerify(
                                        iCheck,
                                        iCheck2,
                                        iCheck3,
                                        iCheck4,
                                        iCheck5,
                                        iCheck6,
                                        recordParserContainer[7],//strExtraData
                                        recordParserContainer[8]));//strExtraData2
                                }
                                break;

                            //
                            // DESIGN OBJECT - Header Line
                            //
                            case "h":
                                break;

                            // Unknown record types move on to the next record; because the switch
                            // is the last statement in the loop body, this behaves like break.
                            default:
                                //ignore - possibly unimplemented data
                                continue;
                        }
                    }
                }
            }

            // FileInfo is attached only here, after the loop, which is why the helpers above
            // receive it as a parameter.
            if (outputclsFileInfo != null && newDesign != null)
            {
                newDesign.FileInfo = outputclsFileInfo;
                output = newDesign;
                bRet = true;
            }

            return bRet;
        }
        #endregion

        //
        //DESIGN rebuilding (old fields work in here)
        #region DESIGN rebuilding (old fields work in here)

        private static clsDesignAreaLine InitDesignAreaLine(List<string> record, clsFileInfo outputclsFileInfo)
        {
            // Returns null when the record fails validation, and every caller then drops the line.
            clsDesignAreaLine ret = null;

            // Variable suffixes do not follow field order; the guard below maps each one to its
            // field, for example iCheck5 to field 7 and iCheck9 to field 27.
            int iCheck = 0;
            int iCheck2 = 0;
            int iCheck3 = 0;
            int iCheck5 = 0;
            int iCheck6 = 0;
            int iCheck7 = 0;
            double fCheck3 = 0;
            double fCheck4 = 0;
            int iCheck8 = 0;
            float fCheck = 0;

            int iCheck9 = 0;
            int iCheck10 = 0;
            int iCheck11 = 0;
            int iCheck13 = 0;
            int iCheck12 = 0;
            int iCheck14 = 0;
            int iCheck15 = 0;
            int iCheck16 = 0;
            int iCheck17 = 0;
            int iCheck18 = 0;
            int iCheck19 = 0;
            int iCheck20 = 0;
            int iCheck21 = 0;
            int iCheck22 = 0;
            int iCheck23 = 0;

            // A line needs at least 38 fields, non-empty fields 1 to 4, and integers in fields 1
            // to 3, 7 to 10, 13, 19 to 22, 27 to 29, 31 and 33 to 37. Fields 7 onward are not
            // checked for emptiness, but an empty field arrives as null and fails TryParse, so
            // each still has to hold a number.
            if (
                record.Count > 37 && //new line has an extra field

                !string.IsNullOrEmpty(record[1]) &&
                !string.IsNullOrEmpty(record[2]) &&
                !string.IsNullOrEmpty(record[3]) &&
                !string.IsNullOrEmpty(record[4]) &&

                int.TryParse(record[1], out iCheck) && 
                int.TryParse(record[2], out iCheck2) && 
                int.TryParse(record[3], out iCheck3) && 
                int.TryParse(record[7], out iCheck5) && 
                int.TryParse(record[8], out iCheck6) && 
                int.TryParse(record[9], out iCheck7) && 
                int.TryParse(record[10], out iCheck8) && 
                int.TryParse(record[13], out iCheck12) && 
                int.TryParse(record[19], out iCheck14) && 
                int.TryParse(record[20], out iCheck15) && 
                int.TryParse(record[21], out iCheck16) && 
                int.TryParse(record[22], out iCheck17) && 
                int.TryParse(record[27], out iCheck9) && 
                int.TryParse(record[28], out iCheck10) && 
                int.TryParse(record[29], out iCheck11) && 
                int.TryParse(record[31], out iCheck13) && 
                int.TryParse(record[33], out iCheck18) && 
                int.TryParse(record[34], out iCheck19) && 
                int.TryParse(record[35], out iCheck20) && 
                int.TryParse(record[36], out iCheck21) && 
                int.TryParse(record[37], out iCheck22)
               )
            {
                //store raw too
                double.TryParse(record[11], out fCheck3);
                // Fields 11, 12 and 17 are optional: TryParse leaves 0 when they do not parse. In
                // the 3:10:00 layout below these values are replaced.
                double.TryParse(record[12], out fCheck4);
                float.TryParse(record[17], out fCheck);

                // Coordinates and sizes are held in hundredths, so a value of 2.5 becomes 250.
                int outputX = 0;
                int outputY = 0;
                int outputH = 0;
                int outputW = 0;

                //3:10:00 files store measurements as whole and fraction parts
                if (outputclsFileInfo != null && outputclsFileInfo.Version.Equals("3:10:00") && record.Count > 52)
                {
                    // This branch needs the version to equal 3:10:00 exactly and at least 53
                    // fields; a 3:10:00 record with fewer fields falls back to the single-value
                    // layout. Example: fields 38 and 39 holding 1 and 25 give an X of 125.
                    outputX = InitMeasurementFromSingleToInt(record[38], record[39]);
                    outputY = InitMeasurementFromSingleToInt(record[40], record[41]);
                    outputW = InitMeasurementFromSingleToInt(record[42], record[43]);
                    outputH = InitMeasurementFromSingleToInt(record[44], record[45]);
                    // These pairs replace the values parsed from fields 11, 12 and 17, so in this
                    // layout those fields and fields 5, 6, 14 and 15 are ignored.
                    fCheck = InitFloat(record[46], record[47]);
                    fCheck3 = InitDouble(record[48], record[49]);
                    fCheck4 = InitDouble(record[50], record[51]);
                   
                    // Field 52 is read only in this layout; in the other one iCheck23 keeps 0.
                    if (!int.TryParse(record[52], out iCheck23))
                        iCheck23 = 0;
                }
                else
                {
                    // Older layout: X, Y, W and H are single decimal values in fields 5, 6, 14 and
                    // 15, and any value that does not parse gives 0.
                    outputX = InitMeasurementFromSingleToInt(record[5]);
                    outputY = InitMeasurementFromSingleToInt(record[6]);
                    outputW = InitMeasurementFromSingleToInt(record[14]);
                    outputH = InitMeasurementFromSingleToInt(record[15]);
                }

                // Argument order follows the constructor, not field order: X and Y come after
                // field 4, and W and H after field 13.
                ret = new clsDesignAreaLine(
                    iCheck,
                    iCheck2,
                    iCheck3,
                    record[4],
                    outputX, outputY,
                    iCheck5,
                    iCheck6,
                    iCheck7,
                    iCheck8,
                    fCheck3,
                    fCheck4,
                    iCheck12,
                    outputW, outputH,
                    record[16],
                    fCheck,
                    record[18],
                    iCheck14,
                    iCheck15,
                    iCheck16,
                    iCheck17,
                    record[23],
                    record[24],
                    record[25],
                    record[26],
                    iCheck9,
                    iCheck10,
                    iCheck11,
                    record[30],
                    iCheck13,
                    record[32],
                    iCheck18,
                    iCheck19,
                    iCheck20,
                    iCheck21,
                    iCheck22,
                    iCheck23);
            }

            return ret;
        }

        private static void ReadInt(string s1, out int Result)
        {
            // Result is 0 for any input that does not parse, including null and numbers outside
            // the Int32 range.
            Result = 0;
            if (!(int.TryParse(s1, out Result)))
                Result = 0;
        }

        //float
        private static float InitFloat(string s1, string s2)
        {
            // Returns 0 unless both parts parse; a valid whole part with a bad fraction part still
            // gives 0, not the whole part.
            float ret = 0;
            float x1 = 0;
            float x2 = 0;
            if (float.TryParse(s1, out x1))
                if (float.TryParse(s2, out x2))
                {
                    // The fraction part is shifted right by its digit count, so "2" and "5" give
                    // 2.5, "2" and "25" give 2.25, "2" and "1" give 2.1 and "2" and "05" give 2.05.
                    x2 = x2 / (float)Math.Pow(10, s2.Trim().Length);

                    x1 += x2;
                    ret = x1;
                }

            return ret;
        }

        //Double
        private static double InitDouble(string s1, string s2)
        {
            // Uses the same whole-plus-fraction rule as InitFloat in double precision, so 3 and
            // 125 give 3.125; either part failing to parse gives 0.
            double ret = 0;
            double x1 = 0;
            double x2 = 0;
            if (double.TryParse(s1, out x1))
                if (double.TryParse(s2, out x2))
                {
                    x2 = x2 / Math.Pow(10, s2.Trim().Length);

                    x1 += x2;
                    ret = x1;
                }

            return ret;
        }

        //Int from Single
        private static int InitMeasurementFromSingleToInt(string s1, string s2)
        {
            // Combines the two parts as InitFloat does, then scales to hundredths, so 1 and 5 give
            // 1.5 and then 150; either part failing gives 0.
            int ret = 0;
            float x1 = 0;
            float x2 = 0;
            if (float.TryParse(s1, out x1))
                if (float.TryParse(s2, out x2))
                {
                    x2 = x2 / (float)Math.Pow(10, s2.Trim().Length);

                    x1 += x2;

                    // Digits beyond the second decimal are rounded away by the conversion below;
                    // for example, 1 and 256 give 1.256, then 125.6, then 126.
                    x1 = x1 * 100;

                    // Convert.ToInt32 on a float rounds to the nearest integer, sends exact halves
                    // to the even value, and throws OverflowException when the scaled value is
                    // outside the Int32 range.
                    ret = Convert.ToInt32(x1);
                }

            return ret;
        }

        //Int from Single
        private static int InitMeasurementFromSingleToInt(string s1)
        {
            // Single-value form: text of 0.75 becomes 75, and text that does not parse becomes 0.
            int ret = 0;
            float x1 = 0;

            if (float.TryParse(s1, out x1))
            {
                x1 = x1 * 100;

                ret = Convert.ToInt32(x1);
            }

            return ret;
        }

        //InitDesignArea
        private static clsDesignArea InitDesignArea(List<string> record, clsFileInfo outputclsFileInfo)
        {
            // Returns null unless the record has at least nine fields and field 1 is an integer;
            // that integer becomes the area's dictionary key.
            clsDesignArea ret = null;

            int iCheck = 0;

            if (
                record.Count > 8 &&

                !string.IsNullOrEmpty(record[1]) &&

                int.TryParse(record[1], out iCheck)
               )
            {
                int outputStartX = 0;
                int outputStartY = 0;

                // In 3:10:00 files the start point comes from the pairs in fields 5 and 6 and in
                // fields 7 and 8; otherwise it comes from single values in fields 2 and 3. Field 4
                // supplies the text argument in both layouts.
                if (outputclsFileInfo != null && outputclsFileInfo.Version.Equals("3:10:00"))
                {
                    outputStartX = InitMeasurementFromSingleToInt(record[5], record[6]);
                    outputStartY = InitMeasurementFromSingleToInt(record[7], record[8]);
                }
                else
                {
                    outputStartX = InitMeasurementFromSingleToInt(record[2]);
                    outputStartY = InitMeasurementFromSingleToInt(record[3]);
                }

                ret = new clsDesignArea(
                    iCheck,
                    outputStartX, outputStartY,
                    record[4]);
            }

            return ret;
        }

        //InitPageArea
        private static clsDesignArea InitPageArea(List<string> record, clsFileInfo outputclsFileInfo)
        {
            // Applies the same validation as InitDesignArea but reads a different layout: the text
            // comes from field 2, and older files keep X and Y in fields 3 and 4.
            clsDesignArea ret = null;

            int iCheck = 0;

            // x1 and x2 are reused for both coordinates; each TryParse overwrites them, so nothing
            // carries over from X to Y.
            float x1 = 0;
            float x2 = 0;

            if (
                record.Count > 8 &&
                !string.IsNullOrEmpty(record[1]) &&
                int.TryParse(record[1], out iCheck)
               )
            {
                int outputX = 0;
                int outputY = 0;

                if (outputclsFileInfo != null && outputclsFileInfo.Version.Equals("3:10:00"))
                {
                    // Works like InitMeasurementFromSingleToInt on the pair in fields 5 and 6: if
                    // either part fails to parse, outputX stays 0.
                    if (float.TryParse(record[5], out x1))
                        if (float.TryParse(record[6], out x2))
                        {
                            x2 = x2 / (float)Math.Pow(10, record[6].Trim().Length);

                            x1 += x2;

                            x1 = x1 * 100;

                            outputX = Convert.ToInt32(x1);
                        }

                    // Y comes from fields 7 and 8 by the same rule, and stays 0 if either part
                    // fails.
                    if (float.TryParse(record[7], out x1))
                        if (float.TryParse(record[8], out x2))
                        {
                            x2 = x2 / (float)Math.Pow(10, record[8].Trim().Length);

                            x1 += x2;

                            x1 = x1 * 100;

                            outputY = Convert.ToInt32(x1);
                        }
                }
                else
                {
                    // Older layout: single values are scaled to hundredths, and a value that does
                    // not parse leaves 0.
                    if (float.TryParse(record[3], out x1))
                    {
                        x1 = x1 *100;

                        outputX = Convert.ToInt32(x1);
                    }

                    if (float.TryParse(record[4], out x1))
                    {
                        x1 = x1 * 100;

                        outputY = Convert.ToInt32(x1);
                    }
                }

                ret = new clsDesignArea(
                    iCheck,
                    outputX, outputY,
                    record[2]);
            }

            return ret;
        }

        #endregion

        //DESIGN transport (old fields work in here)
        #region DESIGN transport

        //
        // ---------------GLOBALS-----------------
        // 
        internal static bool Init(List<List<string>> Data, List<clsSpecialChar> specialchars, out clsGlobals output)
        {
            // Returns true whenever an H record was found; the constants, INIs and printer groups
            // may all be empty.
            bool bRet = false;
            
            output = null;
            
            // Each dictionary is keyed by the record's field 1, and the first record with a given
            // key wins; later duplicates are skipped by the ContainsKey checks.
            Dictionary<int, clsConstant> outputDConstants = new Dictionary<int, clsConstant>();
            Dictionary<int, clsINI> outputDINIs = new Dictionary<int, clsINI>();
            Dictionary<int, clsPrinterGroup> outputDPrinterGroups = new Dictionary<int, clsPrinterGroup>();
            Dictionary<int, clsSpecialChar> specialCharDictionary = new Dictionary<int, clsSpecialChar>();

            clsFileInfo outputclsFileInfo = null;

            // Reused by every record type; its value matters only while the current record is
            // handled.
            int key = 0;

            if (Data != null)
            {
                foreach (List<string> recordParserContainer in Data)
                {

                    if (recordParserContainer != null && recordParserContainer.Count > 0 && !string.IsNullOrEmpty(recordParserContainer[0]))
                    {
                        //check for possible record starters
                        switch (recordParserContainer[0])
                        {
                            //Some of these are blank because we don't support them yet
                            //File Information:
                            //H;3:05:03;04/26/2007;10:33:44PM;ADMIN;
                            case "H"://done
                                // As in the design reader, a malformed H record after a valid one
                                // leaves outputclsFileInfo null, which makes the whole call return
                                // false.
                                Init(recordParserContainer, out outputclsFileInfo);
                                break;

                            //
                            // Global Property: Constants
                            //
                            case "C":
                                // A C record needs at least four fields and an integer in field 1;
                                // fields 2 and 3 are passed on as they are and may be null.
                                if (
                                    recordParserContainer.Count > 3 &&

                                    !string.IsNullOrEmpty(recordParserContainer[1]) &&

                                    int.TryParse(recordParserContainer[1], out key) &&

                                    (!(outputDConstants.ContainsKey(key)))
                                   )
                                {
                                    outputDConstants.Add(key, new clsConstant(
                                        key,
                                        recordParserContainer[2], //ConstantName
                                        recordParserContainer[3])); //ConstantValue
                                }
                                break;

                            //
                            // Global Property: INIs
                            //
                            case "I":
                                if (
                                     recordParserContainer.Count > 5 &&

                                     !string.IsNullOrEmpty(recordParserContainer[1]) &&

                                     int.TryParse(recordParserContainer[1], out key) &&

                                     (!(outputDINIs.ContainsKey(key)))
                                    )
                                {
                                    outputDINIs.Add(key, new clsINI(
                                        key,
                                        recordParserContainer[2], //INISection
                                        recordParserContainer[3], //INIKey
                                        recordParserContainer[4], //INIValue
                                        recordParserContainer[5]));//INIPath
                                }
                                break;

                            //
                            // Global Property: SP_ContinueButton_Click
                            // S;0
                            case "S":
                                // Recognised but nothing from it is kept.
                                break;

                            //
                            // Global Property: Printer Groups
                            // P;1;FARGO;FARGO DTC400;FARGO,DTC400;;;;28;DTC400DETAULT;;
                            case "P":
                                // A P record needs only three fields and an integer key; only
                                // field 2 is kept, so any further fields on the line are dropped.
                                if (
                                    recordParserContainer.Count > 2 &&

                                    !string.IsNullOrEmpty(recordParserContainer[1]) &&

                                    int.TryParse(recordParserContainer[1], out key) &&

                                    (!(outputDPrinterGroups.ContainsKey(key)))
                                   )
                                {//clsPrinterGroup.cs
                                    outputDPrinterGroups.Add(key, new clsPrinterGroup(
                                        key,
                                        recordParserContainer[2])); //ConstantValue
                                }
                                break;

                            //
                            // Global Property: Header Info
                            //
                            case "h":
                                break;

                            default:
                                //ignore - possibly unimplemented data
                                continue;
                        }
                    }
                }
            }

            //If a Global Record was found
            if (outputclsFileInfo != null)
            {
                // Special characters are added only when file info exists, since without it no
                // clsGlobals is built. A null list leaves the dictionary empty, and duplicate
                // indexes keep the first entry in list order.
                if (specialchars != null)
                {
                    foreach (clsSpecialChar spc in specialchars)
                        if (!specialCharDictionary.ContainsKey(spc.Index))
                            specialCharDictionary.Add(spc.Index, spc);
                }

                //initalize everything in INIT
                output = new clsGlobals(outputclsFileInfo, outputDConstants, outputDINIs, outputDPrinterGroups, specialCharDictionary);

                bRet = true;
            }

            return bRet;
        }

        //Project
        internal static bool Init(List<List<string>> Data, out clsProject output)
        {
            // Returns true only when there is both an H record and a non-empty design directory.
            bool bRet = false;

            output = null;

            //outputs
            string outputDesignDirectory = null;
            // Keyed by field 1 of each F record; the first record for a key wins.
            Dictionary<int, clsField> outputDFields = new Dictionary<int, clsField>();
            clsFileInfo outputclsFileInfo = null;

            int key = 0;

            if (Data != null)
            {
                foreach (List<string> recordParserContainer in Data)
                {

                    if (recordParserContainer != null && recordParserContainer.Count > 0 && !string.IsNullOrEmpty(recordParserContainer[0]))
                    {
                        //check for possible record starters
                        switch (recordParserContainer[0])
                        {
                            //
                            // File Information
                            //
                            case "H":
                                Init(recordParserContainer, out outputclsFileInfo);
                                break;

                            //
                            // Directory
                            //
                            case "D":
                                // printfile only supports one entry
                                if (recordParserContainer.Count > 1 && !string.IsNullOrEmpty(recordParserContainer[1]))
                                    outputDesignDirectory = recordParserContainer[1];
                                // Each D record with a value replaces the previous one, so the
                                // last non-empty directory in the list is the one kept.
                                break;

                            // Global Property: FIELDS
                            case "F":
                                // An F record needs at least four fields with fields 1 to 3
                                // non-empty, so a field whose default value is empty is rejected.
                                if (
                                    recordParserContainer.Count > 3 &&

                                    !string.IsNullOrEmpty(recordParserContainer[1]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[2]) &&
                                    !string.IsNullOrEmpty(recordParserContainer[3]) &&

                                    int.TryParse(recordParserContainer[1], out key) && 
                                    !(outputDFields.ContainsKey(key))
                                   )
                                {
                                    outputDFields.Add(key, new clsField(
                                        key,
                                        recordParserContainer[2],//strFieldName
                                        recordParserContainer[3])); //strDefaultValue
                                }
                                break;


                            //
                            // Globals: not implemented in printfile
                            //
                            case "h":
                                break;

                            default:
                                //ignore - possibly unimplemented data
                                continue;
                        }
                    }
                }
            }

            //If a Project Record was found
            if (outputclsFileInfo != null && !String.IsNullOrEmpty(outputDesignDirectory))
            {
                output = new clsProject(outputclsFileInfo, outputDesignDirectory, outputDFields);
                bRet = true;
            }

            return bRet;
        }

        //clsFileInfo
        //H;3:05:03;04/26/2007;10:33:44PM;ADMIN;
        internal static bool Init(List<string> Data, out clsFileInfo output)
        {
            // Requires at least six fields, the first six non-empty and the first equal to H.
            // Fields 1 to 5 go to clsFileInfo in order, and any further fields are ignored.
            bool bRet = false;

            // output is cleared before validation, so a rejected record yields null even when the
            // caller's variable held a value.
            output = null;

            if (
                Data != null && 
                Data.Count >= 6 && 

                !string.IsNullOrEmpty(Data[0]) &&
                !string.IsNullOrEmpty(Data[1]) &&
                !string.IsNullOrEmpty(Data[2]) &&
                !string.IsNullOrEmpty(Data[3]) &&
                !string.IsNullOrEmpty(Data[4]) &&
                !string.IsNullOrEmpty(Data[5]) &&

                Data[0].Equals("H")
               )
            {
                output = new clsFileInfo(Data[1], Data[2],Data[3], Data[4], Data[5]);
                bRet = true;
            }

            return bRet;
        }

        #endregion

        //DESIGN tools
        #region DESIGN tools

        internal static List<string> ValidatedProjectDesigns(clsProject project, string design)
        {
            // The result is empty when the design is not in the project, whichever mode is used.
            List<string> possibleDesigns = new List<string>();

            // Reads the shared static switch at call time, so setting IncludeLinkedDesigns
            // anywhere else changes this result.
            if (IncludeLinkedDesigns)
                LinkedDesigns(project, possibleDesigns, design);
            else
            {
                if (project._Designs.ContainsKey(design))
                    possibleDesigns.Add(design);
            }

            return possibleDesigns;
        }

        private static void LinkedDesigns(clsProject project, List<string> designs, string design)
        {
            // designs doubles as the visited set, so cycles end and each name appears once, in
            // depth-first order. For example, if A links B and B links A and C, the result is A,
            // B, C. A linked name missing from the project is skipped, along with anything it
            // would have linked to.
            if (!designs.Contains(design))
                if (project._Designs.ContainsKey(design))
                {
                    designs.Add(design);

                    if (project._Designs[design].LinkedBadges != null)
                        foreach (clsLinkedBadge lb in project._Designs[design].LinkedBadges)
                            LinkedDesigns(project,designs,lb.strLinkedBadgeName);
                }
        }

        //
        // DesignFields 
        //
        internal static Dictionary<int, clsField> DesignFields(clsProject project, string design, bool skipLinkedDesigns)
        {
            // The merged result keeps the first field found for each index. Sources are visited
            // design by design and, within a design, in this order: badge, detail, page, page
            // overlay, build lines, verify lines.
            Dictionary<int, clsField> ret = new Dictionary<int, clsField>();
            List<string> possibleDesigns = null;

            // With skipLinkedDesigns the design alone is used, and the ContainsKey check in the
            // loop still drops it if the project does not know it.
            if (skipLinkedDesigns)
            {
                possibleDesigns = new List<string>();
                possibleDesigns.Add(design);
            }
            else
                possibleDesigns = ValidatedProjectDesigns(project, design);
            
            foreach (string d in possibleDesigns)
            {
                if (project._Designs.ContainsKey(d))
                {
                    // Area collections and line dictionaries may be null on a design without such
                    // records; each overload returns an empty result for a null source.
                    CombineResults(ret, DesignFields(project, project._Designs[d], project._Designs[d].BadgeDesignAreas));
                    CombineResults(ret, DesignFields(project, project._Designs[d], project._Designs[d].DetailDesignAreas));
                    CombineResults(ret, DesignFields(project, project._Designs[d], project._Designs[d].PageDesignAreas));
                    CombineResults(ret, DesignFields(project, project._Designs[d], project._Designs[d].PageOverlayDesignAreas));
                    CombineResults(ret, DesignFields(project, project._Designs[d].BuildLines));
                    CombineResults(ret, DesignFields(project, project._Designs[d].VerifyLines));
                }
            }
        
            return ret;
        }

        private static void CombineResults(Dictionary<int, clsField> destination, Dictionary<int, clsField> source)
        {
            // Keys the destination by each field's FieldIndex, not by the source's key, and never
            // replaces an entry already present; a null source adds nothing.
            if (source != null && source.Values != null)
            {
                foreach (clsField cf in source.Values)
                    if (!destination.ContainsKey(cf.FieldIndex))
                        destination.Add(cf.FieldIndex, cf);
            }
        }

        //
        // START RECURSIVE DESIGN FIELDS LOADING MAGIC
        //
        // IF EXTRACTING FIELD VALUES YOU"LL WANT TO CALL THIS VERSION
        private static Dictionary<int, clsField> DesignFields(clsProject project, clsDesign design, Dictionary<int, clsDesignArea> source)
        {
            // Unions the fields of every area in the dictionary, recursing through each area's
            // lines.
            Dictionary<int, clsField> ret = new Dictionary<int, clsField>();

            if (source != null && source.Values != null)
            {
                foreach (clsDesignArea cda in source.Values)
                    CombineResults(ret, DesignFields(project, design, cda));
            }

            return ret;
        }

        //
        // START RECURSIVE DESIGN FIELDS LOADING MAGIC
        //
        // IF EXTRACTING FIELD VALUES YOU SHOULD CALL THIS VERSION
        private static Dictionary<int, clsField> DesignFields(clsProject project, Dictionary<int, clsBuildLine> source)
        {
            // Unions the fields named by the detail lines of every build line in the dictionary.
            Dictionary<int, clsField> ret = new Dictionary<int, clsField>();

            if (source != null && source.Values != null)
            {
                foreach (clsBuildLine cbl in source.Values)
                    CombineResults(ret, DesignFields(project, cbl));
            }

            return ret;
        }

        //
        // START RECURSIVE DESIGN FIELDS LOADING MAGIC
        //
        // IF EXTRACTING FIELD VALUES YOU SHOULD CALL THIS VERSION
        private static Dictionary<int, clsField> DesignFields(clsProject project, Dictionary<int, List<clsVerify>> source)
        {
            // Only verify entries whose intFieldNumber is positive and defined in the project
            // count; the group key plays no part.
            Dictionary<int, clsField> ret = new Dictionary<int, clsField>();

            if (source != null && source.Values != null)
            {
                foreach (List<clsVerify> cvl in source.Values)
                {
                    foreach (clsVerify cv in cvl)
                        if (cv.intFieldNumber > 0 && project._Fields.ContainsKey(cv.intFieldNumber))
                            if (!ret.ContainsKey(cv.intFieldNumber))
                                ret.Add(cv.intFieldNumber, project._Fields[cv.intFieldNumber]);
                }
            }

            return ret;
        }

        //
        // RETRIEVE DESIGN FIELDS USED BY A BUILD LINE
        //
        private static Dictionary<int, clsField> DesignFields(clsProject project, clsBuildLine source)
        {
            // Only detail lines of type F name a field; their index text must parse as an integer
            // and exist in the project. The build line's own header value is not examined.
            Dictionary<int, clsField> ret = new Dictionary<int, clsField>();

            if (source != null && source.DetailLines != null)
            {
                foreach (clsBuildLineDetail cbl in source.DetailLines)
                    if (!String.IsNullOrEmpty(cbl.strLineType) && cbl.strLineType.Equals("F"))
                    { //Design - the card version of the fields

                        int iTest = 0;

                        if (int.TryParse(cbl.strFIELDNAME_INDEX, out iTest))
                            if (project._Fields.ContainsKey(iTest))
                                if (!ret.ContainsKey(iTest))
                                    ret.Add(iTest, project._Fields[iTest]);
                    }
            }

            return ret;
        }

        //
        // RETRIEVE FIELDS BELONGING TO A DESIGN AREA
        //
        private static Dictionary<int, clsField> DesignFields(clsProject project, clsDesign design, clsDesignArea source)
        {
            Dictionary<int, clsField> ret = new Dictionary<int, clsField>();

            if (source != null && source.DesignAreaLines != null)
            {
                foreach (clsDesignAreaLine cdal in source.DesignAreaLines)
                    if (!String.IsNullOrEmpty(cdal.strLineType))
                        switch (cdal.strLineType)
                        {
                            //Detail design area
                            case "A":
                                int iTest7 = 0;

                                // An A line refers to a detail area by number in
                                // DetailDesignAreas, whichever area collection the line itself
                                // came from.
                                if (int.TryParse(cdal.strFIELDNAME_INDEX, out iTest7))
                                    if (design.DetailDesignAreas.ContainsKey(iTest7))
                                        CombineResults(ret, DesignFields(project, design, design.DetailDesignAreas[iTest7]));
                                break;

                            //Badge
                            case "G":
                                int iTest = 0;

                                // A G line refers to a badge area by number in BadgeDesignAreas.
                                if (int.TryParse(cdal.strFIELDNAME_INDEX, out iTest))
                                    if (design.BadgeDesignAreas.ContainsKey(iTest))
                                        CombineResults(ret, DesignFields(project, design, design.BadgeDesignAreas[iTest]));
                                break;

                            //Overlays
                            case "O":
                                int iTest1 = 0;

                                // An O line refers to a page overlay area by number in
                                // PageOverlayDesignAreas.
                                if (int.TryParse(cdal.strFIELDNAME_INDEX, out iTest1))
                                    if (design.PageOverlayDesignAreas.ContainsKey(iTest1))
                                        CombineResults(ret, DesignFields(project, design, design.PageOverlayDesignAreas[iTest1]));
                                break;

                            // Fields - loop through the fields used in a design area - really simple
                            case "F":
                                int iTest2 = 0;

                                // An F line names a project field directly; the first occurrence
                                // of an index in this area is kept.
                                if (int.TryParse(cdal.strFIELDNAME_INDEX, out iTest2))
                                    if (project._Fields.ContainsKey(iTest2))
                                        if (!ret.ContainsKey(iTest2))
                                            ret.Add(iTest2, project._Fields[iTest2]);
                                break;

                            //
                            // BuildLine - collect the fields of the referenced build line
                            //
                            case "B":
                                int iTest4 = 0;

                                // A B line refers to a build line by its key, and that build
                                // line's F detail lines supply the fields.
                                if (int.TryParse(cdal.strFIELDNAME_INDEX, out iTest4))
                                    if (design.BuildLines.ContainsKey(iTest4))
                                        CombineResults(ret, DesignFields(project, design.BuildLines[iTest4]));
                                break;

                            //
                            // Condition - if this is a field then add it
                            //
                            case "C":
                                int iTest5 = 0;

                                // C lines are treated exactly like F lines here.
                                if (int.TryParse(cdal.strFIELDNAME_INDEX, out iTest5))
                                    if (project._Fields.ContainsKey(iTest5))
                                        if (!ret.ContainsKey(iTest5))
                                            ret.Add(iTest5, project._Fields[iTest5]);
                                break;

                            // Design Area as Field
                            case "I":
                                int iTest6 = 0;

                                if (int.TryParse(cdal.strFIELDNAME_INDEX, out iTest6))
                                    if (project._Fields.ContainsKey(iTest6))
                                        if (!ret.ContainsKey(iTest6))
                                            ret.Add(iTest6, project._Fields[iTest6]);
                                break;



                            // Other line types reference no field and add nothing.
                            default:
                                break;
                        }
            }

            return ret;
        }

        #endregion
    }
}
