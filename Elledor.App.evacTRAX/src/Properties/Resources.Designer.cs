// Strongly typed access to Properties/Resources.resx.
namespace Elledor.App.evacTRAX.Properties {
    using System.Globalization;
    using System.Resources;

    internal class Resources {
        private static ResourceManager resourceMan;

        internal static CultureInfo Culture { get; set; }

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Elledor.App.evacTRAX.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>Looks up a localized string similar to Barcode Error.</summary>
        internal static string CapBarcodeError { get { return ResourceManager.GetString("CapBarcodeError", Culture); } }

        /// <summary>Looks up a localized string similar to Confirm Overwrite.</summary>
        internal static string CapConfirmOverwrite { get { return ResourceManager.GetString("CapConfirmOverwrite", Culture); } }

        /// <summary>Looks up a localized string similar to Update Configuration.</summary>
        internal static string CapDoConfigUpdate { get { return ResourceManager.GetString("CapDoConfigUpdate", Culture); } }

        /// <summary>Looks up a localized string similar to Badge Design Error.</summary>
        internal static string CapErrOpenDesign { get { return ResourceManager.GetString("CapErrOpenDesign", Culture); } }

        /// <summary>Looks up a localized string similar to Invalid Entry.</summary>
        internal static string CapInvalidEntry { get { return ResourceManager.GetString("CapInvalidEntry", Culture); } }

        /// <summary>Looks up a localized string similar to Invalid Organization Information.</summary>
        internal static string CapInvalidOrgInfo { get { return ResourceManager.GetString("CapInvalidOrgInfo", Culture); } }

        /// <summary>Looks up a localized string similar to No Organization Information.</summary>
        internal static string CapNoOrgInfo { get { return ResourceManager.GetString("CapNoOrgInfo", Culture); } }

        /// <summary>Looks up a localized string similar to Incident Started.</summary>
        internal static string CapOnCloseIncidentStarted { get { return ResourceManager.GetString("CapOnCloseIncidentStarted", Culture); } }

        /// <summary>Looks up a localized string similar to Print Error.</summary>
        internal static string CapPrintError { get { return ResourceManager.GetString("CapPrintError", Culture); } }

        /// <summary>Looks up a localized string similar to Server Timed Out.</summary>
        internal static string CapServerTimedOut { get { return ResourceManager.GetString("CapServerTimedOut", Culture); } }

        /// <summary>Looks up a localized string similar to End Incident.</summary>
        internal static string CapVerifyEndIncident { get { return ResourceManager.GetString("CapVerifyEndIncident", Culture); } }

        /// <summary>Looks up a localized string similar to Warning.</summary>
        internal static string CapWarning { get { return ResourceManager.GetString("CapWarning", Culture); } }

        /// <summary>Looks up a localized string similar to --.</summary>
        internal static string CodeNoState { get { return ResourceManager.GetString("CodeNoState", Culture); } }

        /// <summary>Looks up a localized string similar to The barcode could not be created..</summary>
        internal static string ErrBarcodeCreation { get { return ResourceManager.GetString("ErrBarcodeCreation", Culture); } }

        /// <summary>Looks up a localized string similar to The evacuee ID must not be empty..</summary>
        internal static string ErrEvacueeIDEmpty { get { return ResourceManager.GetString("ErrEvacueeIDEmpty", Culture); } }

        /// <summary>Looks up a localized string similar to The date of birth cannot be in the future..</summary>
        internal static string ErrFutureDOB { get { return ResourceManager.GetString("ErrFutureDOB", Culture); } }

        /// <summary>Looks up a localized string similar to The incident could not be ended..</summary>
        internal static string ErrIncidentNotEnded { get { return ResourceManager.GetString("ErrIncidentNotEnded", Culture); } }

        /// <summary>Looks up a localized string similar to The incident could not be started..</summary>
        internal static string ErrIncidentNotStarted { get { return ResourceManager.GetString("ErrIncidentNotStarted", Culture); } }

