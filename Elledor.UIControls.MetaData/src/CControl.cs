/*
 * Binds incident lookup data to list-style controls. Each FillIncident method loads a model table
 * and narrows it, either with an in-memory DataView filter and sort or with a property query. It
 * may then insert an unselectable placeholder row at index 0 and hands the table to Fill. Fill
 * gives the control its display and value column names through Init_DisplayValueMembers, which
 * looks them up from the model and table name stored on the control, then sets the data source and
 * marks the placeholder value as invalid. Load errors in the FillIncident methods are shown in a
 * message box and give false.
 */
using System;
using System.Data;
using System.Windows.Forms;

#region Required Interfaces
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Common;
#endregion

namespace Elledor.UIControls
{
    public static partial class CControl
    {
        /// <summary>
        /// Passes an empty table array, so each control is initialised with no table metadata. Only
        /// the form's direct children are enumerated here.
        /// </summary>
        static public void InitControls(Form me)
        {
            #region Empty Table
            DataAccess.Common.Table[] _Tables = new DataAccess.Common.Table[0];
            #endregion
            foreach (Control ctl in me.Controls)
            {
                InitControls(ctl, _Tables);
            }
        }

        /// <summary>
        /// Works like the overload above, but hands the caller's table metadata to each direct
        /// child of the form.
        /// </summary>
        static public void InitControls(Form me, Table[] _Tables)
        {
            foreach (Control ctl in me.Controls)
            {
                InitControls(ctl, _Tables);
            }
        }

        #region Valid
        /// <summary>
        /// Fills in a control's display and value member names from metadata keyed by its
        /// elledorModel and elledorTableName. Each branch acts only when both names are empty. It
        /// assigns them only when the lookup returned a non-empty display member, so an unknown
        /// model or table leaves the control untouched. The tests run in the order list view, list
        /// box, combo box, so a control that implements several of these interfaces takes the first
        /// match.
        /// </summary>
        static public void Init_DisplayValueMembers(Control ctl)
        {
            if(ctl is UIControls.IControlListView)
            {
                // A list view takes an array of display columns from MetaDisplayValueMembers,
                // while list and combo boxes below take a single display column name.
                if ((((UIControls.IControlColumns)ctl).DisplayMember.Length <= 0)
                    && (((UIControls.IControlColumns)ctl).ValueMember.Length <= 0))
                {
                    // The lookup runs entirely in the constructor and reads the model and table
                    // the caller must already have stored on the control.
                    UIControls.MetaData.MetaDisplayValueMembers elledorDisplayValueMembers =
                        new UIControls.MetaData.MetaDisplayValueMembers(((UIControls.IControlListView)ctl).elledorModel, ((UIControls.IControlListView)ctl).elledorTableName);

                    if (elledorDisplayValueMembers.DisplayMember.Length > 0)
                    {
                        ((UIControls.IControlColumns)ctl).DisplayMember = elledorDisplayValueMembers.DisplayMember;
                        ((UIControls.IControlColumns)ctl).ValueMember = elledorDisplayValueMembers.ValueMember;
                    }
                }
            }
            else if(ctl is UIControls.IControlListBox)
            {
                if ((((UIControls.IControlListBox)ctl).DisplayMember.Length <= 0)
                   && (((UIControls.IControlListBox)ctl).ValueMember.Length <= 0))
                {
                    UIControls.MetaData.MetaDisplayValueMember elledorDisplayValueMember =
                        new UIControls.MetaData.MetaDisplayValueMember(((UIControls.IControlListBox)ctl).elledorModel, ((UIControls.IControlListBox)ctl).elledorTableName);

                    if (elledorDisplayValueMember.DisplayMember.Length > 0)
                    {
                        ((UIControls.IControlListBox)ctl).DisplayMember = elledorDisplayValueMember.DisplayMember;
                        ((UIControls.IControlListBox)ctl).ValueMember = elledorDisplayValueMember.ValueMember;
                    }
                }
            }
            else if(ctl is UIControls.IControlComboBox)
            {
                if ((((UIControls.IControlComboBox)ctl).DisplayMember.Length <= 0)
                   && (((UIControls.IControlComboBox)ctl).ValueMember.Length <= 0))
                {
                    UIControls.MetaData.MetaDisplayValueMember elledorDisplayValueMember =
                        new UIControls.MetaData.MetaDisplayValueMember(((UIControls.IControlComboBox)ctl).elledorModel, ((UIControls.IControlComboBox)ctl).elledorTableName);

                    if (elledorDisplayValueMember.DisplayMember.Length > 0)
                    {
                        ((UIControls.IControlComboBox)ctl).DisplayMember = elledorDisplayValueMember.DisplayMember;
                        ((UIControls.IControlComboBox)ctl).ValueMember = elledorDisplayValueMember.ValueMember;
                    }
                }
            }
        }

