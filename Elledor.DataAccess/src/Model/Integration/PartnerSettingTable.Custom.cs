// Custom methods for PartnerSetting Table

using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Integration
{
    public partial class PartnerSettingTable
    {
        /// <summary>
        /// Calls Fill() and sets SelectWhereText to select PartnerSettings that match the given values;
        /// if the PartneSetting exists, its Value is UPDATED
        /// otherwise, a new PartnerSetting is inserted into the database
        /// </summary>
        public PartnerSetting AddPartnerSetting(string appName, string setting, string value, int partnerInterfaceID)
        {
            Clear(false);

            // prepare the select query
            Parameter appNameParameter = new Parameter(AppNameCol, appName);
            // The earlier rows and parameters are cleared before these parameters are added,
            // like the other Fill methods.
            Parameter settingParameter = new Parameter(SettingCol, setting);
            AddSelectParameter(appNameParameter);
            AddSelectParameter(settingParameter);

            StringBuilder whereText = new StringBuilder();
            whereText.Append(" WHERE ");
            whereText.Append(appNameParameter.Clause);
            whereText.Append(" AND ");
            whereText.Append(settingParameter.Clause);
            // int.MinValue means "no interface": the interface filter is left out, so the lookup
            // matches on AppName and Setting alone. For example, AddPartnerSetting("app", "s",
            // "v", int.MinValue) searches with only two conditions.
            if (partnerInterfaceID != int.MinValue)
            {
                Parameter partnerInterfaceIDParameter = new Parameter(PartnerInterfaceIDCol, partnerInterfaceID);
                AddSelectParameter(partnerInterfaceIDParameter);
                whereText.Append(" AND ");
                whereText.Append(partnerInterfaceIDParameter.Clause);
            }
            SelectWhereText = whereText.ToString();
            Fill();


            PartnerSetting partnerSetting = null;
            // Only exactly one match counts as an existing setting to update. Zero matches, or
            // several matches when the interface filter was skipped, lead to a new row being
            // inserted. Type is neither part of the lookup nor set on a new row.
            if (DataTable.Rows.Count == 1)
            {
                // update
                partnerSetting = this.Rows[0];
            }
            else
            {
                // insert
                partnerSetting = NewRow();
                partnerSetting.AppName = appName;
                partnerSetting.Setting = setting;
                // The interface ID is stored as given, so a call with int.MinValue writes that
                // value into the new row.
                partnerSetting.PartnerInterfaceID = partnerInterfaceID;
                Add(partnerSetting);
            }
            // Value is assigned after the branch so that both the found row and the new row get it
            // before the single Update() call.
            partnerSetting.Value = value;
            Update();

            return partnerSetting;
        }

        /// <summary>
        /// Loads every setting for one interface and type. The results are read afterwards through
        /// Rows or DataTable, since nothing is returned.
        /// </summary>
        public void FillByPartnerInterfaceID(int partnerInterfaceId, int type)
        {
            Clear(false);

            Parameter partnerInterfaceIdParam = new Parameter(PartnerInterfaceIDCol, partnerInterfaceId);
            Parameter typeParam = new Parameter(TypeCol, type);

            AddSelectParameter(partnerInterfaceIdParam);
            AddSelectParameter(typeParam);

            this.SelectWhereText = " where " + partnerInterfaceIdParam.Clause + " and " + typeParam.Clause;

            Fill();
        }

        /// <summary>
        /// Like FillByPartnerInterfaceID, but filters by application name instead of type, so
        /// settings of all types for that interface and application are loaded.
        /// </summary>
        public void FillByPartnerInterfaceAppName(int partnerInterfaceId, string appName)
        {
            Clear(false);

            Parameter partnerInterfaceIdParam = new Parameter(PartnerInterfaceIDCol, partnerInterfaceId);
            Parameter appNameParam = new Parameter(AppNameCol, appName);

            AddSelectParameter(partnerInterfaceIdParam);
            AddSelectParameter(appNameParam);

            this.SelectWhereText = " where " + partnerInterfaceIdParam.Clause + " and " + appNameParam.Clause;
            
            Fill();
        }

        /// <summary>
        /// Looks up one setting by all four values without creating anything. Unlike
        /// AddPartnerSetting, the interface ID is always filtered on, even when it is int.MinValue.
        /// </summary>
        public PartnerSetting GetSetting(int partnerInterfaceId, int type, string appName, string setting)
        {
            Clear(false);

            Parameter partnerInterfaceIdParam = new Parameter(PartnerInterfaceIDCol, partnerInterfaceId);
            Parameter typeParam = new Parameter(TypeCol, type);
            Parameter appNameParam = new Parameter(AppNameCol, appName);
            Parameter settingParam = new Parameter(SettingCol, setting);

            AddSelectParameter(partnerInterfaceIdParam);
            AddSelectParameter(typeParam);
            AddSelectParameter(appNameParam);
            AddSelectParameter(settingParam);

            this.SelectWhereText = " where " + partnerInterfaceIdParam.Clause + " and " + 
                typeParam.Clause + " and " + appNameParam.Clause + " and " + settingParam.Clause;
            
            Fill();

            PartnerSetting partnerSetting = null;
            // Returns null when no row matches and also when more than one matches, so a null
            // result does not prove the setting is absent.
            if (Rows.Count == 1)
            {
                partnerSetting = Rows[0];
            }
            return partnerSetting;
        }
    }
}