        /// <summary>Looks up a localized string similar to The incident could not be updated..</summary>
        internal static string ErrIncidentNotUpdated { get { return ResourceManager.GetString("ErrIncidentNotUpdated", Culture); } }

        /// <summary>Looks up a localized string similar to An assignment must be selected..</summary>
        internal static string ErrNoAssignment { get { return ResourceManager.GetString("ErrNoAssignment", Culture); } }

        /// <summary>Looks up a localized string similar to The evacuee {0} ({1}) could not be saved..</summary>
        internal static string ErrNoEvacueeSave { get { return ResourceManager.GetString("ErrNoEvacueeSave", Culture); } }

        /// <summary>Looks up a localized string similar to A first name must be entered..</summary>
        internal static string ErrNoFirstName { get { return ResourceManager.GetString("ErrNoFirstName", Culture); } }

        /// <summary>Looks up a localized string similar to A last name must be entered..</summary>
        internal static string ErrNoLastName { get { return ResourceManager.GetString("ErrNoLastName", Culture); } }

        /// <summary>Looks up a localized string similar to The head of the family could not be saved..</summary>
        internal static string ErrNoParentSave { get { return ResourceManager.GetString("ErrNoParentSave", Culture); } }

        /// <summary>Looks up a localized string similar to The badge design could not be opened..</summary>
        internal static string ErrOpenDesign { get { return ResourceManager.GetString("ErrOpenDesign", Culture); } }

        /// <summary>Looks up a localized string similar to The options could not be saved..</summary>
        internal static string ErrOptionsNotSaved { get { return ResourceManager.GetString("ErrOptionsNotSaved", Culture); } }

        /// <summary>Looks up a localized string similar to An error occurred while printing..</summary>
        internal static string ErrPrint { get { return ResourceManager.GetString("ErrPrint", Culture); } }

        /// <summary>Looks up a localized string similar to The print settings could not be saved.{0}They will be used for this session only..</summary>
        internal static string ErrSettingsNotSaved { get { return ResourceManager.GetString("ErrSettingsNotSaved", Culture); } }

        /// <summary>Looks up a localized string similar to An unexpected error occurred..</summary>
        internal static string ErrUnexpected { get { return ResourceManager.GetString("ErrUnexpected", Culture); } }

        /// <summary>Looks up a localized string similar to The badge design could not be opened..</summary>
        internal static string FailedDesignOpen { get { return ResourceManager.GetString("FailedDesignOpen", Culture); } }

        /// <summary>Looks up a localized string similar to No badge design is selected..</summary>
        internal static string FailedDesignSelect { get { return ResourceManager.GetString("FailedDesignSelect", Culture); } }

        /// <summary>Looks up a localized string similar to No badge project is selected..</summary>
        internal static string FailedProjectSelect { get { return ResourceManager.GetString("FailedProjectSelect", Culture); } }

        /// <summary>Looks up a localized string similar to Head of Family.</summary>
        internal static string FamilyTypeHead { get { return ResourceManager.GetString("FamilyTypeHead", Culture); } }

        /// <summary>Looks up a localized string similar to Family Member.</summary>
        internal static string FamilyTypeMember { get { return ResourceManager.GetString("FamilyTypeMember", Culture); } }

        /// <summary>Looks up a localized string similar to (None).</summary>
        internal static string ItemNoState { get { return ResourceManager.GetString("ItemNoState", Culture); } }

        /// <summary>Looks up a localized string similar to Encode.</summary>
        internal static string LblEncodeButton { get { return ResourceManager.GetString("LblEncodeButton", Culture); } }

        /// <summary>Looks up a localized string similar to Encode when complete.</summary>
        internal static string LblEncodeCheckbox { get { return ResourceManager.GetString("LblEncodeCheckbox", Culture); } }

        /// <summary>Looks up a localized string similar to Encode Badge....</summary>
        internal static string LblEncodeMenu { get { return ResourceManager.GetString("LblEncodeMenu", Culture); } }