        /// <summary>
        /// Counts a null table or one with no columns as empty. A table that has columns but zero
        /// rows counts as non-empty. Any exception also yields true.
        /// </summary>
        static private bool IsEmptyDataSource(DataTable dt)
        {
            bool bRetVal = true;
            try
            {
                if (dt != null)
                {
                    if (dt.Columns.Count > 0)
                    {
                        bRetVal = false;
                    }
                }
            }
            catch
            {

            }
            return bRetVal;
        }

        /// <summary>
        /// Prepares and binds one control. Display and value members are resolved only when at
        /// least one is missing, and then dt becomes the data source. Returns true only if every
        /// step ran without an exception. A failure is swallowed and gives false, possibly after
        /// DataSource has already been set.
        /// </summary>
        static public bool Fill(Control ctl, DataTable dt, string DataAccessModel, string DataAccessTableName, string UnSelectableItemEntry)
        {
            bool bRetVal = false;
            try
            {
                #region Init the Column DisplayMember && Value Member
                if(ctl is UIControls.IControlListView)
                {
                    // This test is either-empty, while Init_DisplayValueMembers needs both empty.
                    // A control with just one member set therefore gets its model and table
                    // stored, but its members stay as they were.
                    if((((UIControls.IControlColumns)ctl).DisplayMember.Length <= 0)
                        || (((UIControls.IControlColumns)ctl).ValueMember.Length <= 0))
                    {
                        ((UIControls.IControlListView)ctl).elledorModel = DataAccessModel;
                        ((UIControls.IControlListView)ctl).elledorTableName = DataAccessTableName;
                        // elledorModel and elledorTableName have to be written before this call,
                        // because the metadata lookup reads them back from the control.
                        Init_DisplayValueMembers(ctl);
                    }
                }
                else if(ctl is UIControls.IControlListBox)
                {
                    if ((((UIControls.IControlListBox)ctl).DisplayMember.Length <= 0)
                        || (((UIControls.IControlListBox)ctl).ValueMember.Length <= 0))
                    {
                        ((UIControls.IControlListBox)ctl).elledorModel = DataAccessModel;
                        ((UIControls.IControlListBox)ctl).elledorTableName = DataAccessTableName;
                        Init_DisplayValueMembers(ctl);
                    }
                }
                else if(ctl is UIControls.IControlComboBox)
                {
                    if ((((UIControls.IControlComboBox)ctl).DisplayMember.Length <= 0)
                        || (((UIControls.IControlComboBox)ctl).ValueMember.Length <= 0))
                    {
                        ((UIControls.IControlComboBox)ctl).elledorModel = DataAccessModel;
                        ((UIControls.IControlComboBox)ctl).elledorTableName = DataAccessTableName;
                        Init_DisplayValueMembers(ctl);
                    }
                }
                #endregion
                ((UIControls.IControlDataSource)ctl).DataSource = dt;
                // The invalid value is the text of Int32.MaxValue, 2147483647, which is the value
                // the FillIncident methods put into their placeholder row. A null
                // UnSelectableItemEntry throws here, after DataSource is set, and the method
                // returns false.
                if (UnSelectableItemEntry.Length > 0)
                {
                    ((UIControls.IControlDataSource)ctl).elledorInValidValues = new string[] { Int32.MaxValue.ToString() };
                }
                bRetVal = true;
            }
            catch
            {
            }
            return bRetVal;
        }
       
        /// <summary>
        /// Shortest form: sorts by the reference description column, with no placeholder, no
        /// property filter and no external lookup.
        /// </summary>
        static public bool FillIncidentReference(Control ctl, Enum_ReferenceCategory rc)
        {
            return FillIncidentReference(ctl, rc, DataAccess.Model.Incident.Reference.C_DESCRIPTION, "", "", "");
        }

