/*
 * Builds an equipment list view over equipment, organization, user permission and account tables.
 * Optional joins add credential, qualification, location, billing and reference-table data. The
 * constructor registers display labels, default columns, source-column mappings and filter kinds,
 * then calls PostConstructor and sets three field types to "Date". CustomSelection and
 * BuildFromSelectionString both read SelectedColumns: a column that CustomSelection resolves to an
 * alias must have the join for that alias added by BuildFromSelectionString under the same
 * condition. Fill(field, userID, startsWith) reuses the same FROM clause to return the distinct
 * values of one column, for lookup lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;

namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// Rows are exposed two ways: through the Rows list wrapper and through this class's own
    /// bounds-checked indexer.
    /// </summary>
    public class TraxEquipmentViewList2 : IViewBaseClass, IViewList
    {
        /// <summary>
        /// Each read builds a fresh wrapper over this same instance, so no row objects are cached.
        /// Changes to DataTable show up through a wrapper obtained earlier.
        /// </summary>
        public IList<TraxEquipmentViewList2Row> Rows
        {
            get
            {
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        /// <summary>
        /// Creates a new row object around the underlying DataRow on every call. Two reads of the
        /// same index give two distinct objects over one DataRow.
        /// </summary>
        public TraxEquipmentViewList2Row this[int index]
        {
            get
            {
                // Valid indices run from 0 to Count - 1. With 3 rows loaded, index 3 or -1 throws
                // ArgumentOutOfRangeException instead of reaching DataTable.Rows.
                if (0 <= index && index < DataTable.Rows.Count)
                    return new TraxEquipmentViewList2Row(this, DataTable.Rows[index]);
                else
                    throw new ArgumentOutOfRangeException();
            }
        }    
    
        /// <summary>
        /// Chains to the parameterless constructor, so every label, mapping and filter is
        /// registered before AllowCreate is set.
        /// </summary>
        public TraxEquipmentViewList2(bool allowCreate) : this()
        {
             AllowCreate = allowCreate;
        }  

        /// <summary>
        /// The base constructor receives two names, the organization key column, the row type name
        /// and the qualifications column. The body then fills the field tables in the order
        /// PostConstructor expects to find them filled.
        /// </summary>
        public TraxEquipmentViewList2() : base("Incident", "TraxEquipmentViewList2", TraxEquipmentViewList2Row.C_OrganizationPK, "TraxEquipmentViewList2Row", TraxEquipmentViewList2Row.C_QUALIFICATIONS)        
        {
            // The PK column is the identity column for rows of this view.
            this.IdentityColumn = TraxEquipmentViewList2Row.C_PK;
            // Keys are the view's column constants and values are the labels users see.
            // Dictionary.Add throws on a repeated key, so listing a column twice fails at
            // construction.
            TableFields = new Dictionary<string, string>();
            TableFields.Add(TraxEquipmentViewList2Row.C_PK, "PK");
            TableFields.Add(TraxEquipmentViewList2Row.C_EquipmentType, "Equipment Type");
            TableFields.Add(TraxEquipmentViewList2Row.C_Description, "Description");
            TableFields.Add(TraxEquipmentViewList2Row.C_IdentityCode, "ID");
            TableFields.Add(TraxEquipmentViewList2Row.C_InServiceDate, "In Service Date");
            TableFields.Add(TraxEquipmentViewList2Row.C_ManufactureYear, "Mfg Year");
            TableFields.Add(TraxEquipmentViewList2Row.C_ManufactureMake, "Make");
            TableFields.Add(TraxEquipmentViewList2Row.C_Model, "Model");
            TableFields.Add(TraxEquipmentViewList2Row.C_OrganizationPK, "Organization PK");
            TableFields.Add(TraxEquipmentViewList2Row.C_OrganizationIdentityCode, "Organization ID");
            TableFields.Add(TraxEquipmentViewList2Row.C_OrganizationName, "Organization Name");
            TableFields.Add(TraxEquipmentViewList2Row.C_OrganizationStateTerritory, "Organization State");
            TableFields.Add(TraxEquipmentViewList2Row.C_OrganizationStateTerritoryCode, "Organization State Code");
            TableFields.Add(TraxEquipmentViewList2Row.C_OrganizationTypeCode, "Organization Type Code");
            TableFields.Add(TraxEquipmentViewList2Row.C_OrganizationType, "Organization Type");
            TableFields.Add(TraxEquipmentViewList2Row.C_CredentialExpirationDate, "Credential Expiration Date");
            TableFields.Add(TraxEquipmentViewList2Row.C_CredentialIssueDate, "Credential Issue Date");
            TableFields.Add(TraxEquipmentViewList2Row.C_CredentialCopies, "Credential Copies");
            TableFields.Add(TraxEquipmentViewList2Row.C_QUALIFICATIONS, "Qualifications");
            TableFields.Add(TraxEquipmentViewList2Row.C_StatusCode, "Status Code (Code)");
            TableFields.Add(TraxEquipmentViewList2Row.C_StatusCodeDescription, "Status Code");
            TableFields.Add(TraxEquipmentViewList2Row.C_Deployable, "Deployable");
            TableFields.Add(TraxEquipmentViewList2Row.C_NIMSType, "NIMS Type Code");
            TableFields.Add(TraxEquipmentViewList2Row.C_NIMSTypeDescription, "NIMS Type");
            TableFields.Add(TraxEquipmentViewList2Row.C_AllowUpdate, "Allow Update");
            TableFields.Add(TraxEquipmentViewList2Row.C_AllowDelete, "Allow Delete");
            TableFields.Add(TraxEquipmentViewList2Row.C_AllowPrint, "Allow Print");
            TableFields.Add(TraxEquipmentViewList2Row.C_LastUpdate, "Last Updated");
            TableFields.Add(TraxEquipmentViewList2Row.C_Latitude, "Latitude");
            TableFields.Add(TraxEquipmentViewList2Row.C_Longitude, "Longitude");
            TableFields.Add(TraxEquipmentViewList2Row.C_Address1, "Address1");
            TableFields.Add(TraxEquipmentViewList2Row.C_Address2, "Address2");
            TableFields.Add(TraxEquipmentViewList2Row.C_City, "City");
            TableFields.Add(TraxEquipmentViewList2Row.C_PostalCode, "Postal Code");
            TableFields.Add(TraxEquipmentViewList2Row.C_Contact1NameFirst, "Contact1 First Name");
            TableFields.Add(TraxEquipmentViewList2Row.C_Contact1NameLast, "Contact1 Last Name");
            TableFields.Add(TraxEquipmentViewList2Row.C_Contact1Phone, "Contact1 Phone");
            TableFields.Add(TraxEquipmentViewList2Row.C_Contact2NameFirst, "Contact2 First Name");
            TableFields.Add(TraxEquipmentViewList2Row.C_Contact2NameLast, "Contact2 Last Name");
            TableFields.Add(TraxEquipmentViewList2Row.C_Contact2Phone, "Contact2 Phone");
            TableFields.Add(TraxEquipmentViewList2Row.C_COSTCODE, "Cost Code");
            TableFields.Add(TraxEquipmentViewList2Row.C_RATE, "Rate");
            TableFields.Add(TraxEquipmentViewList2Row.C_RATEUOM, "Unit of measure");
            TableFields.Add(TraxEquipmentViewList2Row.C_AccountName, "Account Name");
            TableFields.Add(TraxEquipmentViewList2Row.C_AccountRelationship, "Account Relationship");
            
            // Default Display Fields
            DefaultColumns.Add(TraxEquipmentViewList2Row.C_Description);
            // These six columns, in this order, are the default display set. Every one of them has
            // a TableFields label.
            DefaultColumns.Add(TraxEquipmentViewList2Row.C_IdentityCode);
            DefaultColumns.Add(TraxEquipmentViewList2Row.C_EquipmentType);
            DefaultColumns.Add(TraxEquipmentViewList2Row.C_ManufactureMake);
            DefaultColumns.Add(TraxEquipmentViewList2Row.C_Model);
            DefaultColumns.Add(TraxEquipmentViewList2Row.C_OrganizationName);

            
            //List of Date Fields (for making filterable)
            FilterDateFields.Add(TraxEquipmentViewList2Row.C_InServiceDate, "In Service Date");
            //List of fieldname mappings (unique fieldname/display name to actual tablename/fieldname)
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.TraxIDCol, TraxEquipmentViewList2Row.C_PK);
            // Each call ties a view column to a source table name and a source column. Fill turns
            // a non-null table name into "Table.Column", for example "TraxEquipment." plus the
            // TypeCol column name for C_EquipmentType.
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.TypeCol, TraxEquipmentViewList2Row.C_EquipmentType);
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.DescriptionCol, TraxEquipmentViewList2Row.C_Description);
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.IdentityCodeCol, TraxEquipmentViewList2Row.C_IdentityCode);
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.InServiceDateCol, TraxEquipmentViewList2Row.C_InServiceDate);
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.MfgDateCol, TraxEquipmentViewList2Row.C_ManufactureYear);
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.MfgMakeCol, TraxEquipmentViewList2Row.C_ManufactureMake);
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.ModelCol, TraxEquipmentViewList2Row.C_Model);
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.OrgTraxIDCol, TraxEquipmentViewList2Row.C_OrganizationPK);
            // The row bookkeeping columns are mapped here even though they have no TableFields
            // label.
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.RowIDCol, TraxEquipmentViewList2Row.C_ROWID);
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.RowCreatedCol, TraxEquipmentViewList2Row.C_ROWCREATED);
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.RowVersionCol, TraxEquipmentViewList2Row.C_ROWVERSION);
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.RowStatusCol, TraxEquipmentViewList2Row.C_ROWSTATUS);
            // Organization columns carry the TraxOrganization table name, matching the unaliased
            // INNER JOIN in BuildFromSelectionString.
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IdentityCodeCol, TraxEquipmentViewList2Row.C_OrganizationIdentityCode);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, TraxEquipmentViewList2Row.C_OrganizationName);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.StateTerritoryCodeCol, TraxEquipmentViewList2Row.C_OrganizationStateTerritoryCode);
            // A null table name marks a column whose table alias is chosen at query time.
            // CustomSelection pairs this entry with "reforgstate", yielding "
            // reforgstate.<Description column> as " plus the field. Fill returns an empty list for
            // such columns, except qualifications.
            TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, TraxEquipmentViewList2Row.C_OrganizationStateTerritory);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TypeCodeCol, TraxEquipmentViewList2Row.C_OrganizationTypeCode);
            // Four view columns map to ReferenceTable.DescriptionCol. They are told apart only by
            // the alias CustomSelection supplies: Reference, refstatuscode, refnimstype,
            // uomReference or AccountRef.
            TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, TraxEquipmentViewList2Row.C_OrganizationType);
            TableFieldNamesAdd(null, TraxCredentialTable.ExpireDateCol, TraxEquipmentViewList2Row.C_CredentialExpirationDate);
            TableFieldNamesAdd(null, TraxCredentialTable.IssueDateCol, TraxEquipmentViewList2Row.C_CredentialIssueDate);
            TableFieldNamesAdd(null, TraxCredentialTable.PrintCountCol, TraxEquipmentViewList2Row.C_CredentialCopies);
            // LastUpdate reads the Trax row-version column through the "Trax" join, not the
            // equipment table's own row version mapped above.
            TableFieldNamesAdd(null, TraxTable.RowVersionCol, TraxEquipmentViewList2Row.C_LastUpdate);
            // Qualifications have no source table. Both Fill and the joins handle them specially,
            // through QualificationDefinition and IncludeQualificationDetails.
            TableFieldNamesAdd(null, QualificationDefinitionTable.CodeCol, TraxEquipmentViewList2Row.C_QUALIFICATIONS);
            TableFieldNamesAdd(null, TraxLocationTable.StatusCodeCol, TraxEquipmentViewList2Row.C_StatusCode);
            TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, TraxEquipmentViewList2Row.C_StatusCodeDescription);
            TableFieldNamesAdd(null, TraxLocationTable.DeployableCol, TraxEquipmentViewList2Row.C_Deployable);
            TableFieldNamesAdd(null, TraxLocationTable.NIMSTypeCol, TraxEquipmentViewList2Row.C_NIMSType);
            TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, TraxEquipmentViewList2Row.C_NIMSTypeDescription);
            TableFieldNamesAdd(null, TraxLocationTable.LatitudeCol, TraxEquipmentViewList2Row.C_Latitude);
            TableFieldNamesAdd(null, TraxLocationTable.LongitudeCol, TraxEquipmentViewList2Row.C_Longitude);
            TableFieldNamesAdd(null, TraxLocationTable.Address1Col, TraxEquipmentViewList2Row.C_Address1);
            TableFieldNamesAdd(null, TraxLocationTable.Address2Col, TraxEquipmentViewList2Row.C_Address2);
            TableFieldNamesAdd(null, TraxLocationTable.CityCol, TraxEquipmentViewList2Row.C_City);
            TableFieldNamesAdd(null, TraxLocationTable.PostalCodeCol, TraxEquipmentViewList2Row.C_PostalCode);
            TableFieldNamesAdd(null, TraxLocationTable.Contact1NameFirstCol, TraxEquipmentViewList2Row.C_Contact1NameFirst);
            TableFieldNamesAdd(null, TraxLocationTable.Contact1NameLastCol, TraxEquipmentViewList2Row.C_Contact1NameLast);
            TableFieldNamesAdd(null, TraxLocationTable.Contact1PhoneCol, TraxEquipmentViewList2Row.C_Contact1Phone);
            TableFieldNamesAdd(null, TraxLocationTable.Contact2NameFirstCol, TraxEquipmentViewList2Row.C_Contact2NameFirst);
            TableFieldNamesAdd(null, TraxLocationTable.Contact2NameLastCol, TraxEquipmentViewList2Row.C_Contact2NameLast);
            TableFieldNamesAdd(null, TraxLocationTable.Contact2PhoneCol, TraxEquipmentViewList2Row.C_Contact2Phone);
            TableFieldNamesAdd(null, TraxBillingTable.CostCodeCol, TraxEquipmentViewList2Row.C_COSTCODE);
            TableFieldNamesAdd(null, TraxBillingTable.RateCol, TraxEquipmentViewList2Row.C_RATE);
            TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, TraxEquipmentViewList2Row.C_RATEUOM);
            // Account name keeps its table name because the Account join is unconditional, so
            // "Account.<Name column>" is always resolvable.
            TableFieldNamesAdd("Account", AccountTable.NameCol, TraxEquipmentViewList2Row.C_AccountName);
            TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, TraxEquipmentViewList2Row.C_AccountRelationship);


            // "UserPermissions" here is the alias given to the grouped permissions subquery. The
            // values read are that subquery's MAX(CAST(... AS INT)) columns, so they come out as 0
            // or 1 integers.
            TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemUpdateCol, TraxEquipmentViewList2Row.C_AllowUpdate);
            TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemDeleteCol, TraxEquipmentViewList2Row.C_AllowDelete);
            TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemPrintCol, TraxEquipmentViewList2Row.C_AllowPrint);

            //list of valid filter fields with their default filter operation (NONE - no filter)
            AddFilterNumber(TraxEquipmentViewList2Row.C_PK, "0");    
            // Text columns use LIKE/IN filters with an empty default, numeric columns use number
            // filters with "0", and dates and equality filters default to null.
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_EquipmentType, "");    
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_Description, "");    
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_IdentityCode, "");    
            AddFilterDate(TraxEquipmentViewList2Row.C_InServiceDate, null);   
            AddFilterNumber(TraxEquipmentViewList2Row.C_ManufactureYear, "0");    
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_ManufactureMake, "");    
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_Model, "");    
            // OrganizationPK and OrganizationName are the only two filters registered with the
            // extra true argument. They are also the only two fields OverrideFilter rewrites when
            // a filter asks for children.
            AddFilterNumber(TraxEquipmentViewList2Row.C_OrganizationPK, "0", true);    
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_OrganizationIdentityCode, "");    
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_OrganizationName, "", true);    
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_OrganizationStateTerritoryCode, "");    
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_OrganizationStateTerritory, "");    
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_OrganizationTypeCode, "");    
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_OrganizationType, "");    
            AddFilterDate(TraxEquipmentViewList2Row.C_CredentialExpirationDate, null);   
            AddFilterDate(TraxEquipmentViewList2Row.C_CredentialIssueDate, null);   
            AddFilterNumber(TraxEquipmentViewList2Row.C_CredentialCopies, "0");    
            AddFilterNumber(TraxEquipmentViewList2Row.C_StatusCode, "0");    
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_StatusCodeDescription, "");    
            AddFilterEqual(TraxEquipmentViewList2Row.C_Deployable, null);    
            AddFilterNumber(TraxEquipmentViewList2Row.C_NIMSType, "0");    
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_NIMSTypeDescription, "");    
            AddFilterDate(TraxEquipmentViewList2Row.C_LastUpdate, null);
            // Qualifications get the inclusive LIKE filter and no default value. This is the only
            // column registered this way.
            AddFilterLikeInclusive(TraxEquipmentViewList2Row.C_QUALIFICATIONS);
            AddFilterNumber(TraxEquipmentViewList2Row.C_Latitude, "0");
            AddFilterNumber(TraxEquipmentViewList2Row.C_Longitude, "0");
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_Address1, "");
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_Address2, "");
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_City, "");
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_PostalCode, "");
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_Contact1NameFirst, "");
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_Contact1NameLast, "");
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_Contact1Phone, "");
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_Contact2NameFirst, "");
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_Contact2NameLast, "");
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_Contact2Phone, "");
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_COSTCODE, "");
            AddFilterNumber(TraxEquipmentViewList2Row.C_RATE, "0");
            AddFilterNumber(TraxEquipmentViewList2Row.C_RATEUOM, "");
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_AccountName, "");
            AddFilterLikeIn(TraxEquipmentViewList2Row.C_AccountRelationship, "");
            AddFilterEqual(TraxEquipmentViewList2Row.C_AllowUpdate, null);
            AddFilterEqual(TraxEquipmentViewList2Row.C_AllowDelete, null);
            AddFilterEqual(TraxEquipmentViewList2Row.C_AllowPrint, null);
             
            // constructor overwrites
            PostConstructor();
            // These run after PostConstructor, so these three entries hold "Date" when
            // construction ends. LastUpdate, though registered as a date filter, is not set here.
            TableFieldTypes[TraxEquipmentViewList2Row.C_InServiceDate] = "Date";
            TableFieldTypes[TraxEquipmentViewList2Row.C_CredentialExpirationDate] = "Date";
            TableFieldTypes[TraxEquipmentViewList2Row.C_CredentialIssueDate] = "Date";
        }
   

        /// <summary>
        /// Returns the sorted distinct values of one view column that the user may see, optionally
        /// limited to values starting with startsWith. The query text, parameters and where clause
        /// are written into this instance before the base Fill runs. The result comes back as
        /// strings in query order.
        /// </summary>
        public List<string> Fill(string field, int userID, string startsWith)
        {
            // UserID must be set before BuildFromSelectionString runs, because the permissions
            // subquery formats it directly into the SQL text.
            UserID = userID;
            List<string> result = new List<string>();
            string filterField = null;
            string selectionField = null;

            // filterField resolution has three cases. A mapped field with a table name becomes
            // "Table.Column". A mapped field without one resolves only for qualifications. An
            // unmapped field also resolves only for qualifications; every other case leaves
            // filterField null.
            if (TableFieldNames.ContainsKey(field))
            {
                // Qualifications reach this branch because they are mapped with a null table name.
                if (string.IsNullOrEmpty(TableFieldNames[field].SourceTable))
                {
                    switch (field)
                    {
                        case TraxEquipmentViewList2Row.C_QUALIFICATIONS:
                            filterField = string.Format("QualificationDefinition.{0}", QualificationDefinition.C_CODE);    
                            break;
                    }
                }
                else
                {
                    // For example, C_OrganizationName becomes "TraxOrganization." plus the NameCol
                    // column name. That name is valid because TraxOrganization is joined without
                    // an alias.
                    filterField = string.Format("{0}.{1}", TableFieldNames[field].SourceTable, TableFieldNames[field].SourceField.Name);
                }
            }
            else
            {
                // Fields with no mapping at all, such as any name not registered in the
                // constructor, land here.
                switch (field)
                {
                    case TraxEquipmentViewList2Row.C_QUALIFICATIONS:
                        filterField = string.Format("QualificationDefinition.{0}", QualificationDefinition.C_CODE);    
                        break;
                }
            }
            
            // For example, Fill(C_City, ...) stops here with an empty list and runs no query,
            // since City is mapped with a null table name.
            if (string.IsNullOrEmpty(filterField))
            {
                return result;
            }
            
            // selectionField is not assigned above, so the selected expression is filterField
            // itself.
            if (selectionField == null)
            {
                selectionField = filterField;
            }
            
            // Recycle runs before this query's select text, parameters and where text are set on
            // the instance.
            Recycle();
            StringBuilder s = new StringBuilder();
            s.Append(string.Format("SELECT Distinct {0} AS ItemValue", selectionField));
            // The flag must be set before the FROM clause is built, so that the TraxCredential,
            // TraxCredentialQual and QualificationDefinition joins exist for
            // "QualificationDefinition.<Code>". It stays on the instance after Fill returns,
            // affecting later builds until the next Fill resets it.
            this.IncludeQualificationDetails = (field == TraxEquipmentViewList2Row.C_QUALIFICATIONS);
            // The FROM clause also depends on SelectedColumns. For example, a null SelectedColumns
            // adds the TraxCredential join even when the field is not a credential column.
            s.Append(BuildFromSelectionString());
            this.SelectCommandText = s.ToString();
            
            StringBuilder w = new StringBuilder();
            if (!string.IsNullOrEmpty(startsWith))
            {
                if (FilterFields.ContainsKey(field))
                {
                    // The prefix is applied only when the field's registered filter operations
                    // include "STARTWITH". Otherwise startsWith is ignored and every distinct
                    // value comes back.
                    if (Array.IndexOf(FilterFields[field].Operations, "STARTWITH") > -1)
                    {   
                        // The prefix becomes a LIKE pattern bound as @ItemValue. For example,
                        // "Tru" becomes "Tru%" and matches "Truck" but not "Fire Truck".
                        Parameter p = new Parameter(filterField, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
                        this.AddSelectParameter(p);
                        w.Append(" Where ");
                        w.Append(p.Clause);
                    }
                }
            }
            // ORDER BY is appended either way. Without a prefix, the where text is just " ORDER BY
            // Table.Column".
            w.Append(string.Format(" ORDER BY {0}", filterField));
            this.SelectWhereText = w.ToString();
            // The base Fill runs the assembled query and loads DataTable, which the loop below
            // reads.
            Fill();
            
            if (DataTable.Rows.Count > 0)
            {
                foreach (System.Data.DataRow r in DataTable.Rows)
                {
                    // Column 0 is ItemValue. DataUtility.ReadString converts each cell, so the
                    // list has one string per distinct value.
                    result.Add(Elledor.DataAccess.Common.DataUtility.ReadString(r[0]));
                }
            }
            
            return result;
        }  

        /// <summary>
        /// When the field is selected, returns " alias.SourceColumn as field". Otherwise returns "
        /// null as field", which keeps the column in the result even though its alias is not
        /// joined. Every field CustomSelection routes here is mapped in the constructor, so the
        /// TableFieldNames lookup finds it.
        /// </summary>
        private string resolvejoinedfield(string field, string tablename)
        {        
            // The same SelectedColumns test gates the matching join in BuildFromSelectionString.
            // Changing one without the other yields an unknown alias or a wasted join.
            if (SelectedColumns != null && SelectedColumns.Contains(field))
            {
                // For example, C_City with alias "TraxLocation" gives " TraxLocation.<City column>
                // as " plus the C_City name.
                return string.Format(" {2}.{1} as {0}", field, TableFieldNames[field].SourceField.Name, tablename);
            }
            else
            {
                // pad the row with a NULL value
                return string.Format(" null as {0}", field);
            }
        }

        /// <summary>
        /// Maps each column that needs an optional or aliased join to that alias. It returns null
        /// for every other column, including those mapped to TraxEquipment, TraxOrganization,
        /// Account or UserPermissions, and qualifications.
        /// </summary>
        protected override string CustomSelection(string field)
        {
             // LastUpdate is read from the "Trax" alias, joined only when this column is selected.
             if (field == TraxEquipmentViewList2Row.C_LastUpdate)
            {
                return resolvejoinedfield(field, "Trax");
            }
            else if (field == TraxEquipmentViewList2Row.C_RATEUOM)
            {
                return resolvejoinedfield(field, "uomReference");
            }
            else if (field == TraxEquipmentViewList2Row.C_NIMSTypeDescription)
            {
                return resolvejoinedfield(field, "refnimstype");
            }
            else if (field == TraxEquipmentViewList2Row.C_StatusCodeDescription)
            {
                return resolvejoinedfield(field, "refstatuscode");
            }
            else if (field == TraxEquipmentViewList2Row.C_OrganizationStateTerritory)
            {
                return resolvejoinedfield(field, "reforgstate");
            }
            else if (field == TraxEquipmentViewList2Row.C_COSTCODE || field == TraxEquipmentViewList2Row.C_RATE)
            {
                // Cost code and rate share the TraxBilling join. That join is also added when only
                // the unit of measure is selected.
                return resolvejoinedfield(field, "TraxBilling");

            }
            else if (field == TraxEquipmentViewList2Row.C_StatusCode
                || field == TraxEquipmentViewList2Row.C_Deployable
                || field == TraxEquipmentViewList2Row.C_NIMSType
                || field == TraxEquipmentViewList2Row.C_Latitude
                || field == TraxEquipmentViewList2Row.C_Longitude
                || field == TraxEquipmentViewList2Row.C_Address1
                || field == TraxEquipmentViewList2Row.C_Address2
                || field == TraxEquipmentViewList2Row.C_City
                || field == TraxEquipmentViewList2Row.C_PostalCode
                || field == TraxEquipmentViewList2Row.C_Contact1NameFirst
                || field == TraxEquipmentViewList2Row.C_Contact1NameLast
                || field == TraxEquipmentViewList2Row.C_Contact1Phone
                || field == TraxEquipmentViewList2Row.C_Contact2NameFirst
                || field == TraxEquipmentViewList2Row.C_Contact2NameLast
                || field == TraxEquipmentViewList2Row.C_Contact2Phone)
            {
                // All fifteen location columns read from one LEFT JOIN of TraxLocation. Equipment
                // without a location row gets nulls here.
                return resolvejoinedfield(field, "TraxLocation");
            }
            else if (field == TraxEquipmentViewList2Row.C_CredentialExpirationDate || field == TraxEquipmentViewList2Row.C_CredentialIssueDate || field == TraxEquipmentViewList2Row.C_CredentialCopies)
            {
                // The credential join is added when SelectedColumns is null, but
                // resolvejoinedfield then returns null for these columns, since none is selected.
                return resolvejoinedfield(field, "TraxCredential");
            }
            else if (field == TraxEquipmentViewList2Row.C_OrganizationType)
            {
                // Organization type uses the unaliased table name "Reference", matching the INNER
                // JOIN added for C_OrganizationType.
                return resolvejoinedfield(field, "Reference");
            }
            else if (field == TraxEquipmentViewList2Row.C_AccountRelationship)
            {
                return resolvejoinedfield(field, "AccountRef");
            }
            // A null result marks the field as not handled by this override.
            return null;
        }
        
        /// <summary>
        /// Builds the FROM clause. Four INNER JOINs are fixed: organization, grouped user
        /// permissions, organization-account link and account. Optional joins follow, each gated by
        /// SelectedColumns or IncludeQualificationDetails. Later joins reference aliases from
        /// earlier ones, so their order matters.
        /// </summary>
        protected override string BuildFromSelectionString() 
        {        
             // Build Query To Join Tables:
            StringBuilder b = new StringBuilder();

            // Equipment is the base table. Each equipment row must match its organization by the
            // org key to appear at all.
            b.Append(" FROM");
            b.Append(" TraxEquipment");
            b.Append(" INNER JOIN TraxOrganization ON");
            b.Append(string.Format(" TraxEquipment.{0}", TraxEquipment.C_ORGTRAXID));
            b.Append(" =");
            b.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));        

            // Apply User Permissions
            b.Append(" INNER JOIN");
            // The permission subquery groups by user, organization, account relationship and type
            // code. MAX over the 0/1 casts means any granting row wins: rows with update 0 and
            // update 1 for one group give update 1.
            b.Append(string.Format(" (select {0}", UserPermissions.C_USERID));
            b.Append(string.Format(", {0}", UserPermissions.C_ORGTRAXID));
            b.Append(string.Format(", {0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
            b.Append(string.Format(", {0}", UserPermissions.C_TYPECODE));
            // ItemRead is filtered to 1 before grouping, so its MAX is 1 in every group that
            // survives.
            b.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMREAD));
            b.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMUPDATE));
            b.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMDELETE));
            b.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMPRINT));
            // Rows are limited to the current UserID, type code 2 and readable entries. An
            // organization with no such row drops all its equipment through the INNER JOIN.
            b.Append(
                string.Format(" from UserPermissions  where {0} = {1} and {2} = {3} and {4} = {5}", 
                    UserPermissions.C_USERID, UserID,
                    UserPermissions.C_TYPECODE, 2,
                    UserPermissions.C_ITEMREAD, 1
                  )                
            );
            // Groups differing only in account relationship stay separate, so one organization can
            // match more than one permission row and repeat its equipment.
            b.Append(
                string.Format("  group by  {0}, {1}, {2}, {3}", 
                    UserPermissions.C_USERID, UserPermissions.C_ORGTRAXID, UserPermissions.C_ACCOUNTRELATIONSHIP, UserPermissions.C_TYPECODE
               )
            );
            b.Append(") ");
            b.Append("UserPermissions");
            b.Append(" ON");
            b.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));
            b.Append(" =");
            b.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));        

            // Account links join on the permission row's organization key. Each matching account
            // link yields its own output row for the same equipment.
            b.Append(" INNER JOIN TraxOrganizationAccount ON");
            b.Append(string.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_TRAXID));
            b.Append(" =");
            b.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));        

            b.Append(" INNER JOIN Account ON");
            b.Append(string.Format(" Account.{0}", Account.C_ACCOUNTID));
            b.Append(" =");
            b.Append(string.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_ACCOUNTID));        


            // The INNER JOIN on AccountRef can drop rows whose relationship code has no Reference
            // row in category 48. This happens only when the column is selected.
            if (SelectedColumns != null && SelectedColumns.Contains(TraxEquipmentViewList2Row.C_AccountRelationship))
            {
                b.Append(" INNER JOIN Reference AccountRef ON");
                b.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
                b.Append(" =");
                b.Append(string.Format(" AccountRef.{0}", Reference.C_CODE));
                b.Append(" AND");
                b.Append(string.Format(" AccountRef.{0}", Reference.C_REFERENCECATEGORYID));
                b.Append(string.Format(" = {0}", 48));
            }

            // This join is INNER, so selecting organization type removes equipment whose
            // organization type code has no Reference row in category 3.
            if (SelectedColumns != null && SelectedColumns.Contains(TraxEquipmentViewList2Row.C_OrganizationType))
            {
                b.Append(" INNER JOIN Reference ON");
                b.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TYPECODE));
                b.Append(" =");
                b.Append(string.Format(" Reference.{0}", Reference.C_CODE));
                b.Append(" AND");
                b.Append(string.Format(" Reference.{0}", Reference.C_REFERENCECATEGORYID));
                b.Append(string.Format(" = {0}", 3));
            }

            // The credential LEFT JOIN is added for qualification lookups, for a null
            // SelectedColumns, or for any credential column. Equipment without a credential keeps
            // its row with nulls, matched on both equipment and organization keys.
            if (this.IncludeQualificationDetails || SelectedColumns == null
                || (SelectedColumns.Contains(TraxEquipmentViewList2Row.C_CredentialExpirationDate) || SelectedColumns.Contains(TraxEquipmentViewList2Row.C_CredentialIssueDate) || SelectedColumns.Contains(TraxEquipmentViewList2Row.C_CredentialCopies))   
            )
            {        
                b.Append(" LEFT JOIN TraxCredential ON");
                b.Append(string.Format(" TraxEquipment.{0}", TraxEquipment.C_TRAXID));
                b.Append(" =");
                b.Append(string.Format(" TraxCredential.{0}", TraxCredential.C_TRAXID));
                b.Append(" AND");
                b.Append(string.Format(" TraxEquipment.{0}", TraxEquipment.C_ORGTRAXID));
                b.Append(" =");
                b.Append(string.Format(" TraxCredential.{0}", TraxCredential.C_ORGTRAXID));
            }

            // These joins use the TraxCredential columns. The condition above also includes
            // IncludeQualificationDetails, so TraxCredential is always joined first. Each
            // qualification produces its own row.
            if (this.IncludeQualificationDetails)
            {            
                b.Append(" LEFT JOIN TraxCredentialQual ON");
                b.Append(string.Format(" TraxCredential.{0}", TraxCredential.C_TRAXCREDENTIALID));
                b.Append(" =");
                b.Append(string.Format(" TraxCredentialQual.{0}", TraxCredentialQual.C_TRAXCREDENTIALID));
                b.Append(" LEFT JOIN QualificationDefinition ON");
                b.Append(string.Format(" TraxCredentialQual.{0}", TraxCredentialQual.C_QUALIFICATIONDEFINITIONID));
                b.Append(" =");
                b.Append(string.Format(" QualificationDefinition.{0}", QualificationDefinition.C_QUALIFICATIONDEFINITIONID));                
            }
                        

            // The Trax join supplies the row-version value that CustomSelection exposes as
            // LastUpdate.
            if (SelectedColumns != null && SelectedColumns.Contains(TraxEquipmentViewList2Row.C_LastUpdate))
            {        
                b.Append(" LEFT JOIN Trax ON");
                b.Append(string.Format(" TraxEquipment.{0}", TraxEquipment.C_TRAXID));
                b.Append(" =");
                b.Append(string.Format(" Trax.{0}", Trax.C_TRAXID));
            }

            

            // The status and NIMS description columns also require this join, because
            // refstatuscode and refnimstype join on TraxLocation columns further down.
            if (SelectedColumns != null &&
                (
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_StatusCodeDescription) ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_NIMSTypeDescription) ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_StatusCode) ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_Deployable) ||                
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_NIMSType) ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_Latitude)  ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_Longitude) ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_Address1) ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_Address2) ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_City) ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_PostalCode) ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_Contact1NameFirst) ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_Contact1NameLast) ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_Contact1Phone) ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_Contact2NameFirst) ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_Contact2NameLast) ||
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_Contact2Phone) 
                )
            )
            {        
                b.Append(" LEFT JOIN TraxLocation ON");
                b.Append(string.Format(" TraxEquipment.{0}", TraxEquipment.C_TRAXID));
                b.Append(" =");
                b.Append(string.Format(" TraxLocation.{0}", TraxLocation.C_TRAXID));
            }

            // Unit of measure triggers this join because uomReference joins on the TraxBilling
            // RateUOM column below.
            if (SelectedColumns != null &&
                (
                    SelectedColumns.Contains(TraxEquipmentViewList2Row.C_RATEUOM)
                    || SelectedColumns.Contains(TraxEquipmentViewList2Row.C_COSTCODE)
                    || SelectedColumns.Contains(TraxEquipmentViewList2Row.C_RATE)
                )
            )
            {        
                b.Append(" LEFT JOIN TraxBilling ON");
                b.Append(string.Format(" TraxEquipment.{0}", TraxEquipment.C_TRAXID));
                b.Append(" =");
                b.Append(string.Format(" TraxBilling.{0}", TraxBilling.C_TRAXID));                
            }
            

            // Unlike the other reference lookups below, this one is INNER. Selecting the
            // organization state drops organizations whose state code has no category 2 Reference
            // row.
            if (SelectedColumns != null && SelectedColumns.Contains(TraxEquipmentViewList2Row.C_OrganizationStateTerritory))
            {
                b.Append(" INNER JOIN Reference reforgstate ON");
                b.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_STATETERRITORYCODE));
                b.Append(" =");
                b.Append(string.Format(" reforgstate.{0}", Reference.C_CODE));
                b.Append(" AND");
                b.Append(string.Format(" reforgstate.{0}", Reference.C_REFERENCECATEGORYID));
                b.Append(string.Format(" = {0}", 2));
            }

            // This LEFT JOIN relies on TraxLocation, which the condition at the location join
            // guarantees whenever this column is selected.
            if (SelectedColumns != null && SelectedColumns.Contains(TraxEquipmentViewList2Row.C_StatusCodeDescription))
            {
                b.Append(" LEFT JOIN Reference refstatuscode ON");
                b.Append(string.Format(" TraxLocation.{0}", TraxLocation.C_STATUSCODE));
                b.Append(" =");
                b.Append(string.Format(" refstatuscode.{0}", Reference.C_CODE));
                b.Append(" AND");
                b.Append(string.Format(" refstatuscode.{0}", Reference.C_REFERENCECATEGORYID));
                b.Append(string.Format(" = {0}", 46));
            }

            // This also relies on the TraxLocation join. Equipment without a matching category 36
            // row keeps a null description.
            if (SelectedColumns != null && SelectedColumns.Contains(TraxEquipmentViewList2Row.C_NIMSTypeDescription))
            {
                b.Append(" LEFT JOIN Reference refnimstype ON");
                b.Append(string.Format(" TraxLocation.{0}", TraxLocation.C_NIMSTYPE));
                b.Append(" =");
                b.Append(string.Format(" refnimstype.{0}", Reference.C_CODE));
                b.Append(" AND");
                b.Append(string.Format(" refnimstype.{0}", Reference.C_REFERENCECATEGORYID));
                b.Append(string.Format(" = {0}", 36));
            }

            // This joins on TraxBilling.RateUOM, which is available because the billing join above
            // includes C_RATEUOM in its condition.
            if (SelectedColumns != null && SelectedColumns.Contains(TraxEquipmentViewList2Row.C_RATEUOM))
            {

                b.Append(" LEFT JOIN Reference uomReference ON");
                b.Append(string.Format(" TraxBilling.{0}", TraxBilling.C_RATEUOM));
                b.Append(" =");
                b.Append(string.Format(" uomReference.{0}", Reference.C_CODE));
                b.Append(" AND");
                b.Append(string.Format(" uomReference.{0}", Reference.C_REFERENCECATEGORYID));
                b.Append(string.Format(" = {0}", 47));                
            }

            return (b.ToString());
        }

        /// <summary>
        /// Replaces the filter clause only when the filter asks to include children and targets the
        /// organization key or name. It returns null in every other case, including a null filter.
        /// </summary>
        protected override string OverrideFilter(IFilterData f, int parmfiltercount) 
        {
            string filter = null;

            if (f != null)
            {
                if (f.IncludeChildren)
                {
                    if (f.Field == TraxEquipmentViewList2Row.C_OrganizationPK)
                    {                    
                        // The filter value is compared with the organization view's PK, and the
                        // result is applied through this view's OrganizationPK column.
                        filter = BuildOrgChildrenFilterString(
                            TraxOrganizationViewList2Row.C_PK,
                            TraxEquipmentViewList2Row.C_OrganizationPK,
                            f,
                            parmfiltercount
                        );

                    }

                    else if (f.Field == TraxEquipmentViewList2Row.C_OrganizationName)
                    {

                        // A name filter is matched against the organization view's Name column,
                        // but still restricts this view through OrganizationPK, the same as the
                        // key case.
                        filter = BuildOrgChildrenFilterString(
                            TraxOrganizationViewList2Row.C_Name,
                            TraxEquipmentViewList2Row.C_OrganizationPK,
                            f,
                            parmfiltercount
                        );

                    }
                    
               }
            }

            return filter;
        }

        /// <summary>
        /// Typed list wrapper behind Rows. It builds a row object for each index read and rejects
        /// writes.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxEquipmentViewList2Row>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }
            /// <summary>
            /// The index goes straight to DataTable.Rows with no bounds check here. Out-of-range
            /// reads fail inside DataRowCollection instead of with the class indexer's
            /// ArgumentOutOfRangeException.
            /// </summary>
            public override TraxEquipmentViewList2Row this[int index]
            {
                get { return new TraxEquipmentViewList2Row(this.Table, this.Table.DataTable.Rows[index]); }
                // Assignment is routed to NotSupported, so elements of Rows cannot be replaced.
                set { ReadOnlyTableWrapper<TraxEquipmentViewList2Row>.NotSupported(); }
            }
        }
    }
}