        /// <summary>Looks up a localized string similar to End Incident.</summary>
        internal static string LblEndIncident { get { return ResourceManager.GetString("LblEndIncident", Culture); } }

        /// <summary>Looks up a localized string similar to Print.</summary>
        internal static string LblPrintButton { get { return ResourceManager.GetString("LblPrintButton", Culture); } }

        /// <summary>Looks up a localized string similar to Print when complete.</summary>
        internal static string LblPrintCheckbox { get { return ResourceManager.GetString("LblPrintCheckbox", Culture); } }

        /// <summary>Looks up a localized string similar to Print Badge....</summary>
        internal static string LblPrintMenu { get { return ResourceManager.GetString("LblPrintMenu", Culture); } }

        /// <summary>Looks up a localized string similar to Start Incident.</summary>
        internal static string LblStartIncident { get { return ResourceManager.GetString("LblStartIncident", Culture); } }

        /// <summary>Looks up a localized string similar to The scanned information will replace the information entered.{0}Do you want to continue?.</summary>
        internal static string MsgConfirmOverwrite { get { return ResourceManager.GetString("MsgConfirmOverwrite", Culture); } }

        /// <summary>Looks up a localized string similar to The configuration has changed. Do you want to update it now?.</summary>
        internal static string MsgDoConfigUpdate { get { return ResourceManager.GetString("MsgDoConfigUpdate", Culture); } }

        /// <summary>Looks up a localized string similar to The organization information is not valid.{0}Please correct it in Options..</summary>
        internal static string MsgInvalidOrgInfo { get { return ResourceManager.GetString("MsgInvalidOrgInfo", Culture); } }

        /// <summary>Looks up a localized string similar to No organization information has been entered. Please enter it in Options before starting an incident..</summary>
        internal static string MsgNoOrgInfo { get { return ResourceManager.GetString("MsgNoOrgInfo", Culture); } }

        /// <summary>Looks up a localized string similar to An incident is still in progress.{0}Do you want to exit?.</summary>
        internal static string MsgOnCloseIncidentStarted { get { return ResourceManager.GetString("MsgOnCloseIncidentStarted", Culture); } }

        /// <summary>Looks up a localized string similar to The social security number is not valid..</summary>
        internal static string MsgSSNInvalid { get { return ResourceManager.GetString("MsgSSNInvalid", Culture); } }

        /// <summary>Looks up a localized string similar to Scanned information can only be used for a new evacuee..</summary>
        internal static string MsgScanOnlyNew { get { return ResourceManager.GetString("MsgScanOnlyNew", Culture); } }

        /// <summary>Looks up a localized string similar to Receiving external data from {0}....</summary>
        internal static string MsgServerExternalData { get { return ResourceManager.GetString("MsgServerExternalData", Culture); } }

        /// <summary>Looks up a localized string similar to Merging external data....</summary>
        internal static string MsgServerExternalDataMerge { get { return ResourceManager.GetString("MsgServerExternalDataMerge", Culture); } }

        /// <summary>Looks up a localized string similar to Receiving data from {0}....</summary>
        internal static string MsgServerReceive { get { return ResourceManager.GetString("MsgServerReceive", Culture); } }

        /// <summary>Looks up a localized string similar to Merging received data....</summary>
        internal static string MsgServerReceiveMerge { get { return ResourceManager.GetString("MsgServerReceiveMerge", Culture); } }

        /// <summary>Looks up a localized string similar to Sending data to {0}....</summary>
        internal static string MsgServerSend { get { return ResourceManager.GetString("MsgServerSend", Culture); } }

        /// <summary>Looks up a localized string similar to Marking sent data....</summary>
        internal static string MsgServerSendMark { get { return ResourceManager.GetString("MsgServerSendMark", Culture); } }