        static public bool FillIncidentReference(Control ctl, Enum_ReferenceCategory rc, string SortStatement)
        {
            return FillIncidentReference(ctl, rc, SortStatement, "", "", "");
        }

        static public bool FillIncidentReference(Control ctl, Enum_ReferenceCategory rc, string SortStatement, string UnSelectableItemEntry)
        {
            return FillIncidentReference(ctl, rc, SortStatement, UnSelectableItemEntry, "", "");
        }

        static public bool FillIncidentReference(Control ctl, Enum_ReferenceCategory rc, string SortStatement, string UnSelectableItemEntry, string PropertyName, string PropertyValue)
        {
            // int.MinValue as the organization id fails the > 0 check, so this overload and the
            // shorter ones that call it never try external data.
            return FillIncidentReference(ctl, rc, SortStatement, UnSelectableItemEntry, PropertyName, PropertyValue, false, int.MinValue, false);
        }

        /// <summary>
        /// Loads reference entries of one category and binds them. When TryExternalFirst is true
        /// and ExternalOrgTraxId is positive, external entries for that organization are tried
        /// first. If that binding fails and FailIfNoExternalData is true, false is returned at
        /// once; otherwise local reference data is used. Exceptions are reported in a message box
        /// and give false.
        /// </summary>
        static public bool FillIncidentReference(Control ctl, Enum_ReferenceCategory rc, string SortStatement, string UnSelectableItemEntry, string PropertyName, string PropertyValue, bool TryExternalFirst, int ExternalOrgTraxId, bool FailIfNoExternalData)
        {
            bool bRetVal = false;
            try
            {
                if(TryExternalFirst == true && ExternalOrgTraxId > 0)
                {
                    bRetVal = FillIncidentExternalReference(ctl, rc, SortStatement, UnSelectableItemEntry, PropertyName, PropertyValue, ExternalOrgTraxId);
                    if (bRetVal == false)
                    {
                        if (FailIfNoExternalData == true)
                        {
                            return bRetVal;
                        }
                    }
                }
                // Reached both when the external lookup was skipped and when it returned false
                // without FailIfNoExternalData.
                if (bRetVal == false)
                {
                    DataAccess.Model.Incident.ReferenceTable moTable = new DataAccess.Model.Incident.ReferenceTable();
                    DataTable dt = null;

                    // A property query needs both a name and a value. Otherwise the whole table is
                    // loaded and filtered in memory by category.
                    if (!string.IsNullOrEmpty(PropertyName) &&
                        PropertyName.Length > 0 &&
                        !string.IsNullOrEmpty(PropertyValue) &&
                        PropertyValue.Length > 0)
                    {
                        moTable.FillByProperty((int)rc, PropertyName, PropertyValue, SortStatement);
                        // Working on a copy keeps the placeholder insert below out of moTable's
                        // own DataTable.
                        dt = moTable.DataTable.Copy();
                    }
                    else
                    {
                        moTable.Fill();

                        // The filter compares the category id column with the enum's integer
                        // value; a category with value 3, for example, gives "<category column> =
                        // 3". SortStatement goes straight through as the DataView sort, and
                        // ToTable builds a new table in that order.
                        DataView dv = new DataView(moTable.DataTable, DataAccess.Model.Incident.Reference.C_REFERENCECATEGORYID + " = " + ((int)rc).ToString(), SortStatement, DataViewRowState.CurrentRows);
                        dt = dv.ToTable();
                    }

                    // With no matching rows the control is still bound when a placeholder is
                    // wanted, so the list then shows only the placeholder. With neither, the
                    // control is left untouched and false is returned.
                    if (dt.Rows.Count > 0 || UnSelectableItemEntry.Length > 0)
                    {
                        if (UnSelectableItemEntry.Length > 0)
                        {
                            // The placeholder carries Int32.MaxValue in its code, alternate code
                            // and id columns, which Fill then marks invalid, and parent id 0.
                            // InsertAt 0 puts it first whatever the sort.
                            DataRow dr = dt.NewRow();
                            dr[DataAccess.Model.Incident.Reference.C_ALTERNATECODE] = Int32.MaxValue.ToString();
                            dr[DataAccess.Model.Incident.Reference.C_CODE] = Int32.MaxValue.ToString();
                            dr[DataAccess.Model.Incident.Reference.C_DESCRIPTION] = UnSelectableItemEntry;
                            dr[DataAccess.Model.Incident.Reference.C_PARENTREFERENCEID] = 0;
                            dr[DataAccess.Model.Incident.Reference.C_REFERENCECATEGORYID] = (int)rc;
                            dr[DataAccess.Model.Incident.Reference.C_REFERENCEID] = Int32.MaxValue;
                            dt.Rows.InsertAt(dr, 0);
                        }
                        bRetVal = Fill(ctl, dt, "Incident", "Reference", UnSelectableItemEntry);
                    }
                }
            }
            catch (Exception oE)
            {
                MessageBox.Show(oE.Message, "Incident Reference Error");
            }
            return bRetVal;
        }

