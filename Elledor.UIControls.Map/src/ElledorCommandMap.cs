using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Elledor.App.Command.Conduit;

namespace Elledor.UIControls.Map
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class ElledorCommandMap : UserControl, IUIDestination
    {
        /// <summary>
        /// Zoom level used by the single-argument CenterAndZoom overload.
        /// </summary>
        private const int defaultZoom = 16;

        /// <summary>
        /// Entity type awaiting a new location, from an address search or a click-to-place; None
        /// means nothing is pending.
        /// </summary>
        private ResourceItemType movingType;
        /// <summary>
        /// Application ID of the entity being moved; int.MinValue is the "nothing selected"
        /// sentinel checked by SelectedID and reset after each click-to-place.
        /// </summary>
        private int movingID = int.MinValue;
        /// <summary>
        /// True once PrepareForClickMove has armed a placement; while set, the next map mouse-up
        /// moves the entity and OnLocationFound ignores search results.
        /// </summary>
        private bool isClickingToPlace;
        /// <summary>
        /// Set by the Set Incident Location button and cleared by the next map mouse-up, which then
        /// places the incident region at the clicked point.
        /// </summary>
        private bool isActivelySelectingIncidentLoc;
        /// <summary>
        /// Set only by OnMapLoaded, so it stays true for the control's lifetime even across Refresh
        /// reloads.
        /// </summary>
        private bool isMapLoaded;
        private string htmlPath;
        /// <summary>
        /// Built once and reused so that each LoadMap queues the same delegate through BeginInvoke.
        /// </summary>
        private Action<string> loadMapAction;
        private ElledorCommandMapManager _mapManager;
        /// <summary>
        /// Centre used when the radius spinner changes; until a location is set it is a
        /// default-constructed VELatLong.
        /// </summary>
        private VELatLong incidentLocation = new VELatLong();
        /// <summary>
        /// Maps application IDs to the identifiers returned by the page script. One dictionary
        /// serves all entity types, so an ID already added as one type makes a later AddNew call of
        /// another type take its update path instead.
        /// </summary>
        private Dictionary<int, string> ids = new Dictionary<int, string>();

        public ElledorCommandMap()
        {
            InitializeComponent();
            // The manager is given this control; ResetMap replaces it with a fresh one.
            _mapManager = new ElledorCommandMapManager(this);
        }

        #region Code Conversion

        /// <summary>
        /// Accepts a digit, a category word or a colour for the same level, so "1", "Immediate" and
        /// "Red" all give PatientRed. Any other value, including null, falls to default and gives
        /// PatientWhite.
        /// </summary>
        public static ResourceTriageType GetResourceTriageFromCode(string code)
        {
            switch (code)
            {
                case "4":
                case "Uninjured":
                case "White":
                    return ResourceTriageType.PatientWhite;
                case "3":
                case "Minor":
                case "Green":
                    return ResourceTriageType.PatientGreen;
                case "2":
                case "Delayed":
                case "Yellow":
                    return ResourceTriageType.PatientYellow;
                case "1":
                case "Immediate":
                case "Red":
                    return ResourceTriageType.PatientRed;
                case "0":
                case "Deceased":
                case "Black":
                    return ResourceTriageType.PatientBlack;
                default:
                    return ResourceTriageType.PatientWhite;
            }
        }

        /// <summary>
        /// Uses only the first character, upper-cased and cast to a byte, as the candidate enum
        /// value; for example "r" becomes 'R', which is 82, and is returned only if the enum
        /// defines 82. Null, empty or undefined codes give Unknown.
        /// </summary>
        public static ResourceOrganizationType GetResourceOrgTypeFromCode(string code)
        {
            if (!string.IsNullOrEmpty(code))
            {
                byte value = (byte)char.ToUpper(code[0]);
                if (Enum.IsDefined(typeof(ResourceOrganizationType), value))
                    return (ResourceOrganizationType)value;
            }
            return ResourceOrganizationType.Unknown;
        }

        #endregion

        #region Events

        public event MapItemMovedHandler MapItemMoved;

        /// <summary>
        /// Public so the page script can raise it through ObjectForScripting; also raised by every
        /// Update overload that takes a location, once the script call has been made for a mapped
        /// ID.
        /// </summary>
        public void OnMapItemMoved(int id, VELatLong latLong)
        {
            if (MapItemMoved != null)
                MapItemMoved(id, latLong);
        }

        public event MapIncidentRegionChangedHandler MapIncidentRegionChanged;

        /// <summary>
        /// Raised after a clicked incident placement and on every radius change, with the radius
        /// converted to double.
        /// </summary>
        public void OnMapIncidentRegionChanged(VELatLong latLong, double radius)
        {
            if (MapIncidentRegionChanged != null)
                MapIncidentRegionChanged(latLong, radius);
        }

        public event EventHandler MapLoaded;

        /// <summary>
        /// Sets the loaded flag before raising the event so handlers already see IsMapLoaded as
        /// true.
        /// </summary>
        private void OnMapLoaded(EventArgs args)
        {
            isMapLoaded = true;
            if (MapLoaded != null)
                MapLoaded(this, args);
        }

        #endregion

        #region Properties

        public bool IsMapLoaded
        {
            get { return isMapLoaded; }
        }

        /// <summary>
        /// Read and written through script, so before the page loads the getter returns null
        /// (InvokeScript swallows the failure).
        /// </summary>
        public string MapTitle
        {
            get { return (string)InvokeScript("getMapTitle"); }
            set { InvokeScript("setMapTitle", value); }
        }

        public int SelectedID
        {
            get { return movingID; }
            // Assigning a real ID arms click-to-place, which needs SelectedType to be set first
            // because PrepareForClickMove asks the script for the title by type name.
            set
            {
                movingID = value;
                if (movingID != int.MinValue)
                    PrepareForClickMove();
            }
        }

        public ResourceItemType SelectedType
        {
            get { return movingType; }
            set { movingType = value; }
        }

        public bool ShowEquipment
        {
            // The layer names passed here are the lowercase keys the script's setShowLayer
            // expects; each checkbox handler routes through one of these setters.
            set { InvokeScript("setShowLayer", "equipment", value); }
        }

        public bool ShowResponders
        {
            set { InvokeScript("setShowLayer", "responder", value); }
        }

        public bool ShowPatients
        {
            set { InvokeScript("setShowLayer", "patient", value); }
        }

        public bool ShowIncident
        {
            set { InvokeScript("setShowLayer", "incident", value); }
        }

        public bool ShowCompanies
        {
            set { InvokeScript("setShowLayer", "company", value); }
        }

        /// <summary>
        /// NumericUpDown throws if the value lies outside 0 to 500, its minimum and maximum; a
        /// change fires numRadius_ValueChanged, which redraws the region and raises
        /// MapIncidentRegionChanged.
        /// </summary>
        public decimal IncidentRadius
        {
            get { return numRadius.Value; }
            set { numRadius.Value = value; }
        }

        #endregion

        #region Map Loading

        /// <summary>
        /// Queues navigation to VEMap.htm beside the control's assembly instead of navigating
        /// directly, so the call returns before the page starts loading. ObjectForScripting is
        /// assigned right after queueing, so when called on the UI thread it is set before the
        /// queued navigation runs.
        /// </summary>
        public void LoadMap()
        {
            if (loadMapAction == null)
            {
                loadMapAction = path =>
                {
                    // Skipped in the designer, where no map page should be loaded.
                    if (!DesignMode)
                    {
                        webBrowser.Navigate(path);
                        // Navigate is asynchronous, so this call may reach the previous document
                        // or none; any failure is caught and traced by InvokeScript.
                        InvokeScript("GetMap");
                    }
                };
            }

            if (htmlPath == null)
                htmlPath = Path.Combine(Path.GetDirectoryName(typeof(ElledorCommandMap).Assembly.Location), "VEMap.htm");

            BeginInvoke(loadMapAction, htmlPath);
            webBrowser.ObjectForScripting = this;
        }

        /// <summary>
        /// Discards all entity records held by the manager as well as the local selection state;
        /// btnRefresh uses only ResetMapInternal and keeps the manager.
        /// </summary>
        public void ResetMap()
        {
            _mapManager = new ElledorCommandMapManager(this);
            ResetMapInternal();
        }

        /// <summary>
        /// Clears every pending move, placement and incident selection and forgets all script
        /// identifiers, so entities must be added again to be drawn.
        /// </summary>
        private void ResetMapInternal()
        {
            movingType = ResourceItemType.None;
            movingID = int.MinValue;
            isClickingToPlace = false;
            isActivelySelectingIncidentLoc = false;
            incidentLocation = new VELatLong();
            ids.Clear();
            InvokeScript("GetMap");
        }

        /// <summary>
        /// The single gateway to the page script: calls with no arguments use the parameterless
        /// overload. Every exception, including a missing document, is caught, traced with the
        /// argument types (for example "setShowLayer(System.String, System.Boolean)") and turned
        /// into a null return, which callers treat as failure.
        /// </summary>
        private object InvokeScript(string name, params object[] args)
        {
            try
            {
                if (args != null && args.Length > 0)
                    return webBrowser.Document.InvokeScript(name, args);
                return webBrowser.Document.InvokeScript(name);
            }
            catch (Exception ex)
            {
                string argTypes = string.Empty;
                if (args != null)
                {
                    var builder = new StringBuilder();
                    for (int i = 0; i < args.Length; i++)
                    {
                        if (i > 0)
                            builder.Append(", ");
                        // Only type names are logged, not values; a null argument is written as
                        // "null".
                        builder.Append(args[i] == null ? "null" : args[i].GetType().ToString());
                    }
                    argTypes = builder.ToString();
                }
                Trace.WriteLine(string.Format("{0}: There was an error invoking a map function '{1}({2})' - {3}",
                                              DateTime.Now, name, argTypes, ex));
            }
            return null;
        }

        #endregion

        #region Adding Entities

        /// <summary>
        /// An ID already present is treated as a location update instead of a second marker. The
        /// entity is stored in the manager before the script call, but the ID is mapped only if the
        /// script returned an identifier, so a failed add can be retried by adding the same ID
        /// again.
        /// </summary>
        public void AddNewEquipment(MapEntity entity)
        {
            if (ids.ContainsKey(entity.ID))
            {
                UpdateEquipment(entity.ID, entity.Location);
                return;
            }
            _mapManager[MapEntityType.Equipment, entity.ID] = entity;
            string nativeID = (string)InvokeScript("AddEquipment", entity.Title, entity.Description, entity.Location);
            if (nativeID != null)
                ids[entity.ID] = nativeID;
        }

        /// <summary>
        /// Same add-or-update rule as AddNewEquipment; the organization type name is also passed so
        /// the script can style the marker.
        /// </summary>
        public void AddNewResponder(MapEntity entity)
        {
            if (ids.ContainsKey(entity.ID))
            {
                UpdateResponder(entity.ID, entity.Location);
                return;
            }
            _mapManager[MapEntityType.Responder, entity.ID] = entity;
            string nativeID = (string)InvokeScript("AddResponder", entity.Title, entity.Description, entity.Location, entity.OrgType.ToString());
            if (nativeID != null)
                ids[entity.ID] = nativeID;
        }

        /// <summary>
        /// Same add-or-update rule as AddNewEquipment; the triage level name is passed for the
        /// marker's colour.
        /// </summary>
        public void AddNewPatient(MapEntity entity)
        {
            if (ids.ContainsKey(entity.ID))
            {
                UpdatePatient(entity.ID, entity.Location);
                return;
            }
            _mapManager[MapEntityType.Patient, entity.ID] = entity;
            string nativeID = (string)InvokeScript("AddPatient", entity.Title, entity.Description, entity.Location, entity.Triage.ToString());
            if (nativeID != null)
                ids[entity.ID] = nativeID;
        }

        /// <summary>
        /// Same add-or-update rule as AddNewEquipment, with no extra marker data.
        /// </summary>
        public void AddNewCompany(MapEntity entity)
        {
            if (ids.ContainsKey(entity.ID))
            {
                UpdateCompany(entity.ID, entity.Location);
                return;
            }
            _mapManager[MapEntityType.Company, entity.ID] = entity;
            string nativeID = (string)InvokeScript("AddCompany", entity.Title, entity.Description, entity.Location);
            if (nativeID != null)
                ids[entity.ID] = nativeID;
        }

        #endregion

        #region Updating Entities

        /// <summary>
        /// The manager is updated even when the ID has no script identifier; only mapped IDs are
        /// redrawn and reported through MapItemMoved. The nulls leave the title and triage
        /// unchanged in updateEntity.
        /// </summary>
        public void UpdateEquipment(int id, VELatLong veLatLong)
        {
            _mapManager.UpdateLocation(MapEntityType.Equipment, id, veLatLong);
            if (ids.ContainsKey(id))
            {
                InvokeScript("updateEntity", "equipment", ids[id], veLatLong, null, null);
                OnMapItemMoved(id, veLatLong);
            }
        }

        /// <summary>
        /// Starts an address search for a mapped ID; the move finishes later, when the page calls
        /// OnLocationFound and the found map center becomes the new location.
        /// </summary>
        public void UpdateEquipment(int id, string address)
        {
            if (ids.ContainsKey(id))
            {
                movingID = id;
                movingType = ResourceItemType.Equipment;
                ProcessFind(address);
            }
        }

        /// <summary>
        /// Responder version of UpdateEquipment: the manager always, the script and MapItemMoved
        /// only for mapped IDs.
        /// </summary>
        public void UpdateResponder(int id, VELatLong veLatLong)
        {
            _mapManager.UpdateLocation(MapEntityType.Responder, id, veLatLong);
            if (ids.ContainsKey(id))
            {
                InvokeScript("updateEntity", "responder", ids[id], veLatLong, null, null);
                OnMapItemMoved(id, veLatLong);
            }
        }

        /// <summary>
        /// Responder version of the address-search move, completed by OnLocationFound.
        /// </summary>
        public void UpdateResponder(int id, string address)
        {
            if (ids.ContainsKey(id))
            {
                movingID = id;
                movingType = ResourceItemType.Responder;
                ProcessFind(address);
            }
        }

        /// <summary>
        /// Patient version of UpdateEquipment: the manager always, the script and MapItemMoved only
        /// for mapped IDs.
        /// </summary>
        public void UpdatePatient(int id, VELatLong veLatLong)
        {
            _mapManager.UpdateLocation(MapEntityType.Patient, id, veLatLong);
            if (ids.ContainsKey(id))
            {
                InvokeScript("updateEntity", "patient", ids[id], veLatLong, null, null);
                OnMapItemMoved(id, veLatLong);
            }
        }

        /// <summary>
        /// Patient version of the address-search move, completed by OnLocationFound.
        /// </summary>
        public void UpdatePatient(int id, string address)
        {
            if (ids.ContainsKey(id))
            {
                movingID = id;
                movingType = ResourceItemType.Patient;
                ProcessFind(address);
            }
        }

        /// <summary>
        /// Company version of UpdateEquipment: the manager always, the script and MapItemMoved only
        /// for mapped IDs.
        /// </summary>
        public void UpdateCompany(int id, VELatLong veLatLong)
        {
            _mapManager.UpdateLocation(MapEntityType.Company, id, veLatLong);
            if (ids.ContainsKey(id))
            {
                InvokeScript("updateEntity", "company", ids[id], veLatLong, null, null);
                OnMapItemMoved(id, veLatLong);
            }
        }

        /// <summary>
        /// Company version of the address-search move, completed by OnLocationFound.
        /// </summary>
        public void UpdateCompany(int id, string address)
        {
            if (ids.ContainsKey(id))
            {
                movingID = id;
                movingType = ResourceItemType.Company;
                ProcessFind(address);
            }
        }

        #endregion

        #region Map Navigation

        public void CenterAndZoom(VELatLong veLatLong)
        {
            CenterAndZoom(veLatLong, defaultZoom);
        }

        public void CenterAndZoom(VELatLong veLatLong, double zoom)
        {
            InvokeScript("CenterAndZoom", veLatLong, zoom);
        }

        public VELatLong GetMapCenter()
        {
            // The script returns the centre as a string, which the VELatLong constructor takes; a
            // failed call passes null.
            string center = (string)InvokeScript("GetMapCenter");
            return new VELatLong(center);
        }

        /// <summary>
        /// The entity type name is lowercased to match the script's layer keys; unmapped IDs get a
        /// default-constructed VELatLong without calling the script.
        /// </summary>
        public VELatLong GetEntityLocation(MapEntityType entityType, int id)
        {
            if (ids.ContainsKey(id))
                return new VELatLong((string)InvokeScript("getEntityLocation", entityType.ToString().ToLower(), ids[id]));
            return new VELatLong();
        }

        public VELatLong PointToLatLong(int x, int y)
        {
            string location = (string)InvokeScript("PointToLatLong", x, y);
            return new VELatLong(location);
        }

        #endregion

        #region Changing Locations

        /// <summary>
        /// Opens a modal dialog seeded with the entity's current location. On OK it either starts
        /// an address search, which finishes asynchronously, or applies the chosen coordinates at
        /// once; cancelling or an unmapped ID changes nothing.
        /// </summary>
        public void ChangeEquipmentLocation(int id)
        {
            if (ids.ContainsKey(id))
            {
                SelectedType = ResourceItemType.Equipment;
                var form = new FrmSelectLocation();
                form.LatLong = GetEntityLocation(MapEntityType.Equipment, id);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (form.IsFindingAddress)
                    {
                        UpdateEquipment(id, form.Address);
                        return;
                    }
                    UpdateEquipment(id, form.LatLong);
                }
            }
        }

        /// <summary>
        /// Responder version of ChangeEquipmentLocation.
        /// </summary>
        public void ChangeResponderLocation(int id)
        {
            if (ids.ContainsKey(id))
            {
                SelectedType = ResourceItemType.Responder;
                var form = new FrmSelectLocation();
                form.LatLong = GetEntityLocation(MapEntityType.Responder, id);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (form.IsFindingAddress)
                    {
                        UpdateResponder(id, form.Address);
                        return;
                    }
                    UpdateResponder(id, form.LatLong);
                }
            }
        }

        /// <summary>
        /// Patient version of ChangeEquipmentLocation.
        /// </summary>
        public void ChangePatientLocation(int id)
        {
            if (ids.ContainsKey(id))
            {
                SelectedType = ResourceItemType.Patient;
                var form = new FrmSelectLocation();
                form.LatLong = GetEntityLocation(MapEntityType.Patient, id);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (form.IsFindingAddress)
                    {
                        UpdatePatient(id, form.Address);
                        return;
                    }
                    UpdatePatient(id, form.LatLong);
                }
            }
        }

        /// <summary>
        /// Company version of ChangeEquipmentLocation.
        /// </summary>
        public void ChangeCompanyLocation(int id)
        {
            if (ids.ContainsKey(id))
            {
                SelectedType = ResourceItemType.Company;
                var form = new FrmSelectLocation();
                form.LatLong = GetEntityLocation(MapEntityType.Company, id);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (form.IsFindingAddress)
                    {
                        UpdateCompany(id, form.Address);
                        return;
                    }
                    UpdateCompany(id, form.LatLong);
                }
            }
        }

        /// <summary>
        /// Public so the page script can call it through ObjectForScripting after a Find. It takes
        /// the map center as the found location and applies it to whatever movingType is pending;
        /// an incident is placed with a fixed radius of 1, not the spinner value. movingType is
        /// cleared, but movingID is left as it was.
        /// </summary>
        public void OnLocationFound()
        {
            VELatLong center = GetMapCenter();
            // While a click-to-place is armed, search results must not move the selected entity.
            if (!isClickingToPlace)
            {
                switch (movingType)
                {
                    case ResourceItemType.Equipment:
                        UpdateEquipment(movingID, center);
                        break;
                    case ResourceItemType.Responder:
                        UpdateResponder(movingID, center);
                        break;
                    case ResourceItemType.Patient:
                        UpdatePatient(movingID, center);
                        break;
                    case ResourceItemType.Incident:
                        SetIncidentRegion(center, 1d);
                        break;
                    case ResourceItemType.Company:
                        UpdateCompany(movingID, center);
                        break;
                }
                movingType = ResourceItemType.None;
            }
        }

        /// <summary>
        /// Keeps the manager, the local incidentLocation used by the radius spinner, and the drawn
        /// region in step. MapIncidentRegionChanged is not raised here.
        /// </summary>
        public void SetIncidentRegion(VELatLong latLong, double radius)
        {
            _mapManager.IncidentLocation = latLong;
            _mapManager.IncidentRadius = radius;
            incidentLocation = latLong;
            InvokeScript("SetIncidentRegion", latLong, radius);
        }

        /// <summary>
        /// Marks the incident as the pending target so OnLocationFound places the region once the
        /// address is found.
        /// </summary>
        public void SetIncidentRegion(string address)
        {
            movingType = ResourceItemType.Incident;
            ProcessFind(address);
        }

        /// <summary>
        /// Builds "Last, First", or just the part that is present: ("Doe", "Jan") gives "Doe, Jan",
        /// (null, "Jan") gives "Jan", and two nulls give an empty string. The capacity adds 2 for
        /// the separator.
        /// </summary>
        private static string MakeResponderTitle(string lastName, string firstName)
        {
            var title = new StringBuilder((lastName ?? string.Empty).Length + (firstName ?? string.Empty).Length + 2);
            if (!string.IsNullOrEmpty(lastName))
                title.Append(lastName);
            if (!string.IsNullOrEmpty(firstName))
            {
                if (title.Length > 0)
                    title.Append(", ");
                title.Append(firstName);
            }
            return title.ToString();
        }

        /// <summary>
        /// Arms placement only for IDs the script knows, and shows the prompt in the map title;
        /// MouseUp clears the title once the click is handled.
        /// </summary>
        private void PrepareForClickMove()
        {
            if (ids.ContainsKey(SelectedID))
            {
                isClickingToPlace = true;
                string title = (string)InvokeScript("getEntityTitle", SelectedType.ToString().ToLower(), ids[SelectedID]);
                MapTitle = "Click to place " + title;
            }
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Keeps the script map the same size as the browser; resizes before the page has loaded
        /// fail quietly inside InvokeScript.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            InvokeScript("SetMapSize", webBrowser.Width, webBrowser.Height);
        }

        /// <summary>
        /// Selecting the text afterwards lets the next typed address replace it.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            ProcessFind(txtAddress.Text);
            txtAddress.SelectAll();
        }

        private void chkEquipment_CheckedChanged(object sender, EventArgs e)
        {
            ShowEquipment = chkEquipment.Checked;
        }

        private void chkPersonnel_CheckedChanged(object sender, EventArgs e)
        {
            ShowResponders = chkResponders.Checked;
        }

        private void chkIncident_CheckedChanged(object sender, EventArgs e)
        {
            ShowIncident = chkIncident.Checked;
        }

        private void chkPatients_CheckedChanged(object sender, EventArgs e)
        {
            ShowPatients = chkPatients.Checked;
        }

        private void chkCompanies_CheckedChanged(object sender, EventArgs e)
        {
            ShowCompanies = chkCompanies.Checked;
        }

        /// <summary>
        /// Empty or null text never reaches the script, so no search and no OnLocationFound
        /// follows.
        /// </summary>
        private void ProcessFind(string text)
        {
            if (!string.IsNullOrEmpty(text))
                InvokeScript("Find", text);
        }

        /// <summary>
        /// The text box is multiline, so Enter is handled here as a search and marked handled to
        /// keep the newline out of the address.
        /// </summary>
        private void txtAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                ProcessFind(txtAddress.Text);
                txtAddress.SelectAll();
                e.Handled = true;
            }
        }

        private void txtAddress_Enter(object sender, EventArgs e)
        {
            txtAddress.SelectAll();
        }

        /// <summary>
        /// Marshalled synchronously onto the UI thread before touching the document. The event can
        /// fire for pages other than the map, so setup runs only when the title matches and the
        /// script reports the incident loaded; true.Equals also rejects a null or non-boolean
        /// result.
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted), sender, e);
                return;
            }

            if (webBrowser.Document.Title == "Command Incident Map" && true.Equals(InvokeScript("IsIncidentLoaded")))
            {
                // The manager redraws its stored entities before MapLoaded is raised, so listeners
                // see a populated map.
                _mapManager.ReloadMap();
                // Each completed load gets a fresh document, so the mouse-up handler is attached
                // to the new map element every time.
                webBrowser.Document.GetElementById("myMap").MouseUp += ElledorCommandMap_MouseUp;
                OnMapLoaded(null);
            }
        }

        /// <summary>
        /// A pending click-to-place takes precedence over incident selection; after moving the
        /// entity it clears the type, ID, prompt title and placement flag so the next click does
        /// nothing.
        /// </summary>
        private void ElledorCommandMap_MouseUp(object sender, HtmlElementEventArgs e)
        {
            if (isClickingToPlace)
            {
                // The mouse position is converted to coordinates by the script, using the map's
                // own projection.
                VELatLong location = PointToLatLong(e.MousePosition.X, e.MousePosition.Y);
                switch (movingType)
                {
                    case ResourceItemType.Equipment:
                        UpdateEquipment(movingID, location);
                        break;
                    case ResourceItemType.Responder:
                        UpdateResponder(movingID, location);
                        break;
                    case ResourceItemType.Patient:
                        UpdatePatient(movingID, location);
                        break;
                    case ResourceItemType.Company:
                        UpdateCompany(movingID, location);
                        break;
                }
                movingType = ResourceItemType.None;
                movingID = int.MinValue;
                MapTitle = null;
                isClickingToPlace = false;
                return;
            }

            // The incident is drawn at the click using the spinner's radius, the button is enabled
            // again, and listeners are told of the new region.
            if (isActivelySelectingIncidentLoc)
            {
                incidentLocation = PointToLatLong(e.MousePosition.X, e.MousePosition.Y);
                SetIncidentRegion(incidentLocation, (double)numRadius.Value);
                btnSetIncidentLocation.Enabled = true;
                isActivelySelectingIncidentLoc = false;
                OnMapIncidentRegionChanged(incidentLocation, (double)numRadius.Value);
            }
        }

        /// <summary>
        /// Disabling the button until the next map click keeps a second selection from starting.
        /// </summary>
        private void btnSetIncidentLocation_Click(object sender, EventArgs e)
        {
            isActivelySelectingIncidentLoc = true;
            btnSetIncidentLocation.Enabled = false;
        }

        /// <summary>
        /// Redraws the region around incidentLocation with the new radius and reports it; the
        /// manager's stored radius is not changed here.
        /// </summary>
        private void numRadius_ValueChanged(object sender, EventArgs e)
        {
            InvokeScript("SetIncidentRegion", incidentLocation, numRadius.Value);
            OnMapIncidentRegionChanged(incidentLocation, (double)numRadius.Value);
        }

        /// <summary>
        /// Clears local state and the script identifiers, then reloads the page; the kept manager
        /// repopulates the map in DocumentCompleted.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            ResetMapInternal();
            LoadMap();
        }

        /// <summary>
        /// Reverse lookup from a script identifier to the application ID by linear search;
        /// int.MinValue when nothing matches, which later ContainsKey checks reject.
        /// </summary>
        private int GetID(string nativeID)
        {
            foreach (int id in ids.Keys)
            {
                if (ids[id] == nativeID)
                    return id;
            }
            return int.MinValue;
        }

        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (!e.Url.OriginalString.StartsWith("move://"))
                return;

            e.Cancel = true;
            string command = e.Url.OriginalString.Remove(0, 7);
            char action = command[0];
            char entityType = command[1];
            int id = GetID(command.Remove(0, 2).TrimEnd('/'));

            // 'C' selects for click-to-place, 'E' opens the location dialog, and 'R' moves the
            // entity to a default-constructed VELatLong; other letters are ignored.
            switch (action)
            {
                case 'C':
                    switch (entityType)
                    {
                        case 'R':
                            SelectedType = ResourceItemType.Responder;
                            break;
                        case 'E':
                            SelectedType = ResourceItemType.Equipment;
                            break;
                        case 'P':
                            SelectedType = ResourceItemType.Patient;
                            break;
                        case 'C':
                            SelectedType = ResourceItemType.Company;
                            break;
                    }
                    // Set after SelectedType because this setter arms placement, which needs the
                    // type.
                    SelectedID = id;
                    break;
                case 'E':
                    switch (entityType)
                    {
                        case 'R':
                            SelectedType = ResourceItemType.Responder;
                            ChangeResponderLocation(id);
                            break;
                        case 'E':
                            SelectedType = ResourceItemType.Equipment;
                            ChangeEquipmentLocation(id);
                            break;
                        case 'P':
                            SelectedType = ResourceItemType.Patient;
                            ChangePatientLocation(id);
                            break;
                        case 'C':
                            SelectedType = ResourceItemType.Company;
                            ChangeCompanyLocation(id);
                            break;
                    }
                    break;
                case 'R':
                    switch (entityType)
                    {
                        case 'R':
                            UpdateResponder(id, new VELatLong());
                            break;
                        case 'E':
                            UpdateEquipment(id, new VELatLong());
                            break;
                        case 'P':
                            UpdatePatient(id, new VELatLong());
                            break;
                        case 'C':
                            UpdateCompany(id, new VELatLong());
                            break;
                    }
                    break;
            }
        }

        #endregion

        #region IUIDestination

        #region Parents

        /// <summary>
        /// Runs on the UI thread, re-posting itself asynchronously when called from another thread.
        /// Only ITeamInfo parents are added, as companies with a default location.
        /// </summary>
        void IUIDestination.AddParentTypes(object sender, ListedEventArgs<IResourceParentInfo> e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ListedEventArgs<IResourceParentInfo>>(((IUIDestination)this).AddParentTypes), sender, e);
                return;
            }

            foreach (IResourceParentInfo parent in e.Items)
            {
                if (parent is ITeamInfo)
                    AddNewCompany(new MapEntity(parent.TraxID, parent.Name, "Company", new VELatLong()));
            }
        }

        #endregion

        #region Equipment

        /// <summary>
        /// Every item is added as equipment with a default location; an ID already mapped becomes a
        /// location update through AddNewEquipment.
        /// </summary>
        void IUIDestination.AddEquipment(object sender, ListedEventArgs<IEquipmentInfo> e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ListedEventArgs<IEquipmentInfo>>(((IUIDestination)this).AddEquipment), sender, e);
                return;
            }

            foreach (var equip in e.Items)
            {
                AddNewEquipment(new MapEntity(equip.TraxID, equip.Description, "Equipment", new VELatLong()));
            }
        }

        #endregion

        #region People

        /// <summary>
        /// Only IPersonInfo resources are added: responders get a "Last, First" title and an
        /// organization type from their organization's code, and every other person type becomes a
        /// patient titled by identity code. A missing triage gives a null code, which maps to
        /// PatientWhite.
        /// </summary>
        void IUIDestination.AddPeople(object sender, ListedEventArgs<IResourceInfo> e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ListedEventArgs<IResourceInfo>>(((IUIDestination)this).AddPeople), sender, e);
                return;
            }

            foreach (IResourceInfo resource in e.Items)
            {
                if (resource is IPersonInfo)
                {
                    var person = (IPersonInfo)resource;

                    if (person.PersonType == ItemType.Responder)
                    {
                        string title = MakeResponderTitle(person.LastName, person.FirstName);
                        var responder = new MapEntity(person.TraxID, title, "Responder", new VELatLong());
                        responder.OrgType = ElledorCommandMap.GetResourceOrgTypeFromCode(resource.Organization.OrgType);
                        AddNewResponder(responder);
                    }
                    else
                    {
                        MapEntity patient = new MapEntity(person.TraxID, person.IdentityCode, "Patient", new VELatLong());
                        patient.Triage = GetResourceTriageFromCode(person.Triage != null ? person.Triage.PriorityCode : null);
                        AddNewPatient(patient);
                    }
                }
            }
        }

        /// <summary>
        /// Only IDs already on the map are touched. Patients are redrawn only when the triage level
        /// changes and responders only when the title changes, and the manager's entity is updated
        /// to match; other person types and victims without triage are skipped.
        /// </summary>
        void IUIDestination.UpdatePeople(object sender, ListedEventArgs<IResourceInfo> e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ListedEventArgs<IResourceInfo>>(((IUIDestination)this).UpdatePeople), sender, e);
                return;
            }

            foreach (IResourceInfo resource in e.Items)
            {
                MapEntity person;
                string id;
                if (ids.TryGetValue(resource.TraxID, out id))
                {
                    var personInfo = resource as IPersonInfo;
                    if (personInfo != null)
                    {
                        switch (personInfo.PersonType)
                        {
                            case ItemType.Victim:
                                {
                                    if (personInfo.Triage != null)
                                    {
                                        // Taken from the manager by TraxID; the ID was checked in
                                        // ids, not in the manager.
                                        person = _mapManager[MapEntityType.Patient, personInfo.TraxID];
                                        ResourceTriageType newTriage = GetResourceTriageFromCode(personInfo.Triage.PriorityCode);
                                        if (person.Triage != newTriage)
                                        {
                                            person.Triage = newTriage;
                                            InvokeScript("updateEntity", "patient", id, null/*position*/, null/*title*/, newTriage.ToString());
                                        }
                                    }
                                    break;
                                }
                            case ItemType.Responder:
                                {
                                    person = _mapManager[MapEntityType.Responder, personInfo.TraxID];
                                    var newTitle = MakeResponderTitle(personInfo.LastName, personInfo.FirstName);
                                    if (person.Title != newTitle)
                                    {
                                        person.Title = newTitle;
                                        InvokeScript("updateEntity", "responder", id, null/*position*/, newTitle, null/*triage*/);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
        }

        #endregion

        #region Incidents

        void IUIDestination.AddDeviceIncidents(object sender, ListedEventArgs<IIncidentInfo> e)
        {
            // do nothing
        }

        void IUIDestination.LogEntriesAdded(object sender, ListedEventArgs<IIncidentLogEntry> e)
        {
            // do nothing
        }

        #endregion

        void IUIDestination.UpdateEquipment(object sender, ListedEventArgs<IEquipmentInfo> e)
        {
            // do nothing
        }

        void IUIDestination.UpdateParentTypes(object sender, ListedEventArgs<IResourceParentInfo> e)
        {
            // do nothing
        }

        void IUIDestination.MoveResources(object sender, ListedEventArgs<IMovedItem> e)
        {
            // do nothing
        }

        void IUIDestination.SyncInProgressBegin(object sender, EventArgs e)
        {
        }

        void IUIDestination.SyncInProgressEnd(object sender, EventArgs e)
        {
        }

        #endregion

        #region IUIDestination Members

        /// <summary>
        /// Fixed name this control reports as an IUIDestination.
        /// </summary>
        string IUIDestination.DestinationName
        {
            get { return "Incident Map"; }
        }

        #endregion
    }
}
