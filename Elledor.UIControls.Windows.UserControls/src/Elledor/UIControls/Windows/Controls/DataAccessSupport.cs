/*
 * Loads triage category reference rows and gives each row foreground and background color names
 * chosen by its numeric code. It then binds the result to one of three Elledor list controls. The
 * general entry point can first try an organization-specific external reference table; if that
 * yields nothing, its flags decide whether it stops or falls back to the shared reference table.
 * Both loaders follow the same sequence: fill the table, filter and sort through a DataView, copy
 * to a new DataTable, add the two color columns, optionally insert a placeholder row at the top,
 * then configure and bind the control by its exact type name. Exceptions are shown in a message
 * box and reported as a false result.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Elledor.DataAccess;
using Elledor.DataAccess.Model;
using Elledor.UIControls;
using Elledor.UIControls.Windows.Controls;
using System.Drawing;

namespace Elledor.UIControls.Windows.Controls
{
    #region "DataAccessSupport"
    /// <summary>
    /// Holds only static methods and no fields, so nothing is shared between calls; each call
    /// builds its own table and rebinds the control.
    /// </summary>
    internal class DataAccessSupport
    {
        /// <summary>
        /// Shared-table shortcut: passing TryExternalFirst as false, with int.MinValue as the id,
        /// skips the external branch entirely, so the result comes from the Reference table alone.
        /// </summary>
        public static bool FillIncidentTriageInColor(Control ctl, string UnSelectableItemEntry)
        {
            return FillIncidentTriageInColor(ctl, UnSelectableItemEntry, false, int.MinValue, false);
        }

        /// <summary>
        /// Returns true only when a table was bound to a recognised control, either by the external
        /// loader or by the shared-table path below. UnSelectableItemEntry must not be null: its
        /// Length is read, and the resulting exception is caught, shown in a message box and turned
        /// into false.
        /// </summary>
        public static bool FillIncidentTriageInColor(Control ctl, string UnSelectableItemEntry, bool TryExternalFirst, int ExternalOrgTraxId, bool FailIfNoExternalData)
        {
            bool results = false;


            try
            {
                // The external table is consulted only when asked and when the id is positive;
                // zero, negative ids and the int.MinValue default all go straight to the shared
                // table.
                if (TryExternalFirst && ExternalOrgTraxId > 0)
                {
                    results = FillIncidentExtTriageInColor(ctl, UnSelectableItemEntry, ExternalOrgTraxId);
                    if (results == false)
                    {
                        // The external lookup found nothing or could not bind. With
                        // FailIfNoExternalData set, the caller gets false and the control is left
                        // untouched; otherwise execution falls through to the shared table.
                        if (FailIfNoExternalData == true)
                            return results;
                    }
                }
                DataTable dtable = null;
                // Reached on the shared-only path or after a failed external attempt; a successful
                // external load leaves results true and skips this whole block.
                if (results == false)
                {
                    dtable = null;
                    Incident.ReferenceTable tbl = new Incident.ReferenceTable();
                    tbl.FillByCategory(Elledor.DataAccess.Common.Enum_ReferenceCategory.TriageCategory);
                    // The view re-filters on the triage category id, orders rows by the sort-order
                    // column and uses only current rows, so deleted rows never appear in the list.
                    DataView dview = new DataView(tbl.DataTable, Incident.Reference.C_REFERENCECATEGORYID + " = " + ((Int32)Elledor.DataAccess.Common.Enum_ReferenceCategory.TriageCategory).ToString(), Incident.Reference.C_SORTORDER, DataViewRowState.CurrentRows);

                    // ToTable copies the filtered, sorted rows into a new DataTable, so the color
                    // columns and placeholder row added below change only this copy and not the
                    // table held by tbl.
                    dtable = dview.ToTable();
                    // Binding goes ahead when there is data or a placeholder to show, so an empty
                    // category with placeholder text still binds a one-row list. With no rows and
                    // an empty entry, nothing is bound and false is returned.
                    if (dtable.Rows.Count > 0 || UnSelectableItemEntry.Length > 0)
                    {
                        // Columns added without a type hold strings, so colors are stored as
                        // KnownColor names such as "White"; the controls are pointed at these two
                        // column names further down.
                        dtable.Columns.Add("BackGroundColor");
                        dtable.Columns.Add("ForGroundColor");

                        foreach (DataRow drow in dtable.Rows)
                        {
                            //White on black is fill code 0
                            //White on Red is fill code 1
                            //Black on yellow is fill code 2
                            //White on green is fill code 3
                            switch (CommonMethods.ReadInt32(drow[Incident.Reference.C_CODE]))
                            {
                                case 0:
                                    drow["ForGroundColor"] = System.Drawing.KnownColor.White.ToString();
                                    drow["BackGroundColor"] = System.Drawing.KnownColor.Black.ToString();
                                    break;
                                case 1:
                                    drow["ForGroundColor"] = System.Drawing.KnownColor.White.ToString();
                                    drow["BackGroundColor"] = System.Drawing.KnownColor.Red.ToString();
                                    break;
                                case 2:
                                    drow["ForGroundColor"] = System.Drawing.KnownColor.Black.ToString();
                                    drow["BackGroundColor"] = System.Drawing.KnownColor.Yellow.ToString();
                                    break;
                                case 3:
                                    drow["ForGroundColor"] = System.Drawing.KnownColor.White.ToString();
                                    drow["BackGroundColor"] = System.Drawing.KnownColor.Green.ToString();
                                    break;
                                // Code 4 uses black on white, the same pair as the default branch,
                                // so any code outside 0 to 3 also reads black on white; for
                                // example, code 7 falls to default.
                                case 4:
                                    drow["ForGroundColor"] = System.Drawing.KnownColor.Black.ToString();
                                    drow["BackGroundColor"] = System.Drawing.KnownColor.White.ToString();
                                    break;
                                default:
                                    drow["ForGroundColor"] = System.Drawing.KnownColor.Black.ToString();
                                    drow["BackGroundColor"] = System.Drawing.KnownColor.White.ToString();
                                    break;
                            }

                        }
                        // The placeholder uses Int32.MinValue, the string "-2147483648", as its
                        // code and alternate code, and the same number as its reference id, so
                        // that one string can be registered as the control's invalid value below.
                        // It is painted with the Info background.
                        if (UnSelectableItemEntry.Length > 0)
                        {
                            DataRow newdr = dtable.NewRow();
                            newdr[Incident.Reference.C_ALTERNATECODE] = System.Int32.MinValue.ToString();
                            newdr[Incident.Reference.C_CODE] = System.Int32.MinValue.ToString();
                            newdr[Incident.Reference.C_DESCRIPTION] = UnSelectableItemEntry;
                            newdr[Incident.Reference.C_PARENTREFERENCEID] = 0;
                            newdr[Incident.Reference.C_REFERENCECATEGORYID] = (System.Int32)Elledor.DataAccess.Common.Enum_ReferenceCategory.TriageCategory;
                            newdr[Incident.Reference.C_REFERENCEID] = System.Int32.MinValue;
                            newdr["BackGroundColor"] = System.Drawing.KnownColor.Info;
                            newdr["ForGroundColor"] = System.Drawing.KnownColor.Black;
                            // Inserting at index 0 puts the placeholder above all sorted rows;
                            // adding it after the color loop means the loop never overwrites its
                            // colors.
                            dtable.Rows.InsertAt(newdr, 0);
                        }
                        // Dispatch compares the exact full type name, so a subclass of any of
                        // these controls matches no case and falls to default, leaving results
                        // false without binding anything.
                        switch (ctl.GetType().ToString())
                        {
                            case "Elledor.UIControls.Windows.Controls.ElledorComboBox":
                                ((ElledorComboBox)ctl).elledorColorBackgroundMember = "BackGroundColor";
                                ((ElledorComboBox)ctl).elledorColorForgroundMember = "ForGroundColor";

                                // Display and value members are derived only when either is blank,
                                // so members a caller already set are kept; the model and table
                                // name are assigned before Init_DisplayValueMembers is called on
                                // the control.
                                if (((ElledorComboBox)ctl).DisplayMember.Length <= 0 || ((ElledorComboBox)ctl).ValueMember.Length <= 0)
                                {
                                    ((IControl)ctl).elledorModel = "Incident";
                                    ((IControl)ctl).elledorTableName = "Reference";
                                    CControl.Init_DisplayValueMembers(ctl);
                                }
                                ((IControlDataSource)ctl).DataSource = dtable;

                                // Registers the placeholder's code as the only entry in
                                // elledorInValidValues; without a placeholder the list is not
                                // assigned, so any earlier value on the control stays in place.
                                if (UnSelectableItemEntry.Length > 0)
                                    ((IControlDataSource)ctl).elledorInValidValues = new string[] { System.Int32.MinValue.ToString() };
                                results = true;
                                break;
                            case "Elledor.UIControls.Windows.Controls.ElledorListBox":
                                ((ElledorListBox)ctl).elledorColorBackgroundMember = "BackGroundColor";
                                ((ElledorListBox)ctl).elledorColorForgroundMember = "ForGroundColor";
                 
                                if (((ElledorListBox)ctl).DisplayMember.Length <= 0 || ((ElledorListBox)ctl).ValueMember.Length <= 0)
                                {
                                    ((IControl)ctl).elledorModel = "Incident";
                                    ((IControl)ctl).elledorTableName = "Reference";
                                    CControl.Init_DisplayValueMembers(ctl);
                                }
                                ((IControlDataSource)ctl).DataSource = dtable;

                                if (UnSelectableItemEntry.Length > 0)
                                    ((IControlDataSource)ctl).elledorInValidValues = new string[] { System.Int32.MinValue.ToString() };
                                results = true;
                                break;
                            // The list view branch also points elledorImageIndexFieldName at the
                            // code column, so the same code that picks the colors is named as the
                            // image index field.
                            case "Elledor.UIControls.Windows.Controls.ElledorListView":
                                ((ElledorListView)ctl).elledorColorBackgroundMember = "BackGroundColor";
                                ((ElledorListView)ctl).elledorColorForgroundMember = "ForGroundColor";
                                ((ElledorListView)ctl).elledorImageIndexFieldName = Incident.Reference.C_CODE;
                                if (((ElledorListView)ctl).DisplayMember.Length <= 0 || ((ElledorListView)ctl).ValueMember.Length <= 0)
                                {
                                    ((IControl)ctl).elledorModel = "Incident";
                                    ((IControl)ctl).elledorTableName = "Reference";
                                    CControl.Init_DisplayValueMembers(ctl);
                                }
                                ((IControlDataSource)ctl).DataSource = dtable;
                                if (UnSelectableItemEntry.Length > 0)
                                    ((IControlDataSource)ctl).elledorInValidValues = new string[] { System.Int32.MinValue.ToString() };
                                results = true;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception, whether from data access, binding or a null argument, is reported
                // only by its message. results is still false here, because it is set true only as
                // the last step of a successful bind.
                MessageBox.Show(exc.Message);
            }
            return results;
        }

        /// <summary>
        /// Loads the triage rows held for one external organization id and binds them the same way
        /// as the shared path, but with the ExternalReference column names. It returns false when
        /// the lookup yields no rows, whatever the placeholder text; that false is what lets the
        /// caller fall back.
        /// </summary>
        public static bool FillIncidentExtTriageInColor(Control ctl, string UnSelectableItemEntry, int ExternalOrgTraxId)
        {
            bool results = false;
                       
            try
            {
                DataTable dtable = null;
      
                Incident.ExternalReferenceTable tbl = new Incident.ExternalReferenceTable();
                // Unlike the shared loader, the fill is scoped by ExternalOrgTraxId as well as by
                // category; the view then filters and sorts as on the shared path.
                tbl.FillByCategory(Elledor.DataAccess.Common.Enum_ReferenceCategory.TriageCategory, ExternalOrgTraxId);
                DataView dview = new DataView(tbl.DataTable, Incident.ExternalReference.C_REFERENCECATEGORYID + " = " + ((Int32)Elledor.DataAccess.Common.Enum_ReferenceCategory.TriageCategory).ToString(), Incident.ExternalReference.C_SORTORDER, DataViewRowState.CurrentRows);
                dtable = dview.ToTable();
                // Only real rows count here: a placeholder alone never binds, unlike on the shared
                // path, so an empty external table leaves the control untouched and returns false.
                if (dtable.Rows.Count > 0)
                {
                    dtable.Columns.Add("BackGroundColor");
                    dtable.Columns.Add("ForGroundColor");

                    foreach (DataRow drow in dtable.Rows)
                    {
                        //White on black is fill code 0
                        //White on Red is fill code 1
                        //Black on yellow is fill code 2
                        //White on green is fill code 3
                        switch (CommonMethods.ReadInt32(drow[Incident.ExternalReference.C_CODE]))
                        {
                            case 0:
                                drow["ForGroundColor"] = System.Drawing.KnownColor.White.ToString();
                                drow["BackGroundColor"] = System.Drawing.KnownColor.Black.ToString();
                                break;
                            case 1:
                                drow["ForGroundColor"] = System.Drawing.KnownColor.White.ToString();
                                drow["BackGroundColor"] = System.Drawing.KnownColor.Red.ToString();
                                break;
                            case 2:
                                drow["ForGroundColor"] = System.Drawing.KnownColor.Black.ToString();
                                drow["BackGroundColor"] = System.Drawing.KnownColor.Yellow.ToString();
                                break;
                            case 3:
                                drow["ForGroundColor"] = System.Drawing.KnownColor.White.ToString();
                                drow["BackGroundColor"] = System.Drawing.KnownColor.Green.ToString();
                                break;
                            case 4:
                                drow["ForGroundColor"] = System.Drawing.KnownColor.Black.ToString();
                                drow["BackGroundColor"] = System.Drawing.KnownColor.White.ToString();
                                break;
                            default:
                                drow["ForGroundColor"] = System.Drawing.KnownColor.Black.ToString();
                                drow["BackGroundColor"] = System.Drawing.KnownColor.White.ToString();
                                break;
                        }

                    }
                    if (UnSelectableItemEntry.Length > 0)
                    {
                        DataRow newdr = dtable.NewRow();
                        // The external placeholder fills only the code, description, category and
                        // external reference id; the remaining columns keep their defaults.
                        newdr[Incident.ExternalReference.C_CODE] = System.Int32.MinValue.ToString();
                        newdr[Incident.ExternalReference.C_DESCRIPTION] = UnSelectableItemEntry;
                        newdr[Incident.ExternalReference.C_REFERENCECATEGORYID] = (System.Int32)Elledor.DataAccess.Common.Enum_ReferenceCategory.TriageCategory;
                        newdr[Incident.ExternalReference.C_EXTERNALREFERENCEID] = System.Int32.MinValue;
                        newdr["BackGroundColor"] = System.Drawing.KnownColor.Info;
                        newdr["ForGroundColor"] = System.Drawing.KnownColor.Black;
                        dtable.Rows.InsertAt(newdr, 0);
                    }
                    switch (ctl.GetType().ToString())
                    {
                        case "Elledor.UIControls.Windows.Controls.ElledorComboBox":
                            ((ElledorComboBox)ctl).elledorColorBackgroundMember = "BackGroundColor";
                            ((ElledorComboBox)ctl).elledorColorForgroundMember = "ForGroundColor";

                            if (((ElledorComboBox)ctl).DisplayMember.Length <= 0 || ((ElledorComboBox)ctl).ValueMember.Length <= 0)
                            {
                                ((IControl)ctl).elledorModel = "Incident";
                                ((IControl)ctl).elledorTableName = "ExternalReference";
                                CControl.Init_DisplayValueMembers(ctl);
                            }
                            ((IControlDataSource)ctl).DataSource = dtable;

                            if (UnSelectableItemEntry.Length > 0)
                                ((IControlDataSource)ctl).elledorInValidValues = new string[] { System.Int32.MinValue.ToString() };
                            results = true;
                            break;
                        case "Elledor.UIControls.Windows.Controls.ElledorListBox":
                            ((ElledorListBox)ctl).elledorColorBackgroundMember = "BackGroundColor";
                            ((ElledorListBox)ctl).elledorColorForgroundMember = "ForGroundColor";

                            if (((ElledorListBox)ctl).DisplayMember.Length <= 0 || ((ElledorListBox)ctl).ValueMember.Length <= 0)
                            {
                                ((IControl)ctl).elledorModel = "Incident";
                                ((IControl)ctl).elledorTableName = "ExternalReference";
                                CControl.Init_DisplayValueMembers(ctl);
                            }
                            ((IControlDataSource)ctl).DataSource = dtable;

                            if (UnSelectableItemEntry.Length > 0)
                                ((IControlDataSource)ctl).elledorInValidValues = new string[] { System.Int32.MinValue.ToString() };
                            results = true;
                            break;
                        case "Elledor.UIControls.Windows.Controls.ElledorListView":
                            ((ElledorListView)ctl).elledorColorBackgroundMember = "BackGroundColor";
                            ((ElledorListView)ctl).elledorColorForgroundMember = "ForGroundColor";
                            ((ElledorListView)ctl).elledorImageIndexFieldName = Incident.ExternalReference.C_CODE;
                            if (((ElledorListView)ctl).DisplayMember.Length <= 0 || ((ElledorListView)ctl).ValueMember.Length <= 0)
                            {
                                ((IControl)ctl).elledorModel = "Incident";
                                ((IControl)ctl).elledorTableName = "ExternalReference";
                                CControl.Init_DisplayValueMembers(ctl);
                            }
                            ((IControlDataSource)ctl).DataSource = dtable;
                            if (UnSelectableItemEntry.Length > 0)
                                ((IControlDataSource)ctl).elledorInValidValues = new string[] { System.Int32.MinValue.ToString() };
                            results = true;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                // Failures inside this method are reported here and never reach the caller. The
                // caller sees only false and, unless FailIfNoExternalData is set, continues with
                // the shared table.
                MessageBox.Show(exc.Message);
            }
            // True only after one of the three control cases bound the table.
            return results;
        }
    }
    #endregion
}
