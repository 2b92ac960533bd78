/*
 * Shows a WPF control that waits for a smartcard on a named reader and writes a person's barcode
 * data into containers on the card. A timer polls through _timer_Tick, which hops to the
 * dispatcher and calls Tick; Tick opens a connection, skips a card without a UID or with the UID
 * just encoded, optionally asks the user through CheckIdentity, then hands the connection to a
 * background thread running ProcessSmartcard. That thread checks capacity with CheckMaxSize,
 * writes, and reports through ProcessSmartcardResult, which returns to the dispatcher to set
 * Status, close the connection and restart polling unless Exit is set. OnApplyTemplate must run
 * first: it calls OnShown, which creates the SmartcardManager, pulls names and barcodes from
 * Values according to SmartCardReaderEncoding, and starts the timer.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Documents.Serialization;
using System.Windows.Media;
using Elledor.Common.Mapping;
using Elledor.App.Common.Validate;
using Elledor.Smartcard;
using Message = Elledor.App.Common.Validate.Interfaces.IUIMessage;
using Elledor.Wpf.Controls;
using System.Threading;

namespace Elledor.Common.BadgePrinting
{
    [TemplateVisualState(Name = "Ready", GroupName = "Status")]
    [TemplatePart(Name = "PART_Close", Type = typeof(Button))]
    [TemplatePart(Name = "PART_ValidateId", Type = typeof(ToggleButton))]
    [TemplateVisualState(Name = "Busy", GroupName = "Status")]
    public class SmartCardPersonWPF : Control
    {
        #region Constants

        /// <summary>
        /// These texts become the Status shown to the user; Tick also tests Status against
        /// _PLACECARDONREADER, so that state is recognised by its text.
        /// </summary>
        private const string _PLACECARDONREADER = "Place card on Smartcard Reader";
        private const string _PLACENEXTCARDONREADER = "Place next card on Smartcard Reader";
        private const string _READERNOTCONFIGURED = "Smartcard Reader not configured";
        private const string _ENCODINGCARD = "Encoding Smartcard...";
        private const string _ENCODINGCARDSUCCESS = "Smartcard Successfully Encoded";
        private const string _ENCODINGCARDCANCEL = "Smartcard Encoding Cancelled By User";

        #endregion



        #region Events

        public delegate void CloseEventHandler(object sender, RoutedEventArgs e);
        /// <summary>
        /// Raised only from PART_Close_Click, after Exit is set, the connection is closed and the
        /// timer is stopped.
        /// </summary>
        public event CloseEventHandler CloseEvent;

        protected virtual void OnCloseEvent(object sender, RoutedEventArgs e)
        {
            if (CloseEvent != null)
            {
                CloseEvent(sender, e);
            }
        }

        #endregion

        #region Properties

        protected ToggleButton PART_ValidateId { get; private set; }

        protected Button PART_Close { get; private set; }

        /// <summary>
        /// Holds the UID of the last card encoded successfully; Tick treats a card with this UID as
        /// still on the reader and waits for a different one.
        /// </summary>
        public byte[] PrevUID { get; set; }
        /// <summary>
        /// Invoked with 0 on the dispatcher thread after a successful write; it is called without a
        /// null check, so it must be set before a card can be encoded.
        /// </summary>
        public Action<short> Callback { get; set; }

        public CPrintData Values
        {
            get
            {
                return _Values;
            }
            set
            {
                // The three text fields are copied to the bound properties at once; keys that are
                // missing leave the previous property values untouched. OnShown reads Values again
                // when the template is applied.
                _Values = value;

                if (_Values != null)
                {
                    if (_Values.TextData != null)
                    {
                        CTextData data;

                        if (_Values.TextData.ContainsKey("IdentityCode"))
                        {
                            data = _Values.TextData["IdentityCode"];
                            Identity = data.Data;
                        }

                        if (_Values.TextData.ContainsKey("Description"))
                        {
                            data = _Values.TextData["Description"];
                            OrganizationName = data.Data;
                        }

                        if (_Values.TextData.ContainsKey("Organization.Name"))
                        {
                            data = _Values.TextData["Organization.Name"];
                            Organization = data.Data;
                        }
                    }
                }
            }
        }

        public string SmartCardReaderName
        {
            get
            {
                return _SmartCardReaderName;
            }
            set
            {
                _SmartCardReaderName = value;
            }
        }

        public string SmartCardReaderEncoding
        {
            get
            {
                return _SmartCardReaderEncoding;
            }
            set
            {
                _SmartCardReaderEncoding = value;
            }
        }

        /// <summary>
        /// Used by CheckIdentity only while the validate toggle is checked; leaving it null turns
        /// the identity check off.
        /// </summary>
        public Elledor.App.Common.Validate.Interfaces.IIdentityEqualityComparer<byte[]> CardIdentityPersonnelBarcodeComparer
        {
            get
            {
                return _IdentityEqualityComparer;
            }
            set
            {
                _IdentityEqualityComparer = value;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Tick touches dependency properties, so when the timer fires on another thread the call
        /// is queued on the Dispatcher with BeginInvoke instead of running there.
        /// </summary>
        void _timer_Tick(object sender, MyTimerTickEventArgs e)
        {
            if (!Dispatcher.Thread.Equals(Thread.CurrentThread))
            {
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(Tick));
            }
            else
            {
                Tick();
            }
        }

        /// <summary>
        /// Each poll either reports that no reader or no card is there, or stops the timer and
        /// handles the present card; rejected cards close the connection and restart the timer,
        /// while a card handed to the write thread leaves polling stopped until its result is
        /// processed.
        /// </summary>
        private void Tick()
        {
            // Nothing is polled until OnShown has created the manager.
            if (_SmartCardManager != null)
            {
                if (!string.IsNullOrEmpty(SmartCardReaderName))
                {
                    if (_SmartCardManager.IsCardPresent(SmartCardReaderName))
                    {
                        // Cleared first so the catch block compares _LastUID against this poll's
                        // UID, which stays null if reading the UID failed.
                        _UID = null;

                        try
                        {
                            // Stopping here keeps the next tick from opening the same card while
                            // this one is being checked or written.
                            _Timer.StopTimer();

                            IConnection conn = _SmartCardManager.OpenConnection(SmartCardReaderName);
                            if (conn == null)
                            {
                                Status = _PLACENEXTCARDONREADER;//put a new card there

                                _SmartCardManager.CloseConnection();
                                _Timer.StartTimer();
                            }
                            else
                            {
                                _UID = conn.GetCardUID();

                                // An empty UID, or the same UID as PrevUID, means no new card is
                                // present; the prompt changes only from blank or the first prompt,
                                // so an error or success message already shown stays visible.
                                if (_SmartCardManager.IsUIDEmptyOrNull(_UID) || _SmartCardManager.CompareUID(PrevUID, _UID)) //remove existing card
                                {
                                    if (string.IsNullOrEmpty(Status) || Status.Equals(_PLACECARDONREADER))
                                    {
                                        Status = _PLACENEXTCARDONREADER;//put a new card there
                                    }

                                    _SmartCardManager.CloseConnection();
                                    // Remembering this UID lets later failure tracing tell a new
                                    // card from the one already seen.
                                    _LastUID = _UID;
                                    _Timer.StartTimer();
                                }
                                else
                                {
                                    if (string.Equals(Status, _PLACECARDONREADER, StringComparison.Ordinal))
                                    {
                                        Status = _ENCODINGCARD;
                                    }
                                    // CheckIdentity runs on the UI thread because it may show a
                                    // modal dialog; a read error inside it is reported through
                                    // ProcessSmartcardResult and returns None, so no write is
                                    // started.
                                    MessageBoxResult box = CheckIdentity(conn);

                                    // Only OK, which CheckIdentity returns when no check applies,
                                    // or the user's Yes starts a write; No shows the cancel text
                                    // and None means the error path already ran.
                                    if (box == MessageBoxResult.OK || box == MessageBoxResult.Yes)
                                    {
                                        // The write runs on a background thread so the dispatcher
                                        // stays responsive; the thread reuses conn, which stays
                                        // open until ProcessSmartcardResultOnDispatcher closes it.
                                        new Thread(() => ProcessSmartcard(conn, ProcessSmartcardResult)) { Name = "ProcessSmartCard", IsBackground = true }.Start();
                                    }
                                    else if (box != MessageBoxResult.None)
                                    {
                                        Status = _ENCODINGCARDCANCEL;
                                    }

                                }
                            }
                        }
                        catch (SmartcardContextException)
                        {
                            _SmartCardManager.CloseConnection();
                            _Timer.StartTimer();
                        }
                        catch (SmartcardConnectException)
                        {
                            _SmartCardManager.CloseConnection();
                            _Timer.StartTimer();
                        }
                        catch (Exception ex)
                        {
                            _SmartCardManager.CloseConnection();
                            _Timer.StartTimer();
                            // Traces only when this poll's UID differs from _LastUID, which is set
                            // when a card is skipped or a result is processed.
                            if (!_SmartCardManager.CompareUID(_LastUID, _UID))
                            {
                                try
                                {
                                    // A failure while tracing is swallowed so it cannot escape the
                                    // tick handler.
                                    System.Diagnostics.Trace.WriteLine(ex);
                                }
                                catch { }
                            }
                        }
                    }
                    else
                    {
                        Status = _PLACECARDONREADER;
                    }
                }
                else
                {
                    Status = _READERNOTCONFIGURED;
                }
            }
        }

        /// <summary>
        /// Signals the enclosing ModalContent to leave by setting ExternalExit; nothing happens
        /// when the control is not hosted in one.
        /// </summary>
        private void Close()
        {
            DependencyObject root = GetVisualAncestor(this, typeof(ModalContent));

            ModalContent modal = root as ModalContent;
            if (modal != null)
            {
                modal.ExternalExit = true;
            }
        }

        /// <summary>
        /// Starts at d's parent, so d itself is never returned, and matches the exact runtime type
        /// only; a class derived from Window does not match typeof(Window). Returns null after
        /// reaching the top of the visual tree.
        /// </summary>
        private DependencyObject GetVisualAncestor(DependencyObject d, Type type)
        {
            for (DependencyObject parent = VisualTreeHelper.GetParent(d); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                if (parent.GetType() == type)
                    return parent;
            }

            return null;
        }

        /// <summary>
        /// Checks, before any write, that the payload for the encoding exists and fits: GetMaxSize
        /// returns a status and a size in startOffset, and the payload length must not exceed that
        /// size. For example a 200-byte barcode against a size of 128 returns the capacity error,
        /// while 128 against 128 passes.
        /// </summary>
        SmartcardResult CheckMaxSize(IConnection conn, string readerEncoding, byte[] pvtbarcode, byte[] pvtmedicalbarcode)
        {
            SmartcardResult result = SmartcardResult.Error_Default;
            int startOffset = 0;
            switch (readerEncoding)
            {
                case Strings.Assignment:
                case Strings.Equipment:
                case Strings.Evacuees:
                    if (pvtbarcode == null)
                        return SmartcardResult.Error_EmptyPayload;
                    result = conn.GetMaxSize(CardContainer.General, out startOffset);

                    if (result == SmartcardResult.Error_ContainerNotFound)
                        return SmartcardResult.Error_ContainerNotFound;

                    if (result != SmartcardResult.Success)
                        return result;

                    if (pvtbarcode.Length > startOffset)
                        return SmartcardResult.Error_EmptyPayload;

                    break;
                case Strings.Team:
                    if (pvtbarcode == null)
                        return SmartcardResult.Error_EmptyPayload;
                    result = conn.GetMaxSize(CardContainer.Company, out startOffset);

                    if (result == SmartcardResult.Error_CompanyContainerNotFound)
                        return SmartcardResult.Error_CompanyContainerNotFound;

                    if (result != SmartcardResult.Success)
                        return result;

                    if (pvtbarcode.Length > startOffset)
                        return SmartcardResult.Error_EmptyPayload;

                    break;
                case Strings.Personnel:
                    if (pvtbarcode == null)
                        return SmartcardResult.Error_PersonnelExceedsCapacity;
                    result = conn.GetMaxSize(CardContainer.General, out startOffset);

                    if (result == SmartcardResult.Error_ContainerNotFound)
                        return SmartcardResult.Error_ContainerNotFound;

                    if (result != SmartcardResult.Success)
                        return result;

                    if (pvtbarcode.Length > startOffset)
                        return SmartcardResult.Error_PersonnelExceedsCapacity;

                    break;
                case Strings.Medical:
                    if (pvtmedicalbarcode == null)
                        return SmartcardResult.Error_MedicalExceedsCapacity;
                    result = conn.GetMaxSize(CardContainer.Medical, out startOffset);

                    // A missing medical container is reported with the general
                    // Error_ContainerNotFound code, not the medical one.
                    if (result == SmartcardResult.Error_MedicalContainerNotFound)
                        return SmartcardResult.Error_ContainerNotFound;

                    if (result != SmartcardResult.Success)
                        return result;

                    if (pvtmedicalbarcode.Length > startOffset)
                        return SmartcardResult.Error_MedicalExceedsCapacity;

                    break;
                case Strings.PersonnelandMedical:
                    if (pvtbarcode == null)
                        return SmartcardResult.Error_PersonnelExceedsCapacity;

                    if (pvtmedicalbarcode == null)
                        return SmartcardResult.Error_MedicalExceedsCapacity;

                    // Both payloads are checked for null before the card is queried, then General
                    // is sized before Medical; the first failure is returned.
                    result = conn.GetMaxSize(CardContainer.General, out startOffset);

                    if (result == SmartcardResult.Error_ContainerNotFound)
                        return SmartcardResult.Error_ContainerNotFound;

                    if (result != SmartcardResult.Success)
                        return result;

                    if (pvtbarcode.Length > startOffset)
                        return SmartcardResult.Error_PersonnelExceedsCapacity;

                    // The second GetMaxSize call overwrites startOffset, so the medical length is
                    // compared against the medical size only.
                    result = conn.GetMaxSize(CardContainer.Medical, out startOffset);

                    if (result == SmartcardResult.Error_MedicalContainerNotFound)
                        return SmartcardResult.Error_ContainerNotFound;

                    if (result != SmartcardResult.Success)
                        return result;

                    if (pvtmedicalbarcode.Length > startOffset)
                        return SmartcardResult.Error_MedicalExceedsCapacity;
                    break;
                // An empty or unknown encoding gets only the null check and no size query;
                // ProcessSmartcard then writes the barcode to General.
                default:
                    if (pvtbarcode == null)
                        return SmartcardResult.Error_EmptyPayload;

                    break;
            }
            return SmartcardResult.Success;
        }

        /// <summary>
        /// Runs on the background thread started by Tick; a failed capacity check skips the write
        /// and its result goes to the callback unchanged.
        /// </summary>
        private void ProcessSmartcard(IConnection conn, Action<SmartcardResult> callback)
        {
            SmartcardResult result = CheckMaxSize(conn, SmartCardReaderEncoding, _Barcode, _BarcodeMedical);

            if (result == SmartcardResult.Success || result == SmartcardResult.PersonnelAndMedical)
            {
                switch (SmartCardReaderEncoding)
                {
                    case Strings.Personnel:
                        result = conn.WriteData(_Barcode, CardContainer.General);
                        break;
                    case Strings.Team:
                        result = conn.WriteData(_Barcode, CardContainer.Company);
                        break;
                    case Strings.Assignment:
                        result = conn.WriteData(_Barcode, CardContainer.General);
                        break;
                    case Strings.Evacuees:
                        result = conn.WriteData(_Barcode, CardContainer.General);
                        break;
                    case Strings.Medical:
                        result = conn.WriteData(_BarcodeMedical, CardContainer.Medical);
                        break;
                    case Strings.PersonnelandMedical:
                        result = conn.WriteData(_Barcode, CardContainer.General);
                        // Medical data is written only after the general write succeeds; a failing
                        // medical write leaves the general data already written on the card.
                        if (result == SmartcardResult.Success) result = conn.WriteData(_BarcodeMedical, CardContainer.Medical);
                        break;
                    default:/*Personnel*/
                        result = conn.WriteData(_Barcode, CardContainer.General);
                        break;
                }
            }

            // The callback is ProcessSmartcardResult, called here on the background thread.
            callback(result);
        }

        /// <summary>
        /// Called from the write thread and from CheckIdentity on the UI thread; either way the
        /// result is handled on the dispatcher.
        /// </summary>
        private void ProcessSmartcardResult(SmartcardResult result)
        {
            if (!Dispatcher.Thread.Equals(Thread.CurrentThread))
            {
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action<SmartcardResult>(ProcessSmartcardResultOnDispatcher), result);
            }
            else
            {
                ProcessSmartcardResultOnDispatcher(result);
            }
        }
        /// <summary>
        /// Ends every card attempt: sets Status, traces failures, records _LastUID, closes the
        /// connection and restarts polling unless Exit is set.
        /// </summary>
        private void ProcessSmartcardResultOnDispatcher(SmartcardResult result)
        {
            switch (result)
            {
                // All listed results, PersonnelAndMedical included, show SmartcardManager's text
                // for the code; results not listed, such as Error_Default or Error_FileNotFound,
                // only prompt for the next card.
                case SmartcardResult.PersonnelAndMedical:

                case SmartcardResult.Error_ContainerNotFound:
                case SmartcardResult.Error_CompanyContainerNotFound:
                case SmartcardResult.Error_MedicalContainerNotFound:


                case SmartcardResult.Error_EstablishingContext:

                case SmartcardResult.Error_ConnectingCard:
                case SmartcardResult.Error_PersonnelExceedsCapacity:
                case SmartcardResult.Error_ReadingBlock:
                case SmartcardResult.Error_WritingBlock:

                case SmartcardResult.Error_EmptyPayload:
                case SmartcardResult.Error_MedicalExceedsCapacity:

                    Status = SmartcardManager.ErrorText(result);
                    break;
                case SmartcardResult.Success:
                    Status = _ENCODINGCARDSUCCESS;
                    // Storing the encoded card's UID makes Tick ignore that card until it is
                    // replaced.
                    PrevUID = _UID;
                    _Timer.StopTimer();
                    // Setting Exit keeps the check below from restarting the timer, so polling
                    // ends after one successful card.
                    Exit = true;
                    Callback(0);//0 - success
                    break;
                default:
                    Status = _PLACENEXTCARDONREADER;
                    break;
            }

            if (result != SmartcardResult.Success)
            {
                if (!_SmartCardManager.CompareUID(_LastUID, _UID))
                {
                    try
                    {
                        System.Diagnostics.Trace.WriteLine(result.ToString());
                    }
                    catch { }
                }
            }

            // Whatever the result, the current card becomes the last one seen, for the tracing
            // checks in later polls.
            _LastUID = _UID;
            _SmartCardManager.CloseConnection();

            if (!Exit)
            {
                _Timer.StartTimer();
            }
        }

        /// <summary>
        /// Returns OK (proceed) unless validation is on, the card holds a readable
        /// standard/extended identity, and the comparer reports a mismatch; in that case the user's
        /// Yes/No is returned. A read error is reported and None is returned.
        /// </summary>
        private MessageBoxResult CheckIdentity(IConnection conn)
        {
            SmartcardResult result = SmartcardResult.Error_Default;
             byte[] id;

            // The check needs the template's validate toggle, checked, and a comparer; without all
            // three the card is accepted with OK.
            if (PART_ValidateId != null && PART_ValidateId.IsChecked == true && CardIdentityPersonnelBarcodeComparer != null)
            {
                if (_Barcode != null)
                {
                    id = null;
                    // Reads the General and Company containers through the combined flag value.
                    result = conn.ReadData(CardContainer.General | CardContainer.Company, out id);

                    // FileNotFound counts as a card with no identity and is accepted;
                    // PersonnelAndMedical also passes, but only Success goes on to the comparison.
                    if (result == SmartcardResult.Success || result == SmartcardResult.Error_FileNotFound || result == SmartcardResult.PersonnelAndMedical)
                    {
                        /*no identity to compare on card*/
                    }
                    else
                    {
                        ProcessSmartcardResult(result);

                        // The error is already shown and polling resumed, so None is returned and
                        // Tick does not start the write thread for this card.
                        return MessageBoxResult.None;
                    }

                    if (result == SmartcardResult.Success)
                    {
                        if (id != null)
                        {
                            if (!CardIdentityPersonnelBarcodeComparer.IdentitiesAreEqual(id, _Barcode))
                            {
                                string current_id = CardIdentityPersonnelBarcodeComparer.Identity_of_x;
                                string new_id = CardIdentityPersonnelBarcodeComparer.Identity_of_y;
                                string box_caption = "Card Validation";
                                string box_message = "Card identity doesn't match the new encoding, over-write?";
                                string box_text = string.Format("Current : {0}\nNew : {1}\n", current_id, new_id);
                                // The parent given to the constructor owns the dialog when it is a
                                // Window; otherwise the nearest ancestor whose type is exactly
                                // Window is used, or null if none matches.
                                Window window = null;
                                if (_Owner != null)
                                {
                                    window = _Owner as Window;
                                }
                                else
                                {
                                    window = this.GetVisualAncestor(this, typeof(Window)) as System.Windows.Window;
                                }
                                // Returns the user's Yes or No; Tick writes the card only on Yes.
                                return Elledor.Wpf.Controls.MessageBox.Show(window, box_caption, box_message, box_text, MessageBoxImage.Question, MessageBoxButton.YesNo);
                            }
                        }
                    }
                }
            }

            return MessageBoxResult.OK;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Values is read without a null check, so it must hold an object when the template is
        /// applied. Team, Assignment and Equipment build OrganizationName from one name; every
        /// other encoding builds it from last, first and middle names and also reads the medical
        /// barcode.
        /// </summary>
        protected void OnShown()
        {
            Status = _PLACECARDONREADER;

            _SmartCardManager = new SmartcardManager();

            string key;

            switch (SmartCardReaderEncoding)
            {
                case Strings.Assignment:
                case Strings.Team:
                case Strings.Equipment:
                    if (Values.TextData != null)
                    {
                        foreach (var textkey in Values.TextData.Keys)
                        {
                            key = textkey;
                            switch (key)
                            {
                                case "IdentityCode":
                                    Identity = Values.TextData[key].Data;
                                    break;
                                case "LastName":
                                case "Description":
                                    // When both LastName and Description are present, whichever
                                    // key the dictionary enumerates later wins.
                                    _LastName = Values.TextData[key].Data;
                                    break;
                                case "Organization.Name":
                                    Organization = Values.TextData[key].Data;
                                    break;
                            }

                        }
                    }
                    if (Values.ByteData != null)
                    {
                        foreach (var bytekey in Values.ByteData.Keys)
                        {
                            key = bytekey;
                            switch (key)
                            {
                                case "Barcode":
                                    _Barcode = Values.ByteData[key].Data;
                                    break;
                            }
                        }
                    }
                    // Gives the last name alone, or an empty string when it is null or empty.
                    OrganizationName = string.Format("{0}", _LastName);
                    break;
                default:
                    if (Values.TextData != null)
                    {
                        foreach (var textkey in Values.TextData.Keys)
                        {
                            key = textkey;
                            switch (key)
                            {
                                case "IdentityCode":
                                    Identity = Values.TextData[key].Data;
                                    break;
                                case "FirstName":
                                    _FirstName = Values.TextData[key].Data;
                                    break;
                                case "LastName":
                                    _LastName = Values.TextData[key].Data;
                                    break;
                                case "MiddleName":
                                    _MiddleName = Values.TextData[key].Data;
                                    break;
                                case "Organization.Name":
                                    Organization = Values.TextData[key].Data;
                                    break;
                            }

                        }
                    }
                    if (Values.ByteData != null)
                    {
                        foreach (var bytekey in Values.ByteData.Keys)
                        {
                            key = bytekey;
                            switch (key)
                            {
                                case "Barcode":
                                    _Barcode = Values.ByteData[key].Data;
                                    break;
                                case "MedicalBarcode":
                                    _BarcodeMedical = Values.ByteData[key].Data;
                                    break;
                            }
                        }
                    }

                    // With last name "L", first name "F" and no middle name the result is "L, F "
                    // with a trailing space; when all three are empty, OrganizationName becomes
                    // empty instead of ", ".
                    if (string.IsNullOrEmpty(_LastName) && string.IsNullOrEmpty(_FirstName) && string.IsNullOrEmpty(_MiddleName))
                    {
                        OrganizationName = string.Empty;
                    }
                    else
                    {
                        OrganizationName = string.Format("{0}, {1} {2}", _LastName, _FirstName, _MiddleName);
                    }

                    break;
            }

            // Polling starts only here, after the barcodes have been loaded.
            _Timer.StartTimer();
        }

        #endregion

        #region Public Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            PART_ValidateId = GetTemplateChild("PART_ValidateId") as CheckBox;
            PART_Close = GetTemplateChild("PART_Close") as Button;
            if (PART_Close != null)
            {
                PART_Close.Click += PART_Close_Click;
            }

            // OnShown starts the timer, so polling begins when the template is applied, not when
            // the control is constructed.
            OnShown();
        }

        #endregion


        public SmartCardPersonWPF()
            : this(null)
        {
        }
        /// <summary>
        /// The parent is kept only as the owner for the identity dialog; the timer is created and
        /// hooked here but not started.
        /// </summary>
        public SmartCardPersonWPF(object parent)
            : base()
        {
            _Owner = parent;
            _Values = new CPrintData();
            _IdentityEqualityComparer = null;
            _SmartCardReaderEncoding = string.Empty;
            _SmartCardReaderName = string.Empty;
            _SmartCardManager = null;
            _Barcode = null;
            _BarcodeMedical = null;
            _FirstName = string.Empty;
            _MiddleName = string.Empty;
            _LastName = string.Empty;

            _Timer = new MyTimer("test", 0, 500);
            _Timer.Tick += new MyTimer.MyTimerTickEventHandler(_timer_Tick);
        }

        /// <summary>
        /// Exit is set first so a result still arriving from the write thread does not restart the
        /// timer after closing.
        /// </summary>
        private void PART_Close_Click(object sender, RoutedEventArgs e)
        {
            Exit = true;
            _SmartCardManager.CloseConnection();
            _Timer.StopTimer();

            OnCloseEvent(this, e);
        }


        /// <summary>
        /// Dependency properties so the control template can bind to the caption, status and person
        /// details.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty;
        public static readonly DependencyProperty StatusProperty;
        public static readonly DependencyProperty IdentityProperty;
        public static readonly DependencyProperty OrganizationProperty;
        public static readonly DependencyProperty OrganizationNameProperty;
        public static readonly DependencyProperty ExitProperty;
        public static readonly DependencyProperty VisualStateStatusProperty;

        public string Caption { get { return (string)GetValue(CaptionProperty); } set { SetValue(CaptionProperty, value); } }
        public string Status { get { return (string)GetValue(StatusProperty); } set { SetValue(StatusProperty, value); } }
        public string Identity { get { return (string)GetValue(IdentityProperty); } set { SetValue(IdentityProperty, value); } }
        public string Organization { get { return (string)GetValue(OrganizationProperty); } set { SetValue(OrganizationProperty, value); } }
        public string OrganizationName { get { return (string)GetValue(OrganizationNameProperty); } set { SetValue(OrganizationNameProperty, value); } }
        public bool Exit { get { return (bool)GetValue(ExitProperty); } set { SetValue(ExitProperty, value); } }
        public string VisualStateStatus { get { return (string)GetValue(VisualStateStatusProperty); } set { SetValue(VisualStateStatusProperty, value); } }

        /// <summary>
        /// Registers the properties with their defaults; overriding DefaultStyleKey makes WPF look
        /// up this control's theme style by its own type.
        /// </summary>
        static SmartCardPersonWPF()
        {
            CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(SmartCardPersonWPF),
                    new System.Windows.UIPropertyMetadata("SmartCard Encoder"));
            StatusProperty = DependencyProperty.Register("Status", typeof(string), typeof(SmartCardPersonWPF),
                    new System.Windows.UIPropertyMetadata(null));
            IdentityProperty = DependencyProperty.Register("Identity", typeof(string), typeof(SmartCardPersonWPF),
            new System.Windows.UIPropertyMetadata(null));
            OrganizationProperty = DependencyProperty.Register("Organization", typeof(string), typeof(SmartCardPersonWPF),
            new System.Windows.UIPropertyMetadata(null));
            OrganizationNameProperty = DependencyProperty.Register("OrganizationName", typeof(string), typeof(SmartCardPersonWPF),
            new System.Windows.UIPropertyMetadata(null));
            ExitProperty = DependencyProperty.Register("Exit", typeof(bool), typeof(SmartCardPersonWPF),
                    new System.Windows.UIPropertyMetadata(false));
            // The default "Ready" matches the Status visual state declared on the class.
            VisualStateStatusProperty = DependencyProperty.Register("VisualStateStatus", typeof(string), typeof(SmartCardPersonWPF),
                    new System.Windows.UIPropertyMetadata("Ready"));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SmartCardPersonWPF),
                    new FrameworkPropertyMetadata(typeof(SmartCardPersonWPF)));

        }

        private Elledor.App.Common.Validate.CPrintData _Values;
        private Elledor.Smartcard.SmartcardManager _SmartCardManager;
        /// <summary>
        /// Filled by OnShown from ByteData and read by CheckMaxSize, ProcessSmartcard and
        /// CheckIdentity.
        /// </summary>
        private byte[] _Barcode;
        private byte[] _BarcodeMedical;
        /// <summary>
        /// _UID is the card handled in the current poll; _LastUID is the one handled before, used
        /// to decide whether a failure is traced.
        /// </summary>
        private byte[] _LastUID;
        private byte[] _UID;
        private string _FirstName;
        private string _MiddleName;
        private string _LastName;
        private MyTimer _Timer;
        private string _SmartCardReaderName;
        private string _SmartCardReaderEncoding;
        private Elledor.App.Common.Validate.Interfaces.IIdentityEqualityComparer<byte[]> _IdentityEqualityComparer;
        private object _Owner;
    }
}