        /// <summary>
        /// External counterpart of the reference load, limited to one organization id. Unlike the
        /// local path, it binds only when rows were found, so an empty result returns false and
        /// lets FillIncidentReference fall back to local data. A null PropertyName or PropertyValue
        /// throws, is shown in a message box and also gives false.
        /// </summary>
        static public bool FillIncidentExternalReference(Control ctl, Enum_ReferenceCategory rc, string SortStatement, string UnSelectableItemEntry, string PropertyName, string PropertyValue, int ExternalOrgTraxId)
        {
            bool bRetVal = false;
            try
            {
                DataAccess.Model.Incident.ExternalReferenceTable moTable = new DataAccess.Model.Incident.ExternalReferenceTable();
                DataTable dt = null;

                if (PropertyName.Length > 0 && PropertyValue.Length > 0)
                {
                    moTable.FillByProperty((int)rc, PropertyName, PropertyValue, SortStatement, ExternalOrgTraxId);
                    // The copy keeps the placeholder out of moTable's own table, as on the local
                    // path.
                    dt = moTable.DataTable.Copy();
                }
                else
                {
                    moTable.FillByCategory(rc, ExternalOrgTraxId);

                    // The category filter and sort are applied again in memory to whatever
                    // FillByCategory returned, using the local reference table's category column
                    // name.
                    DataView dv = new DataView(moTable.DataTable, DataAccess.Model.Incident.Reference.C_REFERENCECATEGORYID + " = " + ((int)rc).ToString(), SortStatement, DataViewRowState.CurrentRows);
                    dt = dv.ToTable();
                }
                if (dt.Rows.Count > 0)
                {
                    if (UnSelectableItemEntry.Length > 0)
                    {
                        DataRow dr = dt.NewRow();
                        dr[DataAccess.Model.Incident.ExternalReference.C_CODE] = Int32.MaxValue.ToString();
                        dr[DataAccess.Model.Incident.ExternalReference.C_DESCRIPTION] = UnSelectableItemEntry;
                        dr[DataAccess.Model.Incident.ExternalReference.C_REFERENCECATEGORYID] = (int)rc;
                        // Only code, description, category and id are set on the placeholder;
                        // other columns keep their defaults.
                        dr[DataAccess.Model.Incident.ExternalReference.C_EXTERNALREFERENCEID] = Int32.MaxValue;
                        dt.Rows.InsertAt(dr, 0);
                    }
                    bRetVal = Fill(ctl, dt, "Incident", "ExternalReference", UnSelectableItemEntry);
                }
            }
            catch (Exception oE)
            {
                MessageBox.Show(oE.Message, "Incident External Reference Error");
            }
            return bRetVal;
        }

        /// <summary>
        /// Variant without property filtering that still exposes the external lookup options.
        /// </summary>
        static public bool FillIncidentReference(Control ctl, Enum_ReferenceCategory rc, string SortStatement, string UnSelectableItemEntry, bool TryExternalFirst, int ExternalOrgTraxId, bool FailIfNoExternalData)
        {
            return FillIncidentReference(ctl, rc, SortStatement, UnSelectableItemEntry, "", "", TryExternalFirst, ExternalOrgTraxId, FailIfNoExternalData);
        }

