/*
 * Converts between WinForms controls that implement the Elledor control interfaces and plain
 * values, and walks control trees to validate, clear and track changes. Date pickers, optionally
 * paired with a "00:00" masked time box, are read and written as a DateTime, with MinValue and
 * MaxValue standing for an empty date and the top of the range. The Read* helpers turn database
 * objects into typed values, using a per-type marker for "no value" that ReadToText blanks and
 * SetFromText turns back into DBNull. ValidateControls walks a form or control recursively, writes
 * each control's error message and brackets the walk with PreValidate and PostValidate hooks;
 * HasstiValidateErrorMsg then reads those messages back. The DictionaryDataTable builders shape a
 * dictionary into a key column plus display columns, and the Fill overloads bind such a table to a
 * list view, list box or combo box; the class keeps no mutable static state of its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using Elledor.App.Common.Validate;

namespace Elledor.UIControls
{
    /// <summary>
    /// Common methods static class
    /// </summary>
    #region CommonMethods
    public static class CommonMethods
    {
        #region Members
        /// <summary>
        /// Example: 2024-03-05 14:07:09.1234 gives "202403051407091234" in the full form and
        /// "240305140709123" in the short one.
        /// </summary>
        private const string DT_FMT_FULL = "yyyyMMddHHmmssffff";
        /// <summary>
        /// The short form keeps only the last two year digits, so stamps from different centuries
        /// do not sort in time order; the full form keeps the four-digit year and sorts correctly
        /// as text while every year has four digits.
        /// </summary>
        private const string DT_FMT_SHORT = "yyMMddHHmmssfff";
        #endregion Members
        #region DateTimeHelpers
        /// <summary>
        /// Both stamps use UTC; the full form has 18 digits with four fraction digits, the short
        /// form 15 digits with a two-digit year and three fraction digits.
        /// </summary>
        public static string DateTimeStamp()
        {
            // The current UTC time is formatted with the same pattern as the DateTime overload, so
            // two calls that land in the same ten-thousandth of a second can give identical
            // stamps.
            return DateTimeStamp(DateTime.UtcNow);
        }
        public static string DateTimeStamp(DateTime dt)
        {
            // dt is formatted as given: its Kind is not checked and it is not converted to UTC, so
            // a local time passed here yields a local-time stamp. Custom format strings are
            // applied with the current culture's calendar.
            return dt.ToString(DT_FMT_FULL);
        }
        public static string DateTimeStamp15()
        {
            // With only three fraction digits, calls within the same millisecond can collide, one
            // digit coarser than the full stamp.
            return DateTimeStamp15(DateTime.UtcNow);
        }
        public static string DateTimeStamp15(DateTime dt)
        {
            // As with the full form, dt is not converted, so the stamp reflects whatever clock and
            // Kind the caller used.
            return dt.ToString(DT_FMT_SHORT);
        }
        #endregion DateTimeHelpers
        #region Font Helpers/*{{{*/
        /// <summary>
        /// The type must match exactly; subclasses of controlType are not changed, but their
        /// children are still searched.
        /// </summary>
        public static void ChangeFont(Control parentControl, Type controlType, Font newFont)
        {
            // The parent is tested before its children and the walk reaches every descendant at
            // any depth, so calling this on a form updates every control of exactly controlType on
            // it, including those nested inside containers.
            if (parentControl.GetType().Equals(controlType))
            {
                // The same Font instance is assigned to every match, so all changed controls share
                // one object.
                parentControl.Font = newFont;
            }

            foreach (Control childControl in parentControl.Controls)
            {
                // Recursion depth equals the nesting depth of the control tree; nothing reports
                // how many controls were changed.
                ChangeFont(childControl, controlType, newFont);
            }
        }/*}}}*/
        #endregion Font Helpers
        #region DateTime/*{{{*/

        public static void ElledorDateSet(IControlDateTimePicker Ctl, DateTime dt)
        {
            // With no explicit default, MinDate is passed, which the clamp in the next overload
            // leaves as it is, so an out-of-range or empty dt is shown as the control's MinDate.
            ElledorDateSet(Ctl, dt, Ctl.MinDate);
        }/*}}}*/
        /// <summary>
        /// Default is a copy, so clamping it does not touch the caller's variable. Example: with
        /// MinDate 1 Jan 2000 and MaxDate 31 Dec 2030, Default 1 Jan 1990 becomes 1 Jan 2000,
        /// Default 1 Jan 2040 becomes 31 Dec 2030, and a Default inside the range is kept.
        /// </summary>
        public static void ElledorDateSet(IControlDateTimePicker Ctl, DateTime dt, DateTime Default)/*{{{*/
        {
            #region Set Global Default
            // The default is clamped into the control's range so it can always be assigned to
            // Value without leaving that range.
            if (Ctl.MinDate.CompareTo(Default) > 0)
            {
                Default = Ctl.MinDate;
            }
            else
            {
                if (Ctl.MaxDate.CompareTo(Default) < 0)
                {
                    Default = Ctl.MaxDate;
                }
            }
            #endregion Set Global Default
            #region Check Null
            // MinValue means "no date", but is shown as an unchecked box only when the control has
            // a check box; without one it falls through and is replaced by the default.
            if (dt.Equals(DateTime.MinValue) && Ctl.ShowCheckBox)
            {
                // Checked is cleared after Value is assigned, so whatever the Value setter does to
                // the check state is overwritten and the box ends unchecked, with Default shown
                // behind it.
                Ctl.Value = Default;
                Ctl.Checked = false;
            }
            else
            {
                #region Check in range
                // Both comparisons are strict, so a dt equal to MinDate or MaxDate matches no
                // branch and leaves Value unchanged.
                if (Ctl.MinDate.CompareTo(dt) < 0)
                {
                    // Example with a range of 1 Jan 2000 to 31 Dec 2030: dt 15 Jun 2010 passes
                    // both tests, is stored, and the method returns; dt 1 Jan 1990 fails the first
                    // test and falls to the block below, which shows Default.
                    if (Ctl.MaxDate.CompareTo(dt) > 0)
                    {
                        Ctl.Value = dt;
                        return;
                    }
                }
                #endregion Check in range
                #region Set if out of range
                // This branch also takes DateTime.MinValue on a control without a check box, since
                // MinValue is earlier than MinDate unless MinDate is MinValue itself, so an empty
                // date there is shown as Default with no unchecked state.
                if (Ctl.MinDate.CompareTo(dt) > 0)
                {
                    Ctl.Value = Default;
                    return;
                }
                // DateTime.MaxValue, which ElledorDateGet returns for a value on MaxDate, lands
                // here and is shown as Default, not as MaxDate.
                if (Ctl.MaxDate.CompareTo(dt) < 0)
                {
                    Ctl.Value = Default;
                    return;
                }
                #endregion Set if out of range
            }
            #endregion Check Null
        }/*}}}*/
        public static void ElledorDateSet(IControlDateTimePicker dateCtl, IControlMaskedTextBox timeCtl, DateTime dt)/*{{{*/
        {
            // As in the single-control overload, MinDate stands in for the missing default.
            ElledorDateSet(dateCtl, timeCtl, dt, dateCtl.MinDate);
        }/*}}}*/
        /// <summary>
        /// Works out a single value val for the date picker, assigns it once, then mirrors its
        /// hours and minutes into the time box and ties the time box's Enabled to the picker's
        /// check box. Unlike the single-control overload, the in-range and out-of-range branches do
        /// not return, so every path reaches the shared assignment block at the end.
        /// </summary>
        public static void ElledorDateSet(IControlDateTimePicker dateCtl, IControlMaskedTextBox timeCtl, DateTime dt, DateTime Default)/*{{{*/
        {
            // DateTime.Now is used only when dt equals MinDate or MaxDate exactly, because the
            // range checks below are strict on both sides.
            DateTime val = DateTime.Now;

            #region Set Global Default
            // Same clamp as the single-control overload: Default is moved onto MinDate or MaxDate
            // when it lies outside them.
            if (dateCtl.MinDate.CompareTo(Default) > 0)
            {
                Default = dateCtl.MinDate;
            }
            else
            {
                if (dateCtl.MaxDate.CompareTo(Default) < 0)
                {
                    Default = dateCtl.MaxDate;
                }
            }
            #endregion Set Global Default
            #region Check Null
            if (dt.Equals(DateTime.MinValue) && dateCtl.ShowCheckBox)
            {
                val = Default;
                // Checked is set false before Value is assigned; the assignment block saves
                // Checked and restores it after setting Value, so this false survives.
                dateCtl.Checked = false;
            }
            else
            {
                #region Check in range
                // A dt exactly on MinDate or MaxDate matches none of these branches and keeps the
                // initial DateTime.Now.
                if (dateCtl.MinDate.CompareTo(dt) < 0)
                {
                    if (dateCtl.MaxDate.CompareTo(dt) > 0)
                    {
                        // No return follows, so the out-of-range tests below still run, but they
                        // cannot match a dt that passed these strict bounds.
                        val = dt;
                    }
                }
                #endregion Check in range
                #region Set if out of range
                // The else if lets at most one bound apply. Example: with a range starting 1 Jan
                // 2000, dt 1 Jan 1990 gives val = Default; with a range ending 31 Dec 2030, dt 1
                // Jan 2040 gives val = Default as well.
                if (dateCtl.MinDate.CompareTo(dt) > 0)
                {
                    val = Default;
                }
                else if (dateCtl.MaxDate.CompareTo(dt) < 0)
                {
                    val = Default;
                }
                #endregion Set if out of range
            }
            #endregion Check Null
            {
                // Prevent the triggering of the DateTimePickerChange Event
                // The C# check box sets and unsets these control when we change values
                bool b = dateCtl.Checked;
                dateCtl.Value = val;
                // Checked ends as it was before Value was set: false from the empty-date branch,
                // otherwise whatever the control already had, since this method does not switch an
                // unchecked box on.
                dateCtl.Checked = b;

                // ONLY if the time control is setup for a DateTime validation
                if (timeCtl.ValidatingType.ToString().Equals("System.DateTime") && timeCtl.Mask.Equals("00:00"))
                {
                    // Only hours and minutes are written; seconds are dropped. If
                    // ElledorTextMaskFormat holds none of the four tested values, the text is left
                    // unchanged. Example: val 14:07:30 gives "1407" with literals excluded and
                    // "14:07" in the other three formats.
                    if (timeCtl.ElledorTextMaskFormat == Enum_MaskFormat.ExcludePromptAndLiterals)
                    {
                        // With literals excluded the colon is left out, so 9:05 becomes "0905";
                        // the other three formats give "09:05".
                        timeCtl.Text = string.Format("{0}{1}", val.Hour.ToString("00"), val.Minute.ToString("00"));
                    }
                    else if (timeCtl.ElledorTextMaskFormat == Enum_MaskFormat.IncludeLiterals)
                    {
                        timeCtl.Text = string.Format("{0}:{1}", val.Hour.ToString("00"), val.Minute.ToString("00"));
                    }
                    else if (timeCtl.ElledorTextMaskFormat == Enum_MaskFormat.IncludePrompt)
                    {
                        timeCtl.Text = string.Format("{0}:{1}", val.Hour.ToString("00"), val.Minute.ToString("00"));
                    }
                    else if (timeCtl.ElledorTextMaskFormat == Enum_MaskFormat.IncludePromptAndLiterals)
                    {
                        timeCtl.Text = string.Format("{0}:{1}", val.Hour.ToString("00"), val.Minute.ToString("00"));
                    }
                }
                // Without a check box, Enabled on the time box is not changed here.
                if (dateCtl.ShowCheckBox)
                {
                    // When checked, the time box takes the picker's Enabled, so a disabled picker
                    // also disables it; when unchecked, the time box is disabled whatever the
                    // picker's state.
                    if (dateCtl.Checked)
                    {
                        timeCtl.Enabled = dateCtl.Enabled;
                    }
                    else
                    {
                        timeCtl.Enabled = false;
                    }
                }
            }
        }/*}}}*/
        #endregion DateTime
        #region Date Controls/*{{{*/
        /// <summary>
        /// Inverse of ElledorDateSet: an unchecked box or a value on MinDate gives
        /// DateTime.MinValue, and a value on MaxDate gives DateTime.MaxValue.
        /// </summary>
        public static DateTime ElledorDateGet(IControlDateTimePicker Ctl)/*{{{*/
        {
            // The picker's Value is the result unless a case below replaces it with
            // DateTime.MinValue or DateTime.MaxValue. Example: a checked box with Value 15 Jun
            // 2010 10:30 returns that value unchanged.
            DateTime dt = Ctl.Value;
            if (Ctl.ShowCheckBox && !Ctl.Checked)
            {
                dt = DateTime.MinValue;
            }
            else
            {
                // These compare the full DateTime, time of day included, not just the date.
                if (Ctl.MinDate.CompareTo(Ctl.Value) == 0)
                {
                    // A picker without a check box can express "no date" only by sitting on
                    // MinDate, which is where ElledorDateSet puts DateTime.MinValue when Default
                    // is left at MinDate, so the two methods round-trip an empty date.
                    dt = DateTime.MinValue;
                }
                else if (Ctl.MaxDate.CompareTo(Ctl.Value) == 0)
                {
                    dt = DateTime.MaxValue;
                }
            }
            return dt;
        }/*}}}*/
        public static DateTime ElledorDateGet(IControlDateTimePicker dateCtl, IControlMaskedTextBox timeCtl)/*{{{*/
        {
            // Same mapping as the single-control overload; the time box is read only when the
            // picker is checked or has no check box.
            DateTime dt = dateCtl.Value;
            if (dateCtl.ShowCheckBox && !dateCtl.Checked)
            {
                dt = DateTime.MinValue;
            }
            else
            {
                if (dateCtl.MinDate.CompareTo(dateCtl.Value) == 0)
                {
                    dt = DateTime.MinValue;
                }
                else if (dateCtl.MaxDate.CompareTo(dateCtl.Value) == 0)
                {
                    dt = DateTime.MaxValue;
                }

                // The time box's hours, minutes and seconds replace those of the date; if the text
                // does not parse, the date keeps its own time.
                if (timeCtl.ValidatingType.ToString().Equals("System.DateTime") && timeCtl.Mask.Equals("00:00"))
                {
                    TimeSpan value = new TimeSpan();
                    // The merge also runs after the MinDate mapping, so an empty date combined
                    // with a time becomes 1 Jan 0001 at that time, which equals DateTime.MinValue
                    // only when the time is 00:00:00. The result's Kind is Local, whatever Kind
                    // the picker's Value had.
                    if (Elledor.App.Common.Validate.CValidate.TimeSafe(timeCtl.Text, ref value))
                    {
                        // This also applies to a MaxValue result, so a MaxDate value combined with
                        // a time comes out as 31 Dec 9999 at that time.
                        dt = new DateTime(dt.Year, dt.Month, dt.Day, value.Hours, value.Minutes, value.Seconds,DateTimeKind.Local);                    
                    }

                }
            }
            return dt;
        }/*}}}*/
        #endregion Date Controls
       #region Conversions/*{{{*/
        /// <summary>
        /// Copies the elements one by one in array order; null entries are kept, and a null array
        /// throws as soon as the loop starts.
        /// </summary>
        public static List<string> elledorStringArrayToListString(string[] values)
        {
            List<string> stringList = new List<string>();
            foreach (string item in values)
            {
                stringList.Add(item);
            }

            return stringList;
        }
        public static List<T> ArrayToList<T>(T[] values)
        {
            // values.Length is read before the call, so a null array throws here.
            return ArrayToList<T>(values.Length, values);
        }
        public static List<T> ArrayToList<T>(int capacity, T[] values)
        {
            // The capacity is only a hint: it is never less than the array length, so every
            // element fits.
            List<T> list = new List<T>(Math.Max(capacity, values.Length));
            // AddRange copies every element in order, so Count equals values.Length whatever
            // capacity was asked for. Example: capacity 10 with three elements gives a list of 3
            // items with room for 10.
            list.AddRange(values);
            return list;
        }
        #endregion Conversions
        #region DataTable Validation/*{{{*/
        public static bool elledorIsValidFieldName(List<string> FieldNames, DataTable dt)
        {
            // The list is copied into an array first, so a null list throws here rather than
            // inside the check.
            return elledorIsValidFieldName(FieldNames.ToArray(), dt);
        }
        /// <summary>
        /// An empty name array gives false; otherwise true only if every name is a column of dt.
        /// </summary>
        public static bool elledorIsValidFieldName(string[] FieldNames, DataTable dt)/*{{{*/
        {
            // For a non-empty array, b is overwritten by each lookup and the loop stops at the
            // first missing column. Example: names {"Id","Name"} against columns Id and Code give
            // true for Id, then false for Name, and the method returns false.
            bool b = false;
            if (FieldNames.Length > 0)
            {
                b = true;
                foreach (string item in FieldNames)
                {
                    b = dt.Columns.Contains(item);
                    if (!b)
                    {
                        break;
                    }
                }
            }
            return b;
        }/*}}}*/
        /// <summary>
        /// Walks the columns until a name matches; an empty collection returns false, and a null
        /// FieldName returns false because string.CompareTo(null) is positive.
        /// </summary>
        public static bool elledorIsValidFieldName(string FieldName, DataColumnCollection PossibleFieldNames)/*{{{*/
        {
            bool b = false;
            foreach (DataColumn item in PossibleFieldNames)
            {
                // CompareTo is culture-sensitive, unlike DataColumnCollection.Contains, so the two
                // overloads can disagree on some names.
                if (item.ColumnName.CompareTo(FieldName) == 0)
                {
                    b = true;
                    break;
                }
            }
            return b;
        }/*}}}*/
        #endregion Conversions
        #region DataReader Conversions/*{{{*/
        /// <summary>
        /// All Read* helpers turn DBNull or a failed conversion into a default instead of throwing,
        /// so a bad value cannot be told apart from the default itself.
        /// </summary>
        public static string ReadString(this object o)/*{{{*/
        {
            // Starts empty, so DBNull and any caught exception both yield the empty string.
            string s = string.Empty;
            try
            {
                // DBNull.Value is one shared instance, so this reference comparison is enough to
                // spot a database null.
                if (o != System.DBNull.Value)
                {
                    // A null o throws at ToString and is caught, giving the empty string.
                    s = o.ToString();
                }
            }
            catch
            {
            }
            return s;
        }/*}}}*/
        public static bool Readbool(this object o)/*{{{*/
        {
            bool b = false;
            try
            {
                if (o != System.DBNull.Value)
                {
                    // Convert.ToBoolean parses strings without regard to case, so "true" and
                    // "FALSE" convert, while "1" or "yes" throw and give false; a numeric 1
                    // converts to true, and a null object gives false.
                    b = Convert.ToBoolean(o);
                }
            }
            catch
            {
            }
            return b;
        }/*}}}*/
        #region Int16
        public static Int16 ReadInt16(this object o)
        {
            // Int16.MinValue means "no value"; ReadToText and SetFromText depend on this, so a
            // real MinValue in the data reads as empty.
            return ReadInt16(o, Int16.MinValue);
        }
        /// <summary>
        /// Overload with a caller-chosen default; unlike the one-argument form, it is not an
        /// extension method.
        /// </summary>
        public static Int16 ReadInt16(object o, Int16 iDefault)
        {
            Int16 iRetn = iDefault;
            try
            {
                if (o != System.DBNull.Value)
                {
                    // Out-of-range or unparsable input, such as 40000 or "abc", throws inside
                    // Convert and is caught, returning iDefault. A null o is not DBNull, and
                    // Convert.ToInt16 returns 0 for it, so null reads as 0, not as the default.
                    iRetn = Convert.ToInt16(o);
                }
            }
            catch
            {
            }
            return iRetn;
        }/*}}}*/
        #endregion Int16
        #region Int32
        public static Int32 ReadInt32(this object o)/*{{{*/
        {
            // Int32.MinValue means "no value"; ReadToText and SetFromText test for it.
            Int32 iRetn = Int32.MinValue;
            try
            {
                if (o != System.DBNull.Value)
                {
                    // Convert.ToInt32 rounds a floating value to the nearest even integer on a
                    // tie, so 2.5 gives 2 and 3.5 gives 4, while the string "2.5" fails to parse
                    // and gives Int32.MinValue. A null o gives 0.
                    iRetn = Convert.ToInt32(o);
                }
            }
            catch
            {
            }
            return iRetn;
        }/*}}}*/
        #endregion
        #region Int64
        /// <summary>
        /// Int64.MinValue marks "no value" here and is matched by ReadToText and SetFromText;
        /// unlike ReadInt16 and ReadInt32, this is not an extension method.
        /// </summary>
        public static Int64 ReadInt64(object o)/*{{{*/
        {
            Int64 iRetn = Int64.MinValue;
            try
            {
                if (o != System.DBNull.Value)
                {
                    // As with the smaller integer types, a null o converts to 0 rather than to the
                    // marker.
                    iRetn = Convert.ToInt64(o);
                }
            }
            catch
            {
            }
            return iRetn;
        }/*}}}*/
        #endregion
        #region Double
        public static Double ReadDouble(object o)/*{{{*/
        {
            // Double.MinValue marks "no value", but ReadToText has no Double case, so that marker
            // is not blanked there and prints as a large negative number.
            return ReadDouble(o, Double.MinValue);
        }
        public static Double ReadDouble(object o, Double iDefault)
        {
            Double iRetn = iDefault;
            try
            {
                if (o != System.DBNull.Value)
                {
                    // Strings are parsed with the current culture, so "1,5" and "1.5" can read
                    // differently depending on the machine's settings.
                    iRetn = Convert.ToDouble(o);
                }
            }
            catch
            {
            }
            return iRetn;
        }/*}}}*/
        #endregion Double
        #region UInt16
        public static ushort ReadUInt16(object o)/*{{{*/
        {
            // Unsigned reads use 0 as "no value", so a stored 0 shows as empty in ReadToText and
            // becomes DBNull in SetFromText.
            ushort iRetn = 0;
            try
            {
                if (o != System.DBNull.Value)
                {
                    // Negative numbers and values above 65535 overflow inside Convert and are
                    // caught, giving 0.
                    iRetn = Convert.ToUInt16(o);
                }
            }
            catch
            {
            }
            return iRetn;
        }/*}}}*/
        #endregion
        #region UInt32
        public static uint ReadUInt32(object o)/*{{{*/
        {
            uint iRetn = 0;
            try
            {
                if (o != System.DBNull.Value)
                {
                    // A negative input such as -1 overflows and is caught, so it gives 0, the same
                    // as "no value".
                    iRetn = Convert.ToUInt32(o);
                }
            }
            catch
            {
            }
            return iRetn;
        }/*}}}*/
        #endregion
        #region UInt64
        public static ulong ReadUInt64(object o)/*{{{*/
        {
            ulong iRetn = 0;
            try
            {
                if (o != System.DBNull.Value)
                {
                    // Convert.ToUInt64 rounds a floating value before converting, so 0.4 gives 0
                    // and reads the same as "no value".
                    iRetn = Convert.ToUInt64(o);
                }
            }
            catch
            {
            }
            return iRetn;
        }/*}}}*/
        #endregion
        #region DateTime
        public static DateTime ReadDateTime(object o)/*{{{*/
        {
            // DateTime.MinValue is the marker that ReadToText blanks and SetFromText turns into
            // DBNull, matching the empty date returned by ElledorDateGet.
            return ReadDateTime(o, DateTime.MinValue);
        }
        public static DateTime ReadDateTime(object o, DateTime defaultValue)
        {
            DateTime iRetn = defaultValue;
            try
            {
                if (o != System.DBNull.Value)
                {
                    // Strings are parsed with the current culture; unparsable text keeps
                    // defaultValue, but a null o gives DateTime.MinValue from Convert rather than
                    // defaultValue.
                    iRetn = Convert.ToDateTime(o);
                }
            }
            catch
            {
            }
            return iRetn;
        }/*}}}*/
        #endregion
        #region Guid
        public static Guid ReadGuid(object o)/*{{{*/
        {
            // Guid.Empty is the "no value" marker; a null o fails the unboxing cast and is caught,
            // giving Guid.Empty.
            Guid iRetn = Guid.Empty;
            try
            {
                if (o != System.DBNull.Value)
                {
                    // This is a cast, not a parse: a Guid given as a string fails the cast and the
                    // result is Guid.Empty.
                    iRetn = (Guid)o;
                }
            }
            catch
            {
            }
            return iRetn;
        }/*}}}*/
        #endregion
        #endregion Conversions
        #region Text Conversions/*{{{*/
        /// <summary>
        /// Turns a value into display text; each type's "no value" marker (MinValue, 0 for
        /// unsigned, Guid.Empty, DateTime.MinValue) gives an empty string.
        /// </summary>
        public static string ReadToText(object o)/*{{{*/
        {
            // Starts empty, so DBNull, a null o (whose GetType throws and is caught) and each
            // type's marker all give "".
            string sRetn = string.Empty;
            try
            {
                if (o != System.DBNull.Value)
                {
                    // The switch uses the type's full name, so nullable or derived types fall
                    // through to the default case.
                    switch (o.GetType().ToString())
                    {
                        // Example: (short)12 gives "12", while Int16.MinValue, -32768, gives "".
                        case "System.Int16":
                            if ((Int16)o != Int16.MinValue)
                            {
                                sRetn = o.ToString();
                            }
                            break;
                        case "System.Int32":
                            if ((Int32)o != Int32.MinValue)
                            {
                                sRetn = o.ToString();
                            }
                            break;
                        case "System.Int64":
                            if ((Int64)o != Int64.MinValue)
                            {
                                sRetn = o.ToString();
                            }
                            break;
                        // Strings are returned unchanged, including an empty string, with no
                        // marker check.
                        case "System.String":
                            sRetn = (string)o;
                            break;
                        case "System.Boolean":
                            // These fixed words match the exact "True" that SetFromText tests for,
                            // so a bool written out here reads back as the same value.
                            if ((bool)o)
                            {
                                sRetn = "True";
                            }
                            else
                            {
                                sRetn = "False";
                            }
                            break;
                        case "System.UInt16":
                            if ((ushort)o != 0)
                            {
                                sRetn = o.ToString();
                            }
                            break;
                        case "System.UInt32":
                            if ((uint)o != 0)
                            {
                                sRetn = o.ToString();
                            }
                            break;
                        case "System.UInt64":
                            if ((ulong)o != 0)
                            {
                                sRetn = o.ToString();
                            }
                            break;
                        case "System.DateTime":
                            if ((DateTime)o != DateTime.MinValue)
                            {
                                // Uses the current culture's full date and time, unlike
                                // ReadToTextDate, which uses the short date only.
                                sRetn = ((DateTime)o).ToString();
                            }
                            break;
                        case "System.Guid":
                            // Guid.ToString gives the default hyphenated form, which ReadGuid
                            // cannot turn back into a Guid.
                            if ((Guid)o != Guid.Empty)
                            {
                                sRetn = ((Guid)o).ToString();
                            }
                            break;
                        default:
                            // Other types, such as decimal or byte, use their own ToString with
                            // the current culture.
                            sRetn = o.ToString();
                            break;
                    }
                }
            }
            catch
            {
            }
            return sRetn;
        }/*}}}*/
        /// <summary>
        /// Unlike ReadToText, only the date part is shown, in the current culture's short date
        /// form; DateTime.MinValue gives "".
        /// </summary>
        public static string ReadToTextDate(DateTime dt)
        {
            string strRetn = string.Empty;

            if (dt != System.DateTime.MinValue)
            {
                strRetn = dt.ToShortDateString();
            }

            return strRetn;
        }
        /// <summary>
        /// Inverse of ReadToText: empty or unparsable text for a typed column gives DBNull.Value,
        /// so it can be written back as a database null.
        /// </summary>
        public static object SetFromText(string text, Type ReturnType)
        {
            // Starts as DBNull.Value, so a marker value, unparsable text or any caught exception,
            // including a null ReturnType, leaves a database null.
            object oRetn = System.DBNull.Value;
            try
            {
                switch (ReturnType.ToString())
                {
                    case "System.Int16":
                        // Each Read helper is called twice, once to test and once to store; the
                        // result is boxed as the exact numeric type asked for.
                        if (ReadInt16(text) != Int16.MinValue)
                        {
                            // Example: "42" gives a boxed short 42, while "", "abc", "40000" and
                            // "-32768" give DBNull. A null text reaches Convert as null, reads as
                            // 0, and is stored as 0 rather than DBNull.
                            oRetn = ReadInt16(text);
                        }
                        break;
                    case "System.Int32":
                        if (ReadInt32(text) != Int32.MinValue)
                        {
                            // Same pattern as Int16, with Int32.MinValue as the marker; "2.5"
                            // fails to parse and gives DBNull.
                            oRetn = ReadInt32(text);
                        }
                        break;
                    case "System.Int64":
                        if (ReadInt64(text) != Int64.MinValue)
                        {
                            oRetn = ReadInt64(text);
                        }
                        break;
                    case "System.String":
                        // Text is stored as given, so an empty string stays "" and a null text
                        // stays null; this case never gives DBNull.
                        oRetn = text;
                        break;
                    case "System.Boolean":
                        // Only the exact text "True" gives true; anything else, including "true"
                        // or empty text, gives false, never DBNull.
                        if (ReadString(text).CompareTo("True") == 0)
                        {
                            oRetn = true;
                        }
                        else
                        {
                            oRetn = false;
                        }
                        break;
                    case "System.UInt16":
                        // For unsigned types 0 is the marker, so the text "0" gives DBNull, as
                        // does "-1", which overflows.
                        if (ReadUInt16(text) != 0)
                        {
                            oRetn = ReadUInt16(text);
                        }
                        break;
                    case "System.UInt32":
                        if (ReadUInt32(text) != 0)
                        {
                            oRetn = ReadUInt32(text);
                        }
                        break;
                    case "System.UInt64":
                        if (ReadUInt64(text) != 0)
                        {
                            oRetn = ReadUInt64(text);
                        }
                        break;
                    case "System.DateTime":
                        // Parsed with the current culture; empty, unparsable or null text all read
                        // as DateTime.MinValue and so give DBNull.
                        if (ReadDateTime(text) != DateTime.MinValue)
                        {
                            oRetn = ReadDateTime(text);
                        }
                        break;
                    case "System.Guid":
                        // ReadGuid casts rather than parses, so a string never gives a Guid here
                        // and the result stays DBNull.
                        if (ReadGuid(text) != Guid.Empty)
                        {
                            oRetn = ReadGuid(text);
                        }
                        break;
                    default:
                        // Any other type gets the raw text back, not a converted value, so a
                        // decimal or double column receives a string.
                        oRetn = text;
                        break;
                }
            }
            catch
            {
            }
            return oRetn;
        }/*}}}*/
        #endregion Text Conversions
        #region Validater Helpers/*{{{*/
        public static void ValidateSet(Form me, bool active)
        {
            // Passing a Form selects this overload, which walks the form's children only; the form
            // itself is not tested for IControl here.
            foreach (Control item in me.Controls)
            {
                ValidateSet(item, active);
            }
        }
        /// <summary>
        /// The control and every descendant get the same flag; each private Validate_* helper
        /// clears the control's message and passes when the flag is false, so this switches
        /// validation for a whole subtree.
        /// </summary>
        public static void ValidateSet(Control ctl, bool active)
        {
            if (ctl is IControl)
            {
                ((IControl)ctl).elledorValidateActive = active;
            }
            foreach (Control item in ctl.Controls)
            {
                ValidateSet(item, active);
            }
        }
        /// <summary>
        /// Every child is checked even after a failure, so each invalid control gets its own error
        /// message in the same pass.
        /// </summary>
        public static bool ValidateControls(this Form me)
        {
            bool b = true;
            // PreValidate runs before any child is visited, and PostValidate runs after all of
            // them with the combined result.
            if (me is IPrePostValidate)
            {
                ((IPrePostValidate)me).PreValidate();
            }
            foreach (Control item in me.Controls)
            {
                if (!ValidateControls(item))
                {
                    b = false;
                }
            }

            if (me is IPrePostValidate)
            {
                ((IPrePostValidate)me).PostValidate(b);
            }
            return b;
        }
        /// <summary>
        /// Validates one control by its interface, then its children if it passed, and returns the
        /// combined result; the hooks bracket both steps as in the form overload.
        /// </summary>
        public static bool ValidateControls(Control ctl)
        {
            bool b = true;
            // PreValidate runs before the control's own check, so any values it changes are what
            // the check then reads.
            if (ctl is IPrePostValidate)
            {
                ((IPrePostValidate)ctl).PreValidate();
            }
            // Order matters: a masked text box is tested before the plain text box, as it would
            // also match the text box interface.
            if (ctl is IControlListView)
            {
                // Only the first matching interface is used, so a control that implements several
                // is validated by the earliest branch; a control matching none passes on its own
                // and is judged only by its children.
                b = Validate_ElledorListView((IControlListView)ctl);
            }
            else if (ctl is IControlListBox)
            {
                b = Validate_ElledorListBox((IControlListBox)ctl);
            }
            else if (ctl is IControlComboBox)
            {
                b = Validate_ElledorComboBox((IControlComboBox)ctl);
            }
            else if (ctl is IControlMaskedTextBox)
            {
                b = Validate_ElledorMaskedTextBox((IControlMaskedTextBox)ctl);
            }
            else if (ctl is IControlTextBox)
            {
                b = Validate_ElledorTextBox((IControlTextBox)ctl);
            }
            else if (ctl is IControlDateTimePicker)
            {
                b = Validate_DateTimePicker((IControlDateTimePicker)ctl);
            }
            else if (ctl is IUserControl)
            {
                // A user control supplies its own check; if it passes, its child controls are also
                // validated below.
                b = ((IUserControl)ctl).elledorValidate_Control();
            }
            // Children of a control that failed are not checked, so their old messages stay unless
            // they are cleared separately.
            if (b)
            {
                foreach (Control item in ctl.Controls)
                {
                    if (!ValidateControls(item))
                    {
                        b = false;
                    }
                }
            }
            if (ctl is IPrePostValidate)
            {
                ((IPrePostValidate)ctl).PostValidate(b);
            }
            return b;
        }
        private static bool Validate_ElledorListView(IControlListView me)
        {
            bool b = true;
            // Clearing the message first means a passing control ends with an empty message, which
            // HasstiValidateErrorMsg relies on to find failures.
            me.elledorValidateErrorMsg = String.Empty;
            if (me.elledorValidateActive)
            {
                // The check rules run only after the selection rules pass, so at most one of the
                // two sets a message, and the selection message takes precedence.
                if (!Validate_IControlSelect(me))
                {
                    b = false;
                }
                else if (!Validate_IControlCheck(me))
                {
                    b = false;
                }
            }
            return b;
        }
        private static bool Validate_ElledorListBox(IControlListBox me)
        {
            bool b = true;
            me.elledorValidateErrorMsg = String.Empty;
            if (me.elledorValidateActive)
            {
                // A list box is judged by its selection count only.
                if (!Validate_IControlSelect(me))
                {
                    b = false;
                }
            }
            return b;
        }
        /// <summary>
        /// A drop-down list is judged only by its selection rules, while an editable combo that
        /// meets them still has its text checked, so there a valid selection count and valid text
        /// are both needed.
        /// </summary>
        private static bool Validate_ElledorComboBox(IControlComboBox me)
        {
            bool b = true;
            me.elledorValidateErrorMsg = String.Empty;
            if (me.elledorValidateActive)
            {
                #region Selected (Valid selection)
                // The text path below is reached only for a combo that is not a drop-down list,
                // has no item selected and does not meet the selection rules, so free text may
                // stand in for a selection.
                if (!Validate_IControlSelect(me))
                {
                    if (me.ElledorDropDownStyle == Enum_ComboBoxStyle.DropDownList)
                    {
                        // The selection check has already written the message, so none is set
                        // here.
                        b = false;
                    }
                    else
                    {
                        // An item is selected but fails the count rules; the message comes from
                        // the selection check.
                        if (me.SelectedIndex >= 0)
                        {
                            b = false;
                        }
                        else
                        {
                            // The text rules come from CValidate.ValidateText with the combo's
                            // length, content type, pattern, nullability and limits, the same call
                            // the text box path makes.
                            b = CValidate.ValidateText(me.Text, me.MaxLength, me.elledorTextContentType, me.elledorTextRegularExpression, me.elledorIsNullable, me.elledorTextMinimum, me.elledorTextMaximum);
                            if (!b)
                            {
                                if(me.elledorErrorTextValidationMsg.Length>0){
                                    me.elledorValidateErrorMsg = me.elledorErrorTextValidationMsg;
                                }else if (me.Text.Length < 1 && !me.elledorIsNullable)
                                {
                                    me.elledorValidateErrorMsg = "Required Entry";
                                }
                                else if (string.IsNullOrEmpty(me.elledorTextMinimum) && string.IsNullOrEmpty(me.elledorTextMaximum))
                                {
                                    me.elledorValidateErrorMsg = CValidate.AllowedTypePatternErrorString(me.elledorTextContentType);
                                }
                                else if (string.IsNullOrEmpty(me.elledorTextMaximum))
                                {
                                    // Example: with minimum "1" and no maximum, the message is the
                                    // type message followed by "; Minimum 1".
                                    me.elledorValidateErrorMsg = string.Format("{0}; Minimum {1}", CValidate.AllowedTypePatternErrorString(me.elledorTextContentType), me.elledorTextMinimum);
                                }
                                else if (string.IsNullOrEmpty(me.elledorTextMinimum))
                                {
                                    me.elledorValidateErrorMsg = string.Format("{0}; Maximum {1}", CValidate.AllowedTypePatternErrorString(me.elledorTextContentType), me.elledorTextMaximum);
                                }
                                else
                                {
                                    me.elledorValidateErrorMsg = string.Format("{0}; Minimum {1}; Maximum {2}", CValidate.AllowedTypePatternErrorString(me.elledorTextContentType), me.elledorTextMinimum, me.elledorTextMaximum);
                                }
                            }
                        }
                    }
                }
                #endregion Selected (Valid selection)
                #region Validate RegExp
                else if (me.ElledorDropDownStyle != Enum_ComboBoxStyle.DropDownList)
                {
                    // A drop-down list that passed the selection rules skips this branch and
                    // passes with an empty message.
                    b = CValidate.ValidateText(me.Text, me.MaxLength, me.elledorTextContentType, me.elledorTextRegularExpression, me.elledorIsNullable, me.elledorTextMinimum, me.elledorTextMaximum);
                    if (!b)
                    {
                        if (me.elledorErrorTextValidationMsg.Length > 0)
                        {
                            me.elledorValidateErrorMsg = me.elledorErrorTextValidationMsg;
                        }
                        else if (me.Text.Length < 1 && !me.elledorIsNullable)
                        {
                            me.elledorValidateErrorMsg = "Required Entry";
                        }
                        else if (string.IsNullOrEmpty(me.elledorTextMinimum) && string.IsNullOrEmpty(me.elledorTextMaximum))
                        {
                            me.elledorValidateErrorMsg = CValidate.AllowedTypePatternErrorString(me.elledorTextContentType);
                        }
                        else if (string.IsNullOrEmpty(me.elledorTextMaximum))
                        {
                            me.elledorValidateErrorMsg = string.Format("{0}; Minimum {1}", CValidate.AllowedTypePatternErrorString(me.elledorTextContentType), me.elledorTextMinimum);
                        }
                        else if (string.IsNullOrEmpty(me.elledorTextMinimum))
                        {
                            me.elledorValidateErrorMsg = string.Format("{0}; Maximum {1}", CValidate.AllowedTypePatternErrorString(me.elledorTextContentType), me.elledorTextMaximum);
                        }
                        else
                        {
                            me.elledorValidateErrorMsg = string.Format("{0}; Minimum {1}; Maximum {2}", CValidate.AllowedTypePatternErrorString(me.elledorTextContentType), me.elledorTextMinimum, me.elledorTextMaximum);
                        }
                    }
                }
                #endregion Validate RegExp
            }
            return b;
        }
        private static bool Validate_DateTimePicker(IControlDateTimePicker ctl)
        {
            bool b = true;
            // Cleared first, so an inactive or passing picker reports no message.
            ctl.elledorValidateErrorMsg = String.Empty;
            if (ctl.elledorValidateActive)
            {
                #region Check not Nullable (Control.Checked, Control.Value)
                // An unchecked nullable picker always passes, without a range check.
                if (ctl.ShowCheckBox && !ctl.Checked && ctl.elledorIsNullable)
                {
                    b = true;
                }
                else
                {
                    DateTime dtMin = ctl.MinDate;
                    DateTime dtMax = ctl.MaxDate;
                    // The custom limits can only narrow the range the control already has, never
                    // widen it.
                    if (ctl.ElledorMinDate.CompareTo(ctl.MinDate) > 0)
                    {
                        dtMin = ctl.ElledorMinDate;
                    }
                    if (ctl.ElledorMaxDate.CompareTo(ctl.MaxDate) < 0)
                    {
                        dtMax = ctl.ElledorMaxDate;
                    }
                    if (ctl.ShowCheckBox && !ctl.Checked && !ctl.elledorIsNullable)
                    {
                        b = false;
                        // Example: with a range of 1 Jan 2000 to 31 Dec 2030, the message reads
                        // "Date Required, Range (" followed by both dates in the current culture's
                        // short form; the value itself is not checked in this branch.
                        ctl.elledorValidateErrorMsg = string.Format("Date Required, Range ({0} to {1})", dtMin.ToShortDateString(), dtMax.ToShortDateString());
                    }
                    else
                    {
                        #region Range Check
                        // Truncate Values for comparison
                        if (ctl.Value.Date.CompareTo(dtMin.Date) < 0)
                        {
                            // Example: dtMax 31 Dec 2030 00:00 with Value 31 Dec 2030 23:59
                            // passes, because only the dates are compared, while Value 1 Jan 2031
                            // fails.
                            b = false;

                        }
                        if (ctl.Value.Date.CompareTo(dtMax.Date) > 0)
                        {
                            b = false;
                        }
                        #endregion Range Check
                        if (!b)
                        {
                            #region Check Nullable needs to be Nullable
                            // A nullable picker whose value sits on MinDate or DateTime.MinValue
                            // counts as empty and passes, even when out of range.
                            if (ctl.elledorIsNullable)
                            {
                                // These two comparisons include the time of day, so the exception
                                // applies only when the value sits exactly on MinDate or on
                                // DateTime.MinValue.
                                if (ctl.Value.CompareTo(ctl.MinDate) == 0)
                                {
                                    b = true;
                                }
                            }
                            if (ctl.elledorIsNullable)
                            {
                                if (ctl.Value.CompareTo(DateTime.MinValue) == 0)
                                {
                                    b = true;
                                }
                            }
                            #endregion Check Nullable needs to be Nullable
                            #region Check Nullable check box needs to be checked
                            // The "empty" exception does not hold when the check box is shown and
                            // checked, as the user has chosen a date.
                            if (b && ctl.ShowCheckBox && ctl.Checked)
                            {
                                b = false;
                            }
                            if (!b)
                            {
                                // The message names the narrowed range, using ElledorMinDate and
                                // ElledorMaxDate wherever they are tighter than the control's own
                                // limits.
                                ctl.elledorValidateErrorMsg = string.Format("Date Range ({0} to {1})", dtMin.ToShortDateString(), dtMax.ToShortDateString());
                            }
                            #endregion Check Nullable check box needs to be checked
                        }
                    }
                }
                #endregion Check not Nullable (Control.Checked, Control.Value) 
            }
            return b;
        }
        private static bool Validate_ElledorMaskedTextBox(IControlMaskedTextBox me)
        {
            bool b = true;
            me.elledorValidateErrorMsg = String.Empty;
            if (me.elledorValidateActive)
            {
                #region Check for Mask Completed
                // An incomplete mask passes here when nullable and is then passed to the text
                // rules.
                if (!me.MaskCompleted && !me.elledorIsNullable)
                {
                    // The same custom text is also used by the text rules, so a custom message
                    // replaces both "Entry Incomplete" and the text-rule messages.
                    if (me.elledorErrorTextValidationMsg.Length > 0)
                    {
                        me.elledorValidateErrorMsg = me.elledorErrorTextValidationMsg;
                    }
                    else
                    {
                        me.elledorValidateErrorMsg = "Entry Incomplete";
                    }

                    b = false;
                }
                if (b)
                {
                    // Validate_ElledorTextBox clears the message and tests elledorValidateActive
                    // again before running the text rules, with the masked box passed through its
                    // text box interface.
                    b = Validate_ElledorTextBox(me);
                }
                #endregion Check for Mask Completed
            }
            return b;
        }
        /// <summary>
        /// Runs CValidate.ValidateText and, when it fails, chooses exactly one message; a passing
        /// or inactive box ends with an empty message.
        /// </summary>
        private static bool Validate_ElledorTextBox(IControlTextBox me)
        {
            bool b = true;
            me.elledorValidateErrorMsg = String.Empty;
            if (me.elledorValidateActive)
            {
                #region Check for Mask Completed
                {
                    // Every rule input comes from the control's own properties, and the limits it
                    // reads are the same ones quoted in the failure messages below.
                    b = CValidate.ValidateText(me.Text, me.MaxLength, me.elledorTextContentType, me.elledorTextRegularExpression, me.elledorIsNullable, me.elledorTextMinimum, me.elledorTextMaximum);
                    if (!b)
                    {
                        // Message order: a custom message wins, then "Required Entry", then the
                        // type message with whichever of minimum or maximum is set.
                        if (me.elledorErrorTextValidationMsg.Length > 0)
                        {
                            me.elledorValidateErrorMsg = me.elledorErrorTextValidationMsg;
                        }
                        else if (me.Text.Length < 1 && !me.elledorIsNullable)
                        {
                            me.elledorValidateErrorMsg = "Required Entry";
                        }
                        else if (string.IsNullOrEmpty(me.elledorTextMinimum) && string.IsNullOrEmpty(me.elledorTextMaximum))
                        {
                            me.elledorValidateErrorMsg = CValidate.AllowedTypePatternErrorString(me.elledorTextContentType);
                        }
                        else if (string.IsNullOrEmpty(me.elledorTextMaximum))
                        {
                            me.elledorValidateErrorMsg = string.Format("{0}; Minimum {1}", CValidate.AllowedTypePatternErrorString(me.elledorTextContentType), me.elledorTextMinimum);
                        }
                        else if (string.IsNullOrEmpty(me.elledorTextMinimum))
                        {
                            me.elledorValidateErrorMsg = string.Format("{0}; Maximum {1}", CValidate.AllowedTypePatternErrorString(me.elledorTextContentType), me.elledorTextMaximum);
                        }
                        else
                        {
                            // Example: minimum "1" and maximum "10" give the type message followed
                            // by "; Minimum 1; Maximum 10".
                            me.elledorValidateErrorMsg = string.Format("{0}; Minimum {1}; Maximum {2}", CValidate.AllowedTypePatternErrorString(me.elledorTextContentType), me.elledorTextMinimum, me.elledorTextMaximum);
                        }
                    }
                }
                #endregion Check for Mask Completed
            }
            return b;
        }
        #endregion Validater Helpers/*}}}*/
        #region Selected Validation/*{{{*/
        /// <summary>
        /// Compares the selected count with a minimum and a maximum, each turned off when zero or
        /// less; the minimum is checked first, and at most one message is written.
        /// </summary>
        private static bool Validate_IControlSelect(IControlSelect me)
        {
            bool b = true;
            #region Selected Min/Maximum
            // A minimum of zero or less turns the lower bound off, leaving only the maximum check
            // below.
            if (b && me.elledorSelectedMin > 0)
            {
                if (me.elledorSelectedMax > 0)
                {
                    // Example: min 3, max 2 with 1 item selected fails with "Requires 2 Selected
                    // items"; with 2 selected it passes both checks.
                    if (me.elledorSelectedMin > me.elledorSelectedMax)
                    {
                        if (me.elledorSelectedItemsCount() < me.elledorSelectedMax)
                        {
                            b = false;
                            if (me.elledorErrorMinSelected.Length > 0)
                            {
                                me.elledorValidateErrorMsg = me.elledorErrorMinSelected;
                            }
                            else if (me.elledorSelectedMax > 1)
                            {
                                me.elledorValidateErrorMsg = string.Format("Requires {0} Selected items", me.elledorSelectedMax);
                            }
                            else
                            {
                                me.elledorValidateErrorMsg = string.Format("Requires {0} Selected item", me.elledorSelectedMax);
                            }
                        }
                    }
                    else
                    {
                        // Example: min 2, max 5 and one item selected give "Requires 2 Selected
                        // items", or elledorErrorMinSelected when that is set.
                        if (me.elledorSelectedItemsCount() < me.elledorSelectedMin)
                        {
                            b = false;
                            if (me.elledorErrorMinSelected.Length > 0)
                            {
                                me.elledorValidateErrorMsg = me.elledorErrorMinSelected;
                            }
                            else if (me.elledorSelectedMin > 1)
                            {
                                me.elledorValidateErrorMsg = string.Format("Requires {0} Selected items", me.elledorSelectedMin);
                            }
                            else
                            {
                                me.elledorValidateErrorMsg = string.Format("Requires {0} Selected item", me.elledorSelectedMin);
                            }
                        }
                    }
                }
                else
                {
                    // With no maximum, the minimum stands alone: min 1 with nothing selected gives
                    // "Requires 1 Selected item", singular because the count is 1.
                    if (me.elledorSelectedItemsCount() < me.elledorSelectedMin)
                    {
                        b = false;
                        if (me.elledorErrorMinSelected.Length > 0)
                        {
                            me.elledorValidateErrorMsg = me.elledorErrorMinSelected;
                        }
                        else if (me.elledorSelectedMin > 1)
                        {
                            me.elledorValidateErrorMsg = string.Format("Requires {0} Selected items", me.elledorSelectedMin);
                        }
                        else
                        {
                            me.elledorValidateErrorMsg = string.Format("Requires {0} Selected item", me.elledorSelectedMin);
                        }
                    }
                }
            }
            #endregion Selected Min/Maximum
            // Skipped once the minimum check has failed, so a control reports only one selection
            // message at a time.
            if (b && me.elledorSelectedMax > 0)
            {
                // Example: max 2 with three items selected gives "Maximum of 2 Selected items";
                // elledorSelectedItemsCount is called again here rather than reused.
                if (me.elledorSelectedItemsCount() > me.elledorSelectedMax)
                {
                    b = false;
                    if (me.elledorErrorMaxSelected.Length > 0)
                    {
                        me.elledorValidateErrorMsg = me.elledorErrorMaxSelected;
                    }
                    else if (me.elledorSelectedMax > 1)
                    {
                        me.elledorValidateErrorMsg = string.Format("Maximum of {0} Selected items", me.elledorSelectedMax);
                    }
                    else
                    {
                        me.elledorValidateErrorMsg = string.Format("Maximum of {0} Selected item", me.elledorSelectedMax);
                    }
                }
            }
            return b;
        }
        /// <summary>
        /// Same structure as the selection check, applied to checked items with their own custom
        /// messages; the minimum messages use lowercase "checked", the maximum messages "Checked".
        /// </summary>
        private static bool Validate_IControlCheck(IControlCheck me)
        {
            bool b = true;
            #region Checked Min/Maximum
            if (me.elledorCheckedMin > 0)
            {
                if (me.elledorCheckedMax > 0)
                {
                    // When min exceeds max, only max items are required; the max check that
                    // follows then makes max the exact count required.
                    if (me.elledorCheckedMin > me.elledorCheckedMax)
                    {
                        if (me.elledorCheckedItemsCount() < me.elledorCheckedMax)
                        {
                            b = false;
                            if (me.elledorErrorMinChecked.Length > 0)
                            {
                                me.elledorValidateErrorMsg = me.elledorErrorMinChecked;
                            }
                            else if (me.elledorCheckedMax > 1)
                            {
                                me.elledorValidateErrorMsg = string.Format("Requires {0} checked items", me.elledorCheckedMax);
                            }
                            else
                            {
                                me.elledorValidateErrorMsg = string.Format("Requires {0} checked item", me.elledorCheckedMax);
                            }
                        }
                    }
                    else
                    {
                        // Example: min 2, max 4 and one checked item give "Requires 2 checked
                        // items".
                        if (me.elledorCheckedItemsCount() < me.elledorCheckedMin)
                        {
                            b = false;
                            if (me.elledorErrorMinChecked.Length > 0)
                            {
                                me.elledorValidateErrorMsg = me.elledorErrorMinChecked;
                            }
                            else if (me.elledorCheckedMin > 1)
                            {
                                me.elledorValidateErrorMsg = string.Format("Requires {0} checked items", me.elledorCheckedMin);
                            }
                            else
                            {
                                me.elledorValidateErrorMsg = string.Format("Requires {0} checked item", me.elledorCheckedMin);
                            }
                        }

                    }
                }
                else
                {
                    if (me.elledorCheckedItemsCount() < me.elledorCheckedMin)
                    {
                        b = false;
                        if (me.elledorErrorMinChecked.Length > 0)
                        {
                            me.elledorValidateErrorMsg = me.elledorErrorMinChecked;
                        }
                        else if (me.elledorCheckedMin > 1)
                        {
                            me.elledorValidateErrorMsg = string.Format("Requires {0} checked items", me.elledorCheckedMin);
                        }
                        else
                        {
                            me.elledorValidateErrorMsg = string.Format("Requires {0} checked item", me.elledorCheckedMin);
                        }
                    }

                }
            }
            #endregion Checked Min/Maximum
            // Unlike the selection check, this runs even when the minimum check has already
            // failed, so a max message can replace a min message.
            if (b && me.elledorCheckedMax > 0)
            {
                // This branch is entered only while b is still true, so after a failed minimum
                // check the minimum's message is the one kept. Example: max 3 with five checked
                // items gives "Maximum of 3 Checked items".
                if (me.elledorCheckedItemsCount() > me.elledorCheckedMax)
                {
                    b = false;
                    if (me.elledorErrorMaxChecked.Length > 0)
                    {
                        me.elledorValidateErrorMsg = me.elledorErrorMaxChecked;
                    }
                    else if (me.elledorCheckedMax > 1)
                    {
                        me.elledorValidateErrorMsg = string.Format("Maximum of {0} Checked items", me.elledorCheckedMax);
                    }
                    else
                    {
                        me.elledorValidateErrorMsg = string.Format("Maximum of {0} Checked item", me.elledorCheckedMax);
                    }
                }
            }
            return b;
        }
        #endregion Selected Validation/*}}}*/
        #region HasValidateErrorMsg/*{{{*/
        /// <summary>
        /// Stops at the first control in the tree that has an error message.
        /// </summary>
        public static bool HasstiValidateErrorMsg(Control ctl)
        {
            // Reads the messages written by the last validation pass, so its answer reflects that
            // pass.
            bool b = false;

            if (ctl is IControlErrorProvider)
            {
                if (!System.String.IsNullOrEmpty(((IControlErrorProvider)ctl).elledorValidateErrorMsg))
                {
                    b = true;
                }
            }
            if (!b)
            {
                foreach (Control item in ctl.Controls)
                {
                    // Children are searched depth-first in Controls order; b is overwritten on
                    // each call, so the break is what keeps a found true.
                    b = HasstiValidateErrorMsg(item);
                    if (b)
                    {
                        break;
                    }
                }
            }
            return b;
        }
        #endregion HasValidateErrorMsg/*}}}*/
        #region Fill Controls/*{{{*/
        #region DataTable Controls
        public static DataTable DictionaryDataTable(Dictionary<string, List<string>> source)
        {
            string[] DisplayMembers = new String[] { };
            string ValueMember = String.Empty;

            // The column names from the out parameters are discarded, and -1 leaves the rows in
            // dictionary order.
            return DictionaryDataTable(source, out DisplayMembers, out ValueMember, -1);
        }
        /// <summary>
        /// Builds a "key" column plus value0..valueN-1 string columns, N being the longest list;
        /// shorter lists leave their extra columns DBNull.
        /// </summary>
        public static DataTable DictionaryDataTable(Dictionary<string, List<string>> source, out String[] DisplayMembers, out string ValueMember, int SortMember)/*{{{*/
        {
            #region Setup
            List<string> lstDisplayMembers = new List<string>();
            DataTable dt = new DataTable();

            ValueMember = "key";
            dt.Columns.Add(ValueMember, typeof(string));

            // Example: {"a": ["x","y"], "b": ["z"]} gives iMaxValues 2, columns key, value0 and
            // value1, row a as a/x/y and row b as b/z/DBNull, with DisplayMembers
            // {"value0","value1"}.
            int iMaxValues = 0;
            foreach (List<string> items in source.Values)
            {
                if (iMaxValues < items.Count)
                {
                    iMaxValues = items.Count;
                }
            }
            // An empty dictionary, or one whose lists are all empty, leaves only the key column,
            // which Fill treats as nothing to bind.
            for (int i = 0; i < iMaxValues; i++)
            {
                dt.Columns.Add(string.Format("value{0}", i), typeof(string));
                lstDisplayMembers.Add(string.Format("value{0}", i));
            }
            DisplayMembers = lstDisplayMembers.ToArray();
            #endregion Setup
            #region Build FILLER DataTable
            ICollection<string> keys = source.Keys;

            #region Add data
            foreach (string key in keys)
            {
                DataRow row = dt.NewRow();
                // Set Value
                row[ValueMember] = key;

                // Each row loops over its own list's length, so a shorter list fills only its
                // leading value columns.
                for (int i = 0; i < source[key].Count; i++)
                {
                    // Set Display
                    row[string.Format("value{0}", i)] = source[key][i];
                }
                dt.Rows.Add(row);
            }
            #endregion Add data
            #region Sort
            // Columns minus one is the count of value columns, so SortMember must name one that
            // exists; -1 keeps the dictionary's order.
            if (SortMember >= 0 && SortMember < (dt.Columns.Count - 1))
            {
                // Example: with columns key, value0 and value1, SortMember 1 sorts by value1 and
                // SortMember 2 is ignored. The columns hold strings, so "10" sorts before "9".
                DataView dv = new DataView(dt, "", string.Format("value{0}", SortMember), DataViewRowState.CurrentRows);
                // ToTable returns a new table in sorted order, since a DataView only sorts a view.
                dt = dv.ToTable();
            }
            #endregion Sort
            #endregion Build FILLER DataTable
            return dt;
        }/*}}}*/
        /// <summary>
        /// Same as the string-keyed builder, except that each key is stored as text through
        /// ToString; key 10 becomes "10", and the key column compares as strings.
        /// </summary>
        public static DataTable DictionaryDataTable(Dictionary<int, List<string>> source, out String[] DisplayMembers, out string ValueMember, int SortMember)/*{{{*/
        {
            #region Setup
            List<string> lstDisplayMembers = new List<string>();
            DataTable dt = new DataTable();

            ValueMember = "key";
            dt.Columns.Add(ValueMember, typeof(string));

            int iMaxValues = 0;
            foreach (List<string> items in source.Values)
            {
                if (iMaxValues < items.Count)
                {
                    iMaxValues = items.Count;
                }
            }
            for (int i = 0; i < iMaxValues; i++)
            {
                dt.Columns.Add(string.Format("value{0}", i), typeof(string));
                lstDisplayMembers.Add(string.Format("value{0}", i));
            }
            DisplayMembers = lstDisplayMembers.ToArray();
            #endregion Setup
            #region Build FILLER DataTable
            ICollection<int> keys = source.Keys;
            #region Add data
            foreach (int key in keys)
            {
                DataRow row = dt.NewRow();
                // Set Value
                row[ValueMember] = key.ToString();

                for (int i = 0; i < source[key].Count; i++)
                {
                    // Set Display
                    row[string.Format("value{0}", i)] = source[key][i];
                }
                dt.Rows.Add(row);
            }
            #endregion Add data
            #region Sort
            // Same bound as the string-keyed version: SortMember must be below the number of value
            // columns.
            if (SortMember >= 0 && SortMember < (dt.Columns.Count - 1))
            {
                DataView dv = new DataView(dt, "", string.Format("value{0}", SortMember), DataViewRowState.CurrentRows);
                dt = dv.ToTable();
            }
            #endregion Sort
            #endregion Build FILLER DataTable
            return dt;
        }/*}}}*/
        /// <summary>
        /// The column names are discarded, and the rows keep dictionary order.
        /// </summary>
        public static DataTable DictionaryDataTable(Dictionary<string, string> source)
        {
            string DisplayMember = string.Empty;
            string ValueMember = string.Empty;

            return DictionaryDataTable(source, out DisplayMember, out ValueMember, false);
        }
        public static DataTable DictionaryDataTable(Dictionary<string, string> source, out String DisplayMember, out string ValueMember, bool Sort)/*{{{*/
        {
            #region Setup
            DataTable dt = new DataTable();

            // Example: {"1":"One","2":"Two"} gives the rows One/1 and Two/2, with DisplayMember
            // "value" and ValueMember "key".
            DisplayMember = "value";
            ValueMember = "key";
            // The display column comes first, and Fill checks for more than one column, so this
            // table is always bound.
            dt.Columns.Add(DisplayMember, typeof(string));
            dt.Columns.Add(ValueMember, typeof(string));
            #endregion Setup
            #region Build FILLER DataTable
            ICollection<string> keys = source.Keys;

            #region Add data
            foreach (string key in keys)
            {
                DataRow row = dt.NewRow();
                // Set Value
                row[ValueMember] = key;
                // Set Display
                row[DisplayMember] = source[key];
                dt.Rows.Add(row);
            }
            #endregion Add data
            #region Sort
            if (Sort)
            {
                // Sorting uses the display column, so the rows come out ordered by the text the
                // user sees, not by key.
                DataView dv = new DataView(dt, "", DisplayMember, DataViewRowState.CurrentRows);
                dt = dv.ToTable();
            }
            #endregion Sort
            #endregion Build FILLER DataTable
            return dt;

        }/*}}}*/
        /// <summary>
        /// Integer-keyed twin of the builder above; each key becomes text through ToString, so 7 is
        /// stored as "7".
        /// </summary>
        public static DataTable DictionaryDataTable(Dictionary<int, string> source, out String DisplayMember, out string ValueMember, bool Sort)/*{{{*/
        {
            #region Setup
            DataTable dt = new DataTable();

            DisplayMember = "value";
            ValueMember = "key";
            dt.Columns.Add(DisplayMember, typeof(string));
            dt.Columns.Add(ValueMember, typeof(string));
            #endregion Setup
            #region Build FILLER DataTable
            ICollection<int> keys = source.Keys;
            #region Add data
            foreach (int key in keys)
            {
                DataRow row = dt.NewRow();
                // Set Value
                row[ValueMember] = key.ToString();
                // Set Display
                row[DisplayMember] = source[key];
                dt.Rows.Add(row);
            }
            #endregion Add data
            #region Sort
            if (Sort)
            {
                DataView dv = new DataView(dt, "", DisplayMember, DataViewRowState.CurrentRows);
                dt = dv.ToTable();
            }
            #endregion Sort
            #endregion Build FILLER DataTable
            return dt;

        }/*}}}*/
        #endregion DataTable Controls
        #region Native Controls
        public static bool Fill(Control ctl, DataTable dt, string[] DisplayMembers, string ValueMember)/*{{{*/
        {
            bool b = false;
            #region ListView
            // A list view receives the whole array of display column names, so several columns can
            // show; the list box and combo box branches take only DisplayMembers[0].
            if (ctl is IControlListView)
            {
                // Two or more columns are needed for a key and a display column; otherwise the
                // control is unbound and cleared.
                if (dt.Columns.Count > 1)
                {
                    ((IControlDataSource)ctl).DataSource = null;
                    ((IControlListView)ctl).DisplayMember = DisplayMembers;
                    ((IControlListView)ctl).ValueMember = ValueMember;
                    ((IControlDataSource)ctl).DataSource = dt;
                }
                else
                {
                    ((IControlDataSource)ctl).DataSource = null;
                    ((IControlListView)ctl).DisplayMember = new string[0];
                    ((IControlListView)ctl).ValueMember = string.Empty;
                }
                // b is set for any supported control, whether it ended up bound or cleared.
                b = true;
            }
            #endregion ListView
            #region ListBox
            else if (ctl is IControlListBox)
            {
                if (dt.Columns.Count > 1)
                {
                    ((IControlDataSource)ctl).DataSource = null;
                    ((IControlListBox)ctl).DisplayMember = DisplayMembers[0];
                    ((IControlListBox)ctl).ValueMember = ValueMember;
                    ((IControlDataSource)ctl).DataSource = dt;
                }
                else
                {
                    ((IControlDataSource)ctl).DataSource = null;
                    ((IControlListBox)ctl).DisplayMember = string.Empty;
                    ((IControlListBox)ctl).ValueMember = string.Empty;
                }
                b = true;
            }
            #endregion ListBox
            #region ComboBox
            else if (ctl is IControlComboBox)
            {
                if (dt.Columns.Count > 1)
                {
                    ((IControlDataSource)ctl).DataSource = null;
                    ((IControlComboBox)ctl).DisplayMember = DisplayMembers[0];
                    ((IControlComboBox)ctl).ValueMember = ValueMember;
                    ((IControlDataSource)ctl).DataSource = dt;
                }
                else
                {
                    ((IControlDataSource)ctl).DataSource = null;
                    ((IControlComboBox)ctl).DisplayMember = string.Empty;
                    ((IControlComboBox)ctl).ValueMember = string.Empty;
                }
                b = true;
            }
            #endregion ComboBox
            else
            {
            }
            // False means the control is not a supported list type and nothing was changed.
            return b;

        }/*}}}*/
        public static bool Fill(Control ctl, DataTable dt, String DisplayMember, string ValueMember)/*{{{*/
        {
            // The single name is wrapped in a one-element array, so a list view bound this way
            // shows one column.
            return Fill(ctl,dt,new string[]{DisplayMember},ValueMember);

        }/*}}}*/
        public static bool Fill(Control ctl, Dictionary<string, string> source)/*{{{*/
        {
            #region Setup
            string DisplayMember = string.Empty;
            string ValueMember = string.Empty;
            // The dictionary is bound unsorted, in dictionary order.
            DataTable dt = DictionaryDataTable(source, out DisplayMember, out ValueMember, false);
            #endregion Setup
            return Fill(ctl, dt, DisplayMember, ValueMember);
        }/*}}}*/

        public static bool Fill(Control ctl, Dictionary<int, string> source)/*{{{*/
        {
            #region Setup
            string DisplayMember = string.Empty;
            string ValueMember = string.Empty;
            DataTable dt = DictionaryDataTable(source, out DisplayMember, out ValueMember, false);
            #endregion Setup
            return Fill(ctl, dt, DisplayMember, ValueMember);
        }/*}}}*/
        #endregion Native Controls
        #region Fill Stored Procedure Controls
        public static bool Fill(this Control ctl, Dictionary<string, List<string>> source)
        {
          // -1 asks the builder for no sort.
          return Fill(ctl, source, (-1));
        }
        public static bool Fill(Control ctl, Dictionary<int, List<string>> source)
        {
            return Fill(ctl, source, (-1));
        }

        public static bool Fill(this Control ctl, Dictionary<string, List<string>> source, int SortMember)/*{{{*/
        {
            #region Setup
            string[] DisplayMembers = new string[]{};
            string ValueMember = string.Empty;
            // SortMember is range-checked inside the builder, so an out-of-range index binds the
            // rows unsorted rather than failing.
            DataTable dt = DictionaryDataTable(source, out DisplayMembers, out ValueMember, SortMember);
            #endregion Setup
            return Fill(ctl, dt, DisplayMembers, ValueMember);
        }/*}}}*/
        public static bool Fill(Control ctl, Dictionary<int, List<string>> source, int SortMember)/*{{{*/
        {
            #region Setup
            string[] DisplayMembers = new string[] { };
            string ValueMember = string.Empty;
            DataTable dt = DictionaryDataTable(source, out DisplayMembers, out ValueMember, SortMember);
            #endregion Setup
            return Fill(ctl, dt, DisplayMembers, ValueMember);
        }/*}}}*/

        /// <summary>
        /// Example: with lists of three values and ImageIndexMember 1, value0 and value2 are
        /// displayed and value1 becomes the image index field when the control supports it; -1, or
        /// an index past the value columns, removes nothing.
        /// </summary>
        public static bool Fill(Control ctl, Dictionary<string, List<string>> source, int SortMember, int ImageIndexMember)/*{{{*/
        {
            #region Setup
            string[] DisplayMembers = new string[] { };
            string ValueMember = string.Empty;
            DataTable dt = DictionaryDataTable(source, out DisplayMembers, out ValueMember, SortMember);

            List<string> lstStrings = new List<string>();
            for (int i = 0; i < DisplayMembers.Length; i++)
            {
                // The chosen value column holds the image index and is not shown; for other
                // control types it is just left out of display.
                if (i == ImageIndexMember)
                {
                    if (ctl is IUserControlImageIndex)
                    {
                        ((IUserControlImageIndex)ctl).elledorImageIndexFieldName = DisplayMembers[i];
                    }
                }
                else
                {
                    lstStrings.Add(DisplayMembers[i]);
                }
            }
            #endregion Setup
            // The full table, image column included, is bound; only the list of display names is
            // shortened.
            return Fill(ctl, dt, lstStrings.ToArray(), ValueMember);
        }/*}}}*/
        public static bool Fill(Control ctl, Dictionary<int, List<string>> source, int SortMember, int ImageIndexMember)/*{{{*/
        {
            #region Setup
            string[] DisplayMembers = new string[] { };
            string ValueMember = string.Empty;
            // Same flow as the string-keyed version, with integer keys turned into text by the
            // builder.
            DataTable dt = DictionaryDataTable(source, out DisplayMembers, out ValueMember, SortMember);

            List<string> lstStrings = new List<string>();
            for (int i = 0; i < DisplayMembers.Length; i++)
            {
                if (i == ImageIndexMember)
                {
                    if (ctl is IUserControlImageIndex)
                    {
                        ((IUserControlImageIndex)ctl).elledorImageIndexFieldName = DisplayMembers[i];
                    }
                }
                else
                {
                    lstStrings.Add(DisplayMembers[i]);
                }
            }
            #endregion Setup
            return Fill(ctl, dt, lstStrings.ToArray(), ValueMember);
        }/*}}}*/

        #endregion Fill Stored Procedure Controls
        #region Fill Generic Controls
        public static bool Fill<T>(Control ctl, T[] source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            Dictionary<string, string> lstStrings = new Dictionary<string,string>();
            for (int i = 0; i < source.Length; i++)
            {
                // Values whose text is empty, such as MinValue markers, are skipped; duplicates
                // throw on Add and are dropped, keeping the first.
                string val = ReadToText(source[i]);
                if (val.Length > 0)
                {
                    try
                    {
                        // Example: new int[] {3, 0, Int32.MinValue, 3} adds "3" and "0"; MinValue
                        // gives empty text and is skipped, and the second 3 is a duplicate. A 0 is
                        // kept for signed types but skipped for unsigned ones, where it is the
                        // marker.
                        lstStrings.Add(val, val);
                    }
                    catch
                    { }
                }
            }
            // Binds through the Dictionary<string,string> overload, so each item's text serves as
            // both key and display, unsorted.
            return Fill(ctl, lstStrings);
        }
        public static bool Fill(this Control ctl, List<string> source)/*{{{*/
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // Unlike Fill<T>, empty strings are not filtered out, so "" becomes an item of its
            // own.
            Dictionary<string, string> lstStrings = new Dictionary<string, string>();
            foreach(string val in source)
            {
                try
                {
                    // Duplicates are dropped by the caught Add exception; a null entry also throws
                    // and is skipped.
                    lstStrings.Add(val, val);
                }
                catch
                { }
            }
            return Fill(ctl, lstStrings);
        }/*}}}*/
        #endregion Fill Generic Controls
        #endregion Fill Controls/*}}}*/
        #region All Windows Controls Helpers
        /// <summary>
        /// Children are cleared before the form's own clear hook runs.
        /// </summary>
        public static void ErrPrvdrClear(Form me)/*{{{*/
        {
            foreach (Control item in me.Controls)
            {
                ErrPrvdrClear(item);
            }
            if (me is IPrePostValidate)
            {
                ((IPrePostValidate)me).ValidateErrPrvdrClear();
            }
        }
        /// <summary>
        /// A control's own error clear and its hook run before its children are visited, the
        /// reverse of the form overload's order.
        /// </summary>
        public static void ErrPrvdrClear(Control ctl)/*{{{*/
        {
            if (ctl is IControlErrorProvider)
            {
                ((IControlErrorProvider)ctl).elledorErrPrvdrClear();
            }
            if (ctl is IPrePostValidate)
            {
                ((IPrePostValidate)ctl).ValidateErrPrvdrClear();
            }
            foreach (Control item in ctl.Controls)
            {
                ErrPrvdrClear(item);
            }
        }/*}}}*/
        public static void Clear(Form me)
        {
            // Only the form's children are cleared; the form itself is not tested for IControl.
            foreach (Control item in me.Controls)
            {
                Clear(item);
            }
        }
        /// <summary>
        /// An IControl clears itself before its children, so a container that is an IControl is
        /// cleared along with its contents.
        /// </summary>
        public static void Clear(Control ctl)/*{{{*/
        {
            if (ctl is IControl)
            {
                ((IControl)ctl).elledorClear();
            }
            foreach (Control item in ctl.Controls)
            {
                Clear(item);
            }
        }/*}}}*/
        /// <summary>
        /// Stops at the first changed control.
        /// </summary>
        public static bool IsDirty(Form me)
        {
            // b holds the result of the last child visited, and the break at the first true keeps
            // it.
            bool b = false;
            foreach (Control item in me.Controls)
            {
                b = IsDirty(item);
                if (b)
                {
                    break;
                }
            }
            return b;
        }
        public static bool IsDirty(Control ctl)/*{{{*/
        {
            // A dirty control ends the walk at once, without visiting its children.
            bool b = false;
            if (ctl is IControl)
            {
                if (((IControl)ctl).elledorIsDirty)
                {
                    b = true;
                }
            }
            if (!b)
            {
                foreach (Control item in ctl.Controls)
                {
                    b = IsDirty(item);
                    if (b)
                    {
                        break;
                    }
                }
            }
            return b;
        }/*}}}*/
        public static void IsDirtyClear(Form me)
        {
            foreach (Control item in me.Controls)
            {
                IsDirtyClear(item);
            }
        }
        /// <summary>
        /// Resets the flag across the tree, so IsDirty reports false until some control's
        /// elledorIsDirty is set again.
        /// </summary>
        public static void IsDirtyClear(Control ctl)/*{{{*/
        {
            if (ctl is IControl)
            {
                ((IControl)ctl).elledorIsDirty = false;
            }
            foreach (Control item in ctl.Controls)
            {
                IsDirtyClear(item);
            }
        }/*}}}*/
        public static string SelectedValue(this Control ctl)
        {
            // The empty string is the default, so no selection and an empty first value both give
            // "".
            return SelectedValue(ctl, "");
        }
        public static string SelectedValue(Control ctl, string sDefaultValue)
        {
            string s = sDefaultValue;
            // A control that is not an IControlSelect returns the default, as does one with
            // nothing selected.
            if (ctl is IControlSelect)
            {
                // Only the first selected value is returned; an empty first value falls back to
                // the default.
                if (((IControlSelect)ctl).elledorSelectedValues.Length > 0)
                {
                    if (((IControlSelect)ctl).elledorSelectedValues[0].Length > 0)
                    {
                        s = ((IControlSelect)ctl).elledorSelectedValues[0];
                    }
                }
            }
            return s;
        }
        public static string CheckedValue(Control ctl)
        {
            // The empty string is the default for a control with nothing checked.
            return CheckedValue(ctl, "");
        }
        public static string CheckedValue(Control ctl, string sDefaultValue)
        {
            string s = sDefaultValue;
            // A control that is not an IControlCheck returns sDefaultValue unchanged.
            if (ctl is IControlCheck)
            {
                if (((IControlCheck)ctl).elledorCheckedValues.Length > 0)
                {
                    // Unlike SelectedValue, an empty first checked value is returned as-is, not
                    // replaced by the default.
                    s = ((IControlCheck)ctl).elledorCheckedValues[0];
                }
            }
            return s;
        }
        #endregion All Windows Helpers
    }
    #endregion CommonMethods
}