        /// <summary>Looks up a localized string similar to Preparing data for {0}....</summary>
        internal static string MsgServerSendPrep { get { return ResourceManager.GetString("MsgServerSendPrep", Culture); } }

        /// <summary>Looks up a localized string similar to Testing connection to {0}....</summary>
        internal static string MsgServerTest { get { return ResourceManager.GetString("MsgServerTest", Culture); } }

        /// <summary>Looks up a localized string similar to The server {0} did not respond in time..</summary>
        internal static string MsgServerTimedOut { get { return ResourceManager.GetString("MsgServerTimedOut", Culture); } }

        /// <summary>Looks up a localized string similar to Are you sure you want to end the incident?.</summary>
        internal static string MsgVerifyEndIncident { get { return ResourceManager.GetString("MsgVerifyEndIncident", Culture); } }

        /// <summary>Looks up a localized string similar to No Incident.</summary>
        internal static string NoIncidentName { get { return ResourceManager.GetString("NoIncidentName", Culture); } }

        /// <summary>Looks up a localized string similar to None.</summary>
        internal static string NoIncidentNum { get { return ResourceManager.GetString("NoIncidentNum", Culture); } }

        /// <summary>Looks up a localized string similar to (None).</summary>
        internal static string NullAssignment { get { return ResourceManager.GetString("NullAssignment", Culture); } }

        /// <summary>Looks up a localized string similar to (None).</summary>
        internal static string NullClass { get { return ResourceManager.GetString("NullClass", Culture); } }

        /// <summary>Looks up a localized string similar to {0} - {1}.</summary>
        internal static string PrintJobTitle { get { return ResourceManager.GetString("PrintJobTitle", Culture); } }

        /// <summary>Looks up a localized string similar to Auto Encode.</summary>
        internal static string TxtAutoEncode { get { return ResourceManager.GetString("TxtAutoEncode", Culture); } }

        /// <summary>Looks up a localized string similar to Auto Print.</summary>
        internal static string TxtAutoPrint { get { return ResourceManager.GetString("TxtAutoPrint", Culture); } }

        /// <summary>Looks up a localized string similar to End Incident.</summary>
        internal static string TxtBtnEndIncident { get { return ResourceManager.GetString("TxtBtnEndIncident", Culture); } }

        /// <summary>Looks up a localized string similar to Start Incident.</summary>
        internal static string TxtBtnStartIncident { get { return ResourceManager.GetString("TxtBtnStartIncident", Culture); } }

        /// <summary>Looks up a localized string similar to Evacuee.</summary>
        internal static string TxtEvacueeRole { get { return ResourceManager.GetString("TxtEvacueeRole", Culture); } }

        /// <summary>Looks up a localized string similar to Manual Encode.</summary>
        internal static string TxtManualEncode { get { return ResourceManager.GetString("TxtManualEncode", Culture); } }

        /// <summary>Looks up a localized string similar to Manual Print.</summary>
        internal static string TxtManualPrint { get { return ResourceManager.GetString("TxtManualPrint", Culture); } }

        /// <summary>Looks up a localized string similar to {0} evacuee(s) found.</summary>
        internal static string TxtSearchResults { get { return ResourceManager.GetString("TxtSearchResults", Culture); } }

        /// <summary>Looks up a localized string similar to Unknown.</summary>
        internal static string TxtUnknownTagOutput { get { return ResourceManager.GetString("TxtUnknownTagOutput", Culture); } }

        internal static System.Drawing.Icon ApplicationIcon { get { return (System.Drawing.Icon)ResourceManager.GetObject("ApplicationIcon", Culture); } }

        internal static System.Drawing.Bitmap ImgScanCfgOff { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ImgScanCfgOff", Culture); } }

        internal static System.Drawing.Bitmap ImgScanCfgOn { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ImgScanCfgOn", Culture); } }

        internal static System.Drawing.Bitmap SplashImage { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("SplashImage", Culture); } }

        internal static System.Drawing.Bitmap form_options { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("form_options", Culture); } }
    }
}