        /// <summary>
        /// Binds Trax assignments, filtered by RowFilter and sorted by SortStatement, or by the
        /// Description column when SortStatement is empty.
        /// </summary>
        static public bool FillIncidentTraxAssignment(Control ctl, string RowFilter, string SortStatement, string UnSelectableItemEntry)
        {
            bool bRetVal = false;
            try
            {
                DataAccess.Model.Incident.TraxAssignmentTable moTable = new DataAccess.Model.Incident.TraxAssignmentTable();
                moTable.Fill();
                // The row count is taken before RowFilter is applied. A filter that matches
                // nothing therefore still binds an empty list, or a list holding only the
                // placeholder.
                if (moTable.Rows.Count > 0 || UnSelectableItemEntry.Length > 0)
                {
                    if (SortStatement.Length <= 0)
                    {
                        // The enum member's name serves as the sort column name.
                        SortStatement = DataAccess.Model.Incident.TraxAssignmentTable.ColumnEnum.Description.ToString();
                    }
                    DataView dv = new DataView(moTable.DataTable, RowFilter, SortStatement, DataViewRowState.CurrentRows);
                    
                    // ToTable creates a new table, so inserting the placeholder leaves moTable
                    // unchanged.
                    DataTable dt = dv.ToTable();
                    if (UnSelectableItemEntry.Length > 0)
                    {
                        DataRow dr = dt.NewRow();
                        // The assignment placeholder stores Int32.MaxValue as its TraxID text,
                        // the same value Fill registers as invalid.
                        dr[DataAccess.Model.Incident.TraxAssignment.C_TRAXID] = Int32.MaxValue.ToString();
                        dr[DataAccess.Model.Incident.TraxAssignment.C_DESCRIPTION] = UnSelectableItemEntry;
                        dt.Rows.InsertAt(dr, 0);
                    }
                    bRetVal = Fill(ctl, dt, "Incident", "TraxAssignment", UnSelectableItemEntry);
                }
            }
            catch (Exception oE)
            {
                MessageBox.Show(oE.Message, "Incident Assignment Error");
            }
            return bRetVal;
        }

        static public bool FillIncidentTraxOrganization(Control ctl, string SortStatement, string UnSelectableItemEntry)
        {
            // An empty filter string keeps every row.
            return FillIncidentTraxOrganization(ctl, string.Empty, SortStatement, UnSelectableItemEntry);
        }

        /// <summary>
        /// Binds Trax organizations, sorted by the Name column when no sort is given. Unlike the
        /// assignment load, an empty source table returns false even when a placeholder is
        /// requested.
        /// </summary>
        static public bool FillIncidentTraxOrganization(Control ctl, string FilterStatement, string SortStatement, string UnSelectableItemEntry)
        {
            bool bRetVal = false;
            try
            {
                DataAccess.Model.Incident.TraxOrganizationTable moTable = new DataAccess.Model.Incident.TraxOrganizationTable();
                moTable.Fill();
                if (moTable.Rows.Count > 0)
                {
                    if (SortStatement.Length <= 0)
                    {
                        SortStatement = DataAccess.Model.Incident.TraxOrganizationTable.ColumnEnum.Name.ToString();
                    }
                    DataView dv = new DataView(moTable.DataTable, FilterStatement, SortStatement, DataViewRowState.CurrentRows);

                    DataTable dt = dv.ToTable();
                    if (UnSelectableItemEntry.Length > 0)
                    {
                        DataRow dr = dt.NewRow();
                        // Both the identity code and the TraxID of the placeholder hold the
                        // Int32.MaxValue text. TraxID is the value member for this table, so it
                        // matches the value Fill marks invalid.
                        dr[DataAccess.Model.Incident.TraxOrganization.C_IDENTITYCODE] = Int32.MaxValue.ToString();
                        dr[DataAccess.Model.Incident.TraxOrganization.C_TRAXID] = Int32.MaxValue.ToString();
                        dr[DataAccess.Model.Incident.TraxOrganization.C_NAME] = UnSelectableItemEntry;
                        dt.Rows.InsertAt(dr, 0);
                    }
                    bRetVal = Fill(ctl, dt, "Incident", "TraxOrganization", UnSelectableItemEntry);
                }
            }
            catch (Exception oE)
            {
                MessageBox.Show(oE.Message, "Incident Organization Error");
            }
            return bRetVal;
        }


        #endregion
    }
}
