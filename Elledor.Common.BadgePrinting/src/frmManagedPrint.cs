/*
 * Runs a modal dialog that moves a list of card records through a smart-card encoder and a badge
 * printer, one physical card at a time. On the Encoding tab the user picks a reader and an
 * encoding, both filled in from the encoding service when the form is shown. Moving to the
 * Processing tab validates those choices and starts timer1. Each tick then advances one step of a
 * state machine over ProcessRecordsStatus: it polls the printer control, encodes through
 * ProcessData, prints through PrintData and asks the user by message box whenever a step fails or
 * times out. The Pause, Resume and Cancel buttons only set flags, which the tick reads at the
 * state boundaries. When processing ends, the timer stops and ManagedPrintDispose stores Result
 * and closes the dialog with OK.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elledor.App.Common.Validate;
using Elledor.Smartcard;
using Elledor.UIControls;
using Elledor.UIControls.Windows.Controls;
using System.Threading;

namespace Elledor.Common.BadgePrinting
{
    /// <summary>
    /// Implements IManagedPrintStatus, so the encoding service can write the record number, card
    /// identity and status text back into this form while it runs ProcessData, which receives this
    /// form as its first argument.
    /// </summary>
    internal class frmManagedPrint : Form, IManagedPrintStatus
    {
        #region Fields

            #region ManagedPrint
            /// <summary>
            /// Passed as is to shortCloseOutput in PrintData; nothing in this class assigns it
            /// after initialization.
            /// </summary>
            private string _Platform = string.Empty;

            private string _sDestinationPrinter = null;
            private string _sSpoolDescription = null;
            private List<CPrintData> _data = null;
            private short _iStartingRecordNumber = 1;
            /// <summary>
            /// Copies wanted per record; it reloads _ProcessRecordsCurrentCopy each time a record
            /// is finished. For example, with 2, each record must reach CardComplete twice before
            /// the index moves on.
            /// </summary>
            private short _iNumCopies = 1;
            private bool _bForceDeleteRecordImages = false;

            /// <summary>
            /// Printing service; PrintData casts it to IPrintControl for the select, open, add and
            /// close calls, and calls CancelOutput on it directly.
            /// </summary>
            private IBadgePrinting _IDsPlusPrinting = null;
            /// <summary>
            /// Encoding service; it supplies the reader and encoding lists and is cast to
            /// ICardIdentity for identity display and checks, and to IManagedPrint for ProcessData.
            /// </summary>
            private IBadgePrinting _SmartCardEncoding = null;

            private string _sSelectedProject = null;
            private string _sSelectedEncoderProject = null;
            private string _sSelectedBadge = null;
            /// <summary>
            /// Holds -10000 until ManagedPrintDispose or the Encoding tab's Cancel assigns a value;
            /// the caller reads it through Result after the dialog closes.
            /// </summary>
            private short _Result = -10000;

            #endregion

            #region ProcessRecords
		
            /// <summary>
            /// The chosen reader name, mirrored into _ProcessRecordsFPC.SelectedEncoder by both
            /// accessors of SelectedEncoder, so the printer control and SmartcardManager see the
            /// same reader.
            /// </summary>
            private string _sSelectedEncoder = string.Empty;
            private string _sSelectedEncoding = string.Empty;

            /// <summary>
            /// Required printer control, checked in the constructor; every state polls it for
            /// readiness, card position, moves and LCD text.
            /// </summary>
            private IManagedPrinterControl _ProcessRecordsFPC = null;
            private string _ProcessRecordsDestinationPrinter = string.Empty;
            private string _ProcessRecordsSpoolDescription = string.Empty;

            /// <summary>
            /// Steps of one card's trip; timer1_Tick handles exactly one state per tick, and the
            /// WaitReady and CompleteWait states poll until a condition holds or
            /// ProcessRecordsTimer_TickCounter runs out.
            /// </summary>
            private enum ProcessRecordsStatus
            {
                ProcessCard,
                ProcessCardWaitReady,
                CardMoveToEncoder,
                CardMoveToReject,
                CardMoveToEncoderWaitReady,
                CardMoveToEncoderWaitReadyPrinterReady,
                CardEncoderValidate,
                CardEncode,
                CardEncodeEject,
                CardEncodeEjectCompleteWait,
                CardEncodeRejectCompleteWait,
                CardPrint,
                CardPrinting,
                CardPrintCompleteWait,
                CardComplete,
                ProcessCardsDone
            };

            /// <summary>
            /// Read and written through ProcessRecordsState, whose setter also refreshes the three
            /// status text boxes.
            /// </summary>
            private ProcessRecordsStatus _ProcessRecordsState = ProcessRecordsStatus.ProcessCard;
            private List<CPrintData> _ProcessRecordsData = null;
            /// <summary>
            /// Zero-based index into _ProcessRecordsData; only CardComplete advances it, and
            /// reaching Count ends processing.
            /// </summary>
            private int _ProcessRecordsCurrentRecord = 0;
            //
            // Each _ProcessRecordsCurrentCopy reaches zero, we move on to the next record.
            // Otherwise, we don't.
            //
            private int _ProcessRecordsCurrentCopy = 0;
            /// <summary>
            /// Set by a Yes answer to an encode or validation failure; CardComplete then clears it
            /// without using up a copy, so the same record is tried again on the next card.
            /// </summary>
            private bool _ProcessRecordsCurrentRecordRetry = false;
            /// <summary>
            /// Set by a Yes answer to an identity mismatch; the next CardEncode pass turns identity
            /// validation off for that one attempt and then clears it.
            /// </summary>
            private bool _ProcessRecordsCurrentRecordOverwrite = false;
            /// <summary>
            /// Passed to ManagedPrintDispose when processing ends; the paths in this class set it
            /// only to 0.
            /// </summary>
            private short _ProcessRecordsResult = 0;

            //
            // Timer_Tick.
            // Can disable a timer when it's time consuming work
            // is being processed.
            // However, re-enabling the timer is tricky.
            //
            // Not using (requires extending System.Timers):
            // "Set System.Timers.Timer.AutoReset = false before processing,
            // then set it back to true and enable it when done processing."
            //
            private bool timer1_TickProcessing = false;

            /// <summary>
            /// Countdown in ticks for the wait states. Each tick that passes the pause and re-entry
            /// guards lowers it by one, and reaching 0 raises a timeout prompt. The designer sets
            /// no Interval, so the timer ticks every 100 ms by default, and 100 ticks come to about
            /// ten seconds.
            /// </summary>
            private int ProcessRecordsTimer_TickCounter = 0;

            /// <summary>
            /// True while processing is suspended; every tick returns at once until Resume or
            /// Cancel clears it through timer1_TickPause.
            /// </summary>
            private bool _timer1_TickPause = false;
            /// <summary>
            /// A pause request that has not yet been acted on; the tick turns it into
            /// _timer1_TickPause at the next state that checks for it.
            /// </summary>
            private bool _Pause_Click = false;
            /// <summary>
            /// Once set, this is never cleared; each state that checks it moves toward
            /// ProcessCardsDone, going through reject or eject if a card is still in the encoder.
            /// </summary>
            private bool _ProcessRecordsCancel = false;

            #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the services and selections, maps the badge project to an encoding project and
        /// primes the printer control. The timer is not started here; that happens when the
        /// Processing tab is selected.
        /// </summary>
        public frmManagedPrint(
            IBadgePrinting iBadgePrinting,
            IBadgePrinting SmartCardEncoding,
            string sDestinationPrinter,
            string sSelectedEncoder,
            string sSpoolDescription,
            List<CPrintData> data,
            short iStartingRecordNumber,
            short iNumCopies,
            bool bForceDeleteRecordImages,
            string sSelectedProject,
            string sSelectedBadge,
            string sSelectedEncoding,
            IManagedPrinterControl iManagePprinterControl)
        {
            // Runs first so the controls exist before any later code touches them.
            InitializeComponent();

            #region ManagedPrint

            // Fails before anything is stored, because every state of the tick depends on this
            // control.
            if (iManagePprinterControl == null) 
            {
                throw new ArgumentException("iManagePprinterControl required.");
            }

            _IDsPlusPrinting = iBadgePrinting;
            _SmartCardEncoding = SmartCardEncoding;
            
            _sDestinationPrinter = sDestinationPrinter;
            // _ProcessRecordsFPC is still null at this point, so the setter only stores the name;
            // Init below receives the same name directly.
            SelectedEncoder = sSelectedEncoder;
            _sSpoolDescription = sSpoolDescription;
            _data = data;
            _iStartingRecordNumber = iStartingRecordNumber;
            _iNumCopies = iNumCopies;
            _bForceDeleteRecordImages = bForceDeleteRecordImages;

            _sSelectedProject = sSelectedProject;
			_sSelectedBadge = sSelectedBadge;
            

            // Picks the encoding project from the print project: the plain project names and their
            // two prefixed variants map to the same encoding project, and any name not listed,
            // including null, gets "Person Encoding".
            switch (_sSelectedProject)
            {
                case "IncidentPTag":
                case "Fargo-IncidentPTag":
                case "Datacard-IncidentPTag":
                    _sSelectedEncoderProject = "Evacuee Encoding";
                    break;
                case "IncidentATag":
                case "Fargo-IncidentATag":
                case "Datacard-IncidentATag":
                    _sSelectedEncoderProject = "Assignment Encoding";
                    break;
                case "IncidentTTag":
                case "Fargo-IncidentTTag":
                case "Datacard-IncidentTTag":
                    _sSelectedEncoderProject = "Company Encoding";
                    break;
                case "IncidentETag":
                case "PASVE":
                case "Fargo-IncidentETag":
                case "Fargo-PASVE":
                case "Datacard-IncidentETag":
                case "Datacard-PASVE":
                    _sSelectedEncoderProject = "Equipment Encoding";
                    break;
                default:
                    _sSelectedEncoderProject = "Person Encoding";
                    break;
            }

            SelectedEncoding = sSelectedEncoding;

            #endregion

            #region ProcessRecords

            // Choice of a parallel implementation of
            // The Fargo API. Controls pre-initialized.
            _ProcessRecordsFPC = iManagePprinterControl;
            // Init receives the destination printer and reader before the first tick polls the
            // control.
            _ProcessRecordsFPC.Init(_sDestinationPrinter, sSelectedEncoder);
            _ProcessRecordsDestinationPrinter = _sDestinationPrinter;
            _ProcessRecordsSpoolDescription = _sSpoolDescription;
            _ProcessRecordsState = ProcessRecordsStatus.ProcessCard;
            // The processing list is the same List instance as _data, so ManagedPrintRecordNumber
            // counts the same records that the tick walks through.
            _ProcessRecordsData = _data;
            _ProcessRecordsCurrentRecord = 0;
            // Processing starts at the first record with a full copy count; CardComplete counts
            // this value down.
            _ProcessRecordsCurrentCopy = _iNumCopies;
            _ProcessRecordsResult = 0;

            #endregion
        }

        #endregion

        #region Class Overrides

        /// <summary>
        /// Configures the combo boxes before they are filled in OnShown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Initialize the Encoder combobox, with a non-blank
            // minimum selection that cannot be changed.
            cboDriver.elledorSelectedMin = 1;
            // The lists are sorted, so item order does not follow the order that the service
            // returns them in.
            cboDriver.Sorted = true;

            // Initialize the Encoding combobox, with a non-blank
            // minimum selection that cannot be changed.
            cboEncoding.elledorSelectedMin = 1;
            cboEncoding.Sorted = true;
        }

        /// <summary>
        /// Fills the two combo boxes once the form is on screen, then preselects the reader and
        /// encoding passed to the constructor.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Load the Encoder combobox.
            _SmartCardEncoding.SelectProject(_sSelectedEncoderProject);

            string Item;
            // Printers() supplies the reader names and Badges() the encoding routine names, both
            // for the project selected just above; SelectProject must come first.
            foreach (string printer in _SmartCardEncoding.Printers())
            {
                Item = printer;
                cboDriver.Items.Add(Item);
            }

            foreach (string badge in _SmartCardEncoding.Badges())
            {
                Item = badge;
                cboEncoding.Items.Add(Item);
            }

            // Preselects the constructor's values; SelectedEncoder is read through its getter,
            // which also pushes the value to the printer control.
            cboDriver.elledorSelectedValues = new string[] { SelectedEncoder };
            cboEncoding.elledorSelectedValues = new string[] { SelectedEncoding };
        }

        /// <summary>
        /// Meaningful only after the dialog closes; -10000 means neither close path assigned it.
        /// </summary>
        public short Result
        {
            get
            {
                return _Result;
            }
        }

        /// <summary>
        /// Both the getter and the setter copy the value into the printer control whenever one
        /// exists, so the control always carries the latest reader name.
        /// </summary>
        public string SelectedEncoder
        {
            get
            {
                if (_ProcessRecordsFPC != null)
                {
                    _ProcessRecordsFPC.SelectedEncoder = _sSelectedEncoder;
                }

                return _sSelectedEncoder;
            }

            set
            {
                _sSelectedEncoder = value;
                if (_ProcessRecordsFPC != null)
                {
                    _ProcessRecordsFPC.SelectedEncoder = _sSelectedEncoder;
                }
            }
        }

        /// <summary>
        /// The encoding routine name; CardEncode passes it to SelectBadge and uses it to decide
        /// which barcode keys are required.
        /// </summary>
        public string SelectedEncoding
        {
            get
            {
                return _sSelectedEncoding;
            }

            set
            {
                _sSelectedEncoding = value;
            }
        }

        /// <summary>
        /// Disposes the designer's component container, which owns timer1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IManagedPrint

        /// <summary>
        /// Takes a zero-based index and shows it one-based against the list size; for example,
        /// index 0 of a three-record list shows "1 of 3".
        /// </summary>
        public int ManagedPrintRecordNumber
        {
            set
            {
                txtRecordNumber.Text = string.Format("{0} of {1}", value + 1, _data.Count);
            }
        }

        public string ManagedPrintCardIdentity
        {
            set
            {
                txtCardIdentity.Text = value;
            }
        }

        public string ManagedPrintCardStatus
        {
            set
            {
                txtCardStatus.Text = value;
            }
        }

        /// <summary>
        /// Modal; while the box is open, queued ticks still fire but return at the re-entry guard,
        /// so ProcessRecordsTimer_TickCounter does not run down during the prompt.
        /// </summary>
        public DialogResult ManagedPrintMessage(string message, MessageBoxButtons buttons)
        {
            return (MessageBox.Show(message, this.Text, buttons));
        }

        /// <summary>
        /// Setting DialogResult on the modal form closes it; Result then returns the code passed
        /// in.
        /// </summary>
        public void ManagedPrintDispose(short result)
        {
            this._Result = result;
            this.DialogResult = DialogResult.OK;
        }

        #endregion

        #region ProcessRecords

        /// <summary>
        /// Each assignment refreshes the display, even when the state does not change. The identity
        /// is looked up only while the index is in range, so after the last record the box keeps
        /// the previous card's identity.
        /// </summary>
        private ProcessRecordsStatus ProcessRecordsState
        {
            get
            {
                return _ProcessRecordsState;
            }
            set
            {
                _ProcessRecordsState = value;
                // Default presentation
                ManagedPrintRecordNumber = _ProcessRecordsCurrentRecord;
                if (_ProcessRecordsCurrentRecord >= 0 && _ProcessRecordsCurrentRecord < _ProcessRecordsData.Count)
                    ManagedPrintCardIdentity = ((ICardIdentity)_SmartCardEncoding).CardIdentity(_ProcessRecordsData[_ProcessRecordsCurrentRecord]);
                ManagedPrintCardStatus = ProcessRecordsStateDescription;
            }
        }

        /// <summary>
        /// Maps each state to the text shown in txtCardStatus; several states share one text, and
        /// any value not listed gives an empty string.
        /// </summary>
        private string ProcessRecordsStateDescription
        {
            get
            {
                string sDescription = string.Empty;

                switch (ProcessRecordsState)
                {
                    case ProcessRecordsStatus.ProcessCard:
                    case ProcessRecordsStatus.ProcessCardWaitReady:
                        sDescription = "Waiting to process a card.";
                        break;
                    case ProcessRecordsStatus.CardMoveToEncoder:
                    case ProcessRecordsStatus.CardMoveToEncoderWaitReady:
                        sDescription = "Moving card to the encoder.";
                        break;
                    case ProcessRecordsStatus.CardMoveToEncoderWaitReadyPrinterReady:
                        sDescription = "Waiting for Printer Ready or a card in the encoder.";
                        break;
                    case ProcessRecordsStatus.CardEncoderValidate:
                        sDescription = "Validating the card in the encoder.";
                        break;
                    case ProcessRecordsStatus.CardEncode:
                        sDescription = "Encoding the card.";
                        break;
                    case ProcessRecordsStatus.CardMoveToReject:
                    case ProcessRecordsStatus.CardEncodeRejectCompleteWait:
                        sDescription = "Rejecting the card.";
                        break;
                    case ProcessRecordsStatus.CardEncodeEject:
                    case ProcessRecordsStatus.CardEncodeEjectCompleteWait:
                        sDescription = "Ejecting the card.";
                        break;
                    case ProcessRecordsStatus.CardPrint:
                    case ProcessRecordsStatus.CardPrinting:
                    case ProcessRecordsStatus.CardPrintCompleteWait:
                        sDescription = "Printing the card.";
                        break;
                    case ProcessRecordsStatus.CardComplete:
                        sDescription = "Finished processing the card.";
                        break;
                    case ProcessRecordsStatus.ProcessCardsDone:
                        sDescription = "Card processing complete.";
                        break;
                    default:
                        break;
                }
                return sDescription;
            }
        }

        // This timer sets the step status that
        // is active during the next time period.
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Check if the timer is paused. Exit until resumed.
            if (timer1_TickPause)
            {
                return;
            }

            // Check if an existing timer call is done. Exit until then.
            if (timer1_TickProcessing)
            {
                return;
            }

            // The timer is enabled. The timer isn't paused.
            // Re-enter prevention. Can be used for time consuming processing
            // along with EVENT[NO OVERLAP] to over-rule a timer interval too small.
            timer1_TickProcessing = true;

            // Counts down only on ticks that get this far, so paused or re-entered ticks do not
            // use up a wait.
            if (ProcessRecordsTimer_TickCounter > 0)
            {
                ProcessRecordsTimer_TickCounter--;
            }

            // LCD out on the display goes in a TextBox, not the ManagedPrint status label.
            string sLCD = _ProcessRecordsFPC.PrinterLCDInfo();
            if (sLCD != null)
            {
                // The LCD text from the printer control replaces every "@13" sequence with a line
                // break before it is shown in the multiline box; a null reply leaves the box
                // unchanged.
                txtPrinterPanel.Text = sLCD.Replace(string.Format("{0}{1}{2}", '@', '1', '3'), string.Format("{0}{1}", '\r', '\n'));
            }

            // One state per tick. Only ProcessCard, CardMoveToEncoder,
            // CardMoveToEncoderWaitReadyPrinterReady, CardEncoderValidate and CardEncode check
            // Pause_Click first, and so can stop before they act; the other states always run.
            switch (ProcessRecordsState)
            {
                case ProcessRecordsStatus.ProcessCard:
                    // Moves the pause request into timer1_TickPause, which clears the request and
                    // swaps the buttons; the state stays ProcessCard, so resuming starts again
                    // here.
                    if (this.Pause_Click)
                        timer1_TickPause = true;
                    else
                    {
                        // An empty list or a finished batch ends processing on this tick; an empty
                        // list therefore closes the dialog on the first tick with Result 0.
                        if (ProcessRecordsCancel || _ProcessRecordsCurrentRecord >= _ProcessRecordsData.Count)
                        {
                            // Halt the processing after completing the last item.
                            ProcessRecordsState = ProcessRecordsStatus.ProcessCardsDone;
                        }
                        else
                        {
                            if (_ProcessRecordsFPC.PrinterReady())
                                ProcessRecordsState = ProcessRecordsStatus.CardMoveToEncoder;
                            else
                            {
                                // Allows about ten seconds at the default interval for the printer
                                // to become ready before the user is asked.
                                ProcessRecordsTimer_TickCounter = 100;
                                ProcessRecordsState = ProcessRecordsStatus.ProcessCardWaitReady;
                            }
                        }
                    }
                    break;
                case ProcessRecordsStatus.ProcessCardWaitReady:
                    if (ProcessRecordsCancel)
                        ProcessRecordsState = ProcessRecordsStatus.ProcessCardsDone;
                    else if (_ProcessRecordsFPC.PrinterReady())
                        ProcessRecordsState = ProcessRecordsStatus.CardMoveToEncoder;
                    else
                    {
                        if (ProcessRecordsTimer_TickCounter <= 0)
                        {
                            // OK starts another 100-tick wait in the same state; Cancel ends
                            // processing at once, since no card has been moved yet.
                            if (ManagedPrintMessage(string.Format("The printer isn't ready.{0}{0}Continue waiting?{0}{0}Cancel - stop processing.",
                                Environment.NewLine), MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                ProcessRecordsTimer_TickCounter = 100;
                            }
                            else
                            {
                                ProcessRecordsState = ProcessRecordsStatus.ProcessCardsDone;
                            }
                        }
                    }
                    break;
                // Asks the printer control to move a card to the encoder; a true return only
                // starts the wait for the card to arrive.
                case ProcessRecordsStatus.CardMoveToEncoder:
                    if (this.Pause_Click)
                        timer1_TickPause = true;
                    else
                    {
                        if (ProcessRecordsCancel)
                            ProcessRecordsState = ProcessRecordsStatus.ProcessCardsDone;
                        else if (_ProcessRecordsFPC.PrinterMoveCardToEncoder())
                        {
                            ProcessRecordsTimer_TickCounter = 100;
                            ProcessRecordsState = ProcessRecordsStatus.CardMoveToEncoderWaitReady;
                        }
                        else
                        {
                            if (ManagedPrintMessage(string.Format("Failed to move the card to the encoder.{0}{0}Try again?{0}{0}Cancel - stop processing.",
                                Environment.NewLine), MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                // Retrying goes back through ProcessCard, so readiness, pause and
                                // cancel are all checked again before the next move.
                                ProcessRecordsState = ProcessRecordsStatus.ProcessCard;
                            }
                            else
                            {
                                ProcessRecordsState = ProcessRecordsStatus.ProcessCardsDone;
                            }
                        }
                    }
                    break;
                // Checks neither pause nor cancel; it only waits for the card to reach the encoder
                // or for the countdown to run out.
                case ProcessRecordsStatus.CardMoveToEncoderWaitReady:
                    if (_ProcessRecordsFPC.PrinterCardInEncoder())
                        ProcessRecordsState = ProcessRecordsStatus.CardEncoderValidate;
                    else
                    {
                        if (ProcessRecordsTimer_TickCounter <= 0)
                        {
                            if (ManagedPrintMessage(string.Format("Failed to move the card to the encoder.{0}{0}Try again?{0}{0}Cancel - stop processing.",
                                Environment.NewLine), MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                ProcessRecordsTimer_TickCounter = 100;
                                // After OK, the next state accepts either outcome: the printer
                                // reporting ready means the move should be tried again, and a card
                                // reaching the encoder continues to validation.
                                ProcessRecordsState = ProcessRecordsStatus.CardMoveToEncoderWaitReadyPrinterReady;
                            }
                            else
                            {
                                ProcessRecordsState = ProcessRecordsStatus.ProcessCardsDone;
                            }
                        }
                    }
                    break;
                case ProcessRecordsStatus.CardMoveToEncoderWaitReadyPrinterReady:
                    if (this.Pause_Click)
                        timer1_TickPause = true;
                    else
                    {
                        if (_ProcessRecordsFPC.PrinterReady())
                        {
                            // If the printer is ready without a card to process, 
                            // we completed ejecting the card in the encoder.
                            if (ProcessRecordsCancel)
                                ProcessRecordsState = ProcessRecordsStatus.ProcessCardsDone;
                            else
                                ProcessRecordsState = ProcessRecordsStatus.CardMoveToEncoder;
                        }
                        else if (_ProcessRecordsFPC.PrinterCardInEncoder())
                        {
                            // If the printer is not ready and there's a card
                            // waiting in the encoder, we have a card to process.
                            if (ProcessRecordsCancel)
                                ProcessRecordsState = ProcessRecordsStatus.CardEncodeEject;
                            else
                                ProcessRecordsState = ProcessRecordsStatus.CardEncoderValidate;
                        }
                        else if (ProcessRecordsTimer_TickCounter <= 0)
                        {
                            // If the printer isn't ready and there isn't a card
                            // to process, we've got a problem.
                            if (ProcessRecordsCancel)
                                ProcessRecordsState = ProcessRecordsStatus.ProcessCardsDone;
                            else
                            {
                                // Reached only when the printer is not ready, no card is in the
                                // encoder and the countdown has run out; OK rearms the wait in the
                                // same state.
                                if (ManagedPrintMessage(string.Format("Failed to move the card to the encoder.{0}{0}Try again?{0}{0}Cancel - stop processing.",
                                    Environment.NewLine), MessageBoxButtons.OKCancel) == DialogResult.OK)
                                {
                                    ProcessRecordsTimer_TickCounter = 100;
                                }
                                else
                                {
                                    ProcessRecordsState = ProcessRecordsStatus.ProcessCardsDone;
                                }
                            }
                        }
                    }
                    break;
                // Confirms that the reader can see a card before any encoding is attempted.
                case ProcessRecordsStatus.CardEncoderValidate:
                    if (this.Pause_Click)
                        timer1_TickPause = true;
                    else
                    {
                        if (ProcessRecordsCancel)
                        {
                            // Go back one step in the process, get out
                            // of the way anticipating user pause and
                            // more tricky time consuming out-of-process interventions.
                            ProcessRecordsState = ProcessRecordsStatus.CardMoveToEncoderWaitReadyPrinterReady;
                        }
                        else
                        {
                            bool bValidate = false;
                            // A new SmartcardManager is made on every pass and asked about the
                            // reader held by the printer control.
                            SmartcardManager scm = new SmartcardManager();
                            bValidate = scm.IsCardPresent(_ProcessRecordsFPC.SelectedEncoder);
                            if (bValidate)
                            {
                                ProcessRecordsState = ProcessRecordsStatus.CardEncode;
                            }
                            else
                            {
                                // Note 1: This requires user action on the driver selection
                                // and Cancel+[Yes to No Pause] is the only way to get out of here.
                                //
                                // Note 2: This could be a sign of a logic error in FPC.PrinterCardInEncoder;
                                // or, it could be a sign that the PowerChip Driver didn't get installed.
                                DialogResult result = ManagedPrintMessage(string.Format("Card in the iClass encoder is not detectable as an iClass card.{0}{0}Eject and try another card?{0}{0}No - pause processing (Change Encoding Driver){0}{0}Cancel - stop processing.",
                                    Environment.NewLine), MessageBoxButtons.YesNoCancel);
                                // Yes rejects this card with the retry flag set, so CardComplete
                                // keeps the same record and copy for the next card.
                                if (result == DialogResult.Yes)
                                {
                                    _ProcessRecordsCurrentRecordRetry = true;
                                    ProcessRecordsState = ProcessRecordsStatus.CardMoveToReject;
                                }
                                else if (result == DialogResult.No)
                                {
                                    // No pauses with the state unchanged; while paused,
                                    // tabControl1_Selecting allows a return to the Encoding tab to
                                    // choose another reader, and Resume repeats this validation.
                                    timer1_TickPause = true;
                                }
                                else
                                {
                                    // Cancel still sends the card to reject, so it leaves the
                                    // encoder before processing ends through CardComplete.
                                    ProcessRecordsCancel = true;
                                    ProcessRecordsState = ProcessRecordsStatus.CardMoveToReject;
                                }
                            }
                        }
                    }
                    break;
                // Encodes one record: it checks the required data, then calls ProcessData for that
                // record alone.
                case ProcessRecordsStatus.CardEncode:
                    if (this.Pause_Click)
                        timer1_TickPause = true;
                    else
                    {
                        // Data
                        List<CPrintData> data = new List<CPrintData>();
                        // ProcessData receives a one-element list, so each call encodes only the
                        // current record.
                        data.Add(_ProcessRecordsData[_ProcessRecordsCurrentRecord]);

                        // Selections
                        _SmartCardEncoding.SelectProject(_sSelectedEncoderProject);
                        // The project and badge are selected again on every pass, because OnShown
                        // is the only other place that selects them.
                        _SmartCardEncoding.SelectBadge(SelectedEncoding);
                        // A blank CardID stops validation.
                        // Our Person resultset needs a blank from the user to allow
                        // encoding without a CardID comparison to the new data.
                        // For now, overridden by user selection on a Retry
                        if (_ProcessRecordsCurrentRecordOverwrite)
                            ((ICardIdentity)_SmartCardEncoding).CardIdentityValidate = false;
                        else
                            ((ICardIdentity)_SmartCardEncoding).CardIdentityValidate = cbCardIdValidate.Checked;
                        // The overwrite permission applies to one attempt only; later records
                        // compare identities again if the checkbox is ticked.
                        _ProcessRecordsCurrentRecordOverwrite = false;

                        // Required data FOR ENCODING
                        bool bMissingEncodeData = false;
                        // A required key must exist and hold at least one byte. "Medical" needs
                        // MedicalBarcode, "Personnel and Medical" needs both it and Barcode, and
                        // every other name needs Barcode. For example, "Personnel and Medical"
                        // with a Barcode but an empty MedicalBarcode counts as missing.
                        if (data[0].ByteData != null)
                        {
                            // This is how XmlSettings exposes each badge routine.
                            string sBadgeRoutineName = SelectedEncoding;
                            // A null encoding name skips the switch and falls back to the Barcode
                            // check.
                            if (sBadgeRoutineName != null)
                            {
                                switch (sBadgeRoutineName)
                                {
                                    case "Medical":
                                        if (!data[0].ByteData.ContainsKey("MedicalBarcode") ||
                                            data[0].ByteData["MedicalBarcode"].Data.Length <= 0)
                                            bMissingEncodeData = true;
                                        break;
                                    case "Personnel and Medical":
                                        if (!data[0].ByteData.ContainsKey("Barcode") ||
                                            data[0].ByteData["Barcode"].Data.Length <= 0)
                                            bMissingEncodeData = true;
                                        if (!data[0].ByteData.ContainsKey("MedicalBarcode") ||
                                            data[0].ByteData["MedicalBarcode"].Data.Length <= 0)
                                            bMissingEncodeData = true;
                                        break;
                                    case "Personnel":
                                    case "Assignment":
                                    case "Company":
                                    case "Equipment":
                                    case "Evacuees":
                                    default:
                                        if (!data[0].ByteData.ContainsKey("Barcode") ||
                                            data[0].ByteData["Barcode"].Data.Length <= 0)
                                            bMissingEncodeData = true;
                                        break;
                                }
                            }
                            else
                            {
                                if (!data[0].ByteData.ContainsKey("Barcode") ||
                                    data[0].ByteData["Barcode"].Data.Length <= 0)
                                    bMissingEncodeData = true;
                            }
                        }
                        else
                        {
                            // No data passed at all...
                            bMissingEncodeData = true;
                        }

                        if (bMissingEncodeData)
                        {
                            DialogResult result = DialogResult.OK;

                            result = ManagedPrintMessage(string.Format("Card encoding failed, data is missing.{0}{0}Skip this record.{0}{0}Cancel - stop processing.",
                            Environment.NewLine), MessageBoxButtons.OKCancel);
                            // Skipping rejects the card without the retry flag, so CardComplete
                            // uses up one copy; with one copy per record, that moves on to the
                            // next record.
                            if (result == DialogResult.OK)
                            {
                                // processrecords
                                ProcessRecordsState = ProcessRecordsStatus.CardMoveToReject;
                            }
                            else
                            {
                                ProcessRecordsCancel = true;
                                ProcessRecordsState = ProcessRecordsStatus.CardMoveToReject;
                            }
                        }
                        else
                        {
                            // The ProcessData function contains its own built-in field validation.
                            string sErr = null;
                            short iReturn;
                            // A zero return means the card was encoded; any other code is either
                            // the identity-check failure handled below or a failure described in
                            // sErr.
                            iReturn = ((IManagedPrint)_SmartCardEncoding).ProcessData(this, _sSpoolDescription, 1, 1, false, _ProcessRecordsFPC.SelectedEncoder, data, out sErr, true);
                            if (iReturn == 0)
                            {
                                // Encoding succeeded, so CardPrint decides whether the card is
                                // printed or only ejected.
                                ProcessRecordsState = ProcessRecordsStatus.CardPrint;
                            }
                            else if (iReturn == CErrorCodes.ITCardIdentityCheckFailed)
                            {
                                DialogResult result = DialogResult.OK;

                                // Shows the card's current identity and the identity about to be
                                // written, both taken from ICardIdentity after the failed check.
                                result = ManagedPrintMessage(string.Format("Current-New:{0}{1}{0}{2}{0}{0}Card identity doesn't match the new encoding, over-write?{0}{0}No - skip this record.{0}{0}Cancel - stop processing records.",
	                               Environment.NewLine,
                                   ((ICardIdentity)_SmartCardEncoding).CardIdentityCurrent, ((ICardIdentity)_SmartCardEncoding).CardIdentityNew),
                                    MessageBoxButtons.YesNoCancel);
                                // Yes sets the overwrite flag and leaves the state at CardEncode,
                                // so the next tick encodes the same card again with identity
                                // validation off.
                                if (result == DialogResult.Yes)
                                {
                                    _ProcessRecordsCurrentRecordOverwrite = true;
                                }
                                else if (result == DialogResult.No)
                                {
                                    // processrecords
                                    // either way, return to start.
                                    ProcessRecordsState = ProcessRecordsStatus.CardMoveToReject;
                                }
                                else
                                {
                                    // Cancel rejects the card before processing stops, so it does
                                    // not stay in the encoder.
                                    ProcessRecordsCancel = true;
                                    ProcessRecordsState = ProcessRecordsStatus.CardMoveToReject;
                                }
                            }
                            else
                            {
                                // Let the user get motivated by knowing exactly what
                                // went wrong. It might be a bunch of constant errors
                                // they can't ignore.
                                // Also, Let them decide to proceed, or not, knowing
                                // (if the problem is the card), the data is still
                                // available for the next/last pass to get the
                                // tickets AND still have the little badges to 
                                // send around.
                                DialogResult result = DialogResult.OK;

                                // Shows the error text returned by ProcessData so the user can
                                // decide whether to retry, skip or stop.
                                result = ManagedPrintMessage(string.Format("Card encoding failed.{0}{1}{0}{0}Eject and try another card?{0}{0}No - skip this record.{0}{0}Cancel - stop processing records.",
                                Environment.NewLine, sErr),
                                    MessageBoxButtons.YesNoCancel);
                                if (result == DialogResult.Yes)
                                {
                                    // Retry rejects this card but keeps the record and copy count,
                                    // so the next card receives the same data.
                                    _ProcessRecordsCurrentRecordRetry = true;
                                    // processrecords
                                    // either way, return to start.
                                    ProcessRecordsState = ProcessRecordsStatus.CardMoveToReject;
                                }
                                else if (result == DialogResult.No)
                                {
                                    // processrecords
                                    // either way, return to start.
                                    ProcessRecordsState = ProcessRecordsStatus.CardMoveToReject;
                                }
                                else
                                {
                                    // As with the other cancel answers, the card is rejected
                                    // first, and CardComplete then sees the cancel flag.
                                    ProcessRecordsCancel = true;
                                    ProcessRecordsState = ProcessRecordsStatus.CardMoveToReject;
                                }
                            }
                        }
                    }
                    break;
                // Reached from CardPrint for encode-only badges, or when a cancel finds a card
                // waiting in the encoder; it gives the card 100 ticks to leave.
                case ProcessRecordsStatus.CardEncodeEject:
                    _ProcessRecordsFPC.PrinterEjectCard();
                    ProcessRecordsTimer_TickCounter = 100;
                    ProcessRecordsState = ProcessRecordsStatus.CardEncodeEjectCompleteWait;
                    break;
                // Every skip, retry and cancel that has a card in the encoder comes through here;
                // it gives the card 100 ticks to be rejected.
                case ProcessRecordsStatus.CardMoveToReject:
                    _ProcessRecordsFPC.PrinterMoveCardToReject();
                    ProcessRecordsTimer_TickCounter = 100;
                    ProcessRecordsState = ProcessRecordsStatus.CardEncodeRejectCompleteWait;
                    break;
                case ProcessRecordsStatus.CardPrint:
                    // With the "Encode Only" badge, the encoded card is ejected without printing,
                    // and CardComplete still counts it as a copy.
                    if (_sSelectedBadge.Equals("Encode Only"))
                    {
                        ProcessRecordsState = ProcessRecordsStatus.CardEncodeEject;
                    }
                    else
                    {
                        // An extended control first moves the card to the print position; if that
                        // fails, the card is rejected, and without the retry flag this uses up a
                        // copy.
                        if (_ProcessRecordsFPC is IManagedPrinterControlExtended)
                        {
                            if (((IManagedPrinterControlExtended)_ProcessRecordsFPC).PrinterMoveCardToPrinting())
                            {
                                // Test a known state here, because
                                // PrinterMoveCardToPrinting manages the printer state.
                                ProcessRecordsState = ProcessRecordsStatus.CardPrinting;
                            }
                            else
                            {
                                ProcessRecordsState = ProcessRecordsStatus.CardMoveToReject;
                            }
                        }
                        else
                        {
                            // A basic control has no separate move step, so printing starts
                            // directly.
                            ProcessRecordsState = ProcessRecordsStatus.CardPrinting;
                        }
                    }
                    break;
                case ProcessRecordsStatus.CardPrinting:
                    {
                    // Prints the current record, passing the remaining copy count; PrintData
                    // returns 0 on success or an error code.
                    short iReturn = PrintData(_ProcessRecordsData[_ProcessRecordsCurrentRecord], _ProcessRecordsCurrentCopy);
                    if (iReturn == 0)
                    {
                        // Printing is given 1200 ticks, about two minutes at the default interval,
                        // before the timeout prompt.
                        ProcessRecordsTimer_TickCounter = 1200;
                        ProcessRecordsState = ProcessRecordsStatus.CardPrintCompleteWait;
                    }
                    else
                    {
                        // OK and Cancel both skip the record; Cancel also sets the cancel flag,
                        // which CardComplete acts on.
                        DialogResult result = ManagedPrintMessage(string.Format("{0}{1}{1}Card print failed; skipping this record.{1}{1}Cancel - stop processing.",
                            CErrorCodes.ReturnCodeDescription(iReturn), Environment.NewLine), MessageBoxButtons.OKCancel);
                        if (result == DialogResult.Cancel)
                            ProcessRecordsCancel = true;
                        // A card still in the encoder is rejected; otherwise the card is assumed
                        // to be somewhere in the printer, and the state waits for it.
                        if (_ProcessRecordsFPC.PrinterCardInEncoder())
                        {
                            ProcessRecordsState = ProcessRecordsStatus.CardMoveToReject;
                        }
                        else
                        {
                            // Without the Priner finished check,
                            // this is even harder.
                            ProcessRecordsTimer_TickCounter = 100;
                            ProcessRecordsState = ProcessRecordsStatus.CardPrintCompleteWait;
                        }
                    }
                    }
                    break;
                // These three waits share one test: an extended control reporting that printing
                // has finished, or a ready printer, completes the card.
                case ProcessRecordsStatus.CardEncodeEjectCompleteWait:
                case ProcessRecordsStatus.CardEncodeRejectCompleteWait:
                case ProcessRecordsStatus.CardPrintCompleteWait:
                    if (_ProcessRecordsFPC is IManagedPrinterControlExtended &&
                        ((IManagedPrinterControlExtended)_ProcessRecordsFPC).PrinterWaitPrinting())
                    {
                        // Test a known state here, because
                        // PrinterMoveCardToPrinting manages the printer state.
                        ProcessRecordsState = ProcessRecordsStatus.CardComplete;
                    }
                    else if (_ProcessRecordsFPC.PrinterReady())
                        ProcessRecordsState = ProcessRecordsStatus.CardComplete;
                    else
                    {
                        // This is a real timeout, bad error.
                        if (ProcessRecordsTimer_TickCounter <= 0)
                        {
                            if (ManagedPrintMessage(string.Format("Process timed out.{0}{0}Continue waiting?{0}{0}Cancel - stop processing.", Environment.NewLine),
                                MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                // After a timeout, each further wait is shorter, at 50 ticks.
                                ProcessRecordsTimer_TickCounter = 50;
                            }
                            else
                            {
                                // Cancelling here skips CardComplete, so the record and copy
                                // counters are not advanced.
                                ProcessRecordsState = ProcessRecordsStatus.ProcessCardsDone;
                            }
                        }
                    }
                    break;
                // Books the finished card and picks the next state; only this state moves the
                // record index.
                case ProcessRecordsStatus.CardComplete:
                    // Technically, this covers either a good 
                    // conclusion to encoding-rejection or full
                    // print process completion.
                    //
                    // If the process fails between this,
                    // we have an inconsistancy between user reported
                    // failed count and failing count.
                    //
                    // Built into the process, users can reset the printer
                    // from whatever it's failing at - that's the point here.
                    if (_ProcessRecordsCurrentRecordRetry)
                    {
                        _ProcessRecordsCurrentRecordRetry = false;
                    }
                    else
                    {
                        // Uses up one copy. For example, with _iNumCopies at 2, the first
                        // completion goes from 2 to 1 and stays on the record; the second goes
                        // from 1 to 0, moves to the next record and reloads 2.
                        _ProcessRecordsCurrentCopy--;
                        if (_ProcessRecordsCurrentCopy == 0)
                        {
                            _ProcessRecordsCurrentRecord++;
                            _ProcessRecordsCurrentCopy = _iNumCopies;
                        }
                    }

                    // Cancelling ends processing with Result 0 after the counters have been
                    // updated.
                    if (ProcessRecordsCancel)
                    {
                        _ProcessRecordsResult = 0;
                        ProcessRecordsState = ProcessRecordsStatus.ProcessCardsDone;
                    }
                    else
                    {
                        // More records remain, so the next card starts at ProcessCard; otherwise
                        // processing ends.
                        if (_ProcessRecordsCurrentRecord < _ProcessRecordsData.Count)
                            ProcessRecordsState = ProcessRecordsStatus.ProcessCard;
                        else
                            ProcessRecordsState = ProcessRecordsStatus.ProcessCardsDone;
                    }

                    // Suspend after a complete process, wait
                    // for user resume.
                    if (this.Pause_Click)
                        timer1_TickPause = true;

                    // A pause request made during the card's trip takes effect here, after the
                    // card is finished.
                    break;
                // default is what happens when the state runs out and we have
                // so much to clean up */
                case ProcessRecordsStatus.ProcessCardsDone:
                // Stops the timer before closing so no further tick runs the state machine;
                // ManagedPrintDispose then ends the modal dialog with the stored result.
                default:
                    // this causes our last failures to not show
                    // in the results, because we terminated the cleanup.
                    //
                    // Not to mention anything out-of-process that always
                    // has the IDsPlus DLL throwing popup windows in the GUI.
                    //
                    // Therefore, MULTIPLE TICKS ARE REQUIRED IN THIS FUNCTION.
                    //
                    timer1.Enabled = false;

                    // Don't want to mask the ProcessRecordsResult with
                    // something else.
                    ManagedPrintDispose(_ProcessRecordsResult);
                    break;
            }

            // Done processing - tick allowed to run again.
            timer1_TickProcessing = false;
        }

        /// <summary>
        /// Setting true consumes the pending pause request and enables only Resume; setting false
        /// enables only Pause. The tick returns early for as long as this is true.
        /// </summary>
        private bool timer1_TickPause
        {
            get
            {
                return _timer1_TickPause;
            }
            set
            {
                _timer1_TickPause = value;
                if (_timer1_TickPause)
                {
                    _Pause_Click = false;
                    btnResume.Enabled = true;
                    btnPause.Enabled = false;
                }
                else
                {
                    btnPause.Enabled = true;
                    btnResume.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Setting false resumes by clearing timer1_TickPause. Setting true only records the
        /// request and disables Pause; Resume stays disabled until a tick acts on the request.
        /// </summary>
        private bool Pause_Click
        {
            get
            {
                return _Pause_Click;
            }
            set
            {
                _Pause_Click = value;
                if (!_Pause_Click)
                    timer1_TickPause = false;
                // Otherwise, the timer tick gets the click and
                // pauses during a processing state change.
                else
                    btnPause.Enabled = false;
            }
        }

        // Assume the calling form validated all the system related fields.

        private short PrintData(CPrintData data, int CopiesRemaining)
        {
            // Starts as a not-ready code, so a chain that never runs still returns an error rather
            // than 0.
            short iReturn = CErrorCodes.ITDeviceNotReady;
            // Add Data.
            if (data != null && data.Count > 0)
            {
                if (CopiesRemaining > 1)
                {
                    // we'll need the loop to arrange this notification.
                    // so far, ignore the count.
                }

                // top-level threw everything away, open loops around.
                iReturn = ((IPrintControl)_IDsPlusPrinting).shortSelectProject(_sSelectedProject);
                // Project, badge, open output, add data and close output run in order, each only
                // after the previous call returned 0; the first nonzero code is what the method
                // returns.
                if (iReturn == 0)
                {
                    iReturn = ((IPrintControl)_IDsPlusPrinting).shortSelectBadge(_sSelectedBadge);
                    if (iReturn == 0)
                    {
                        // Opens output to the destination printer; the literal arguments are
                        // passed through unchanged.
                        iReturn = ((IPrintControl)_IDsPlusPrinting).shortOpenOutput(false, "", 1, 1, false, _sDestinationPrinter);
                        if (iReturn == 0)
                        {
                            // Collecting some self inflicted data because
                            // the process failed (reading 1,100+ fingerprints
                            // wouldn't encode, for example).
                            // So, Fields.Count will often be 0.
                            // However, this marks a deficiency becuase later,
                            // the union of all added names matters.
                            //
                            if (data.TextData != null)
                            {
                                // Adds each non-empty text field. An exception on one field is
                                // swallowed, so the remaining fields are still added; the last
                                // argument is true when more than one copy remains.
                                foreach (string Key in data.TextData.Keys)
                                {
                                    try
                                    {
                                        // Null or empty text is not sent, so the printer never
                                        // receives blank text fields.
                                        if (!string.IsNullOrEmpty(data.TextData[Key].Data))
                                        {
                                            ((IPrintControl)_IDsPlusPrinting).shortAddData(Key,
                                                data.TextData[Key].DataType,
                                                data.TextData[Key].DataFormat, data.TextData[Key].Data,
                                                (CopiesRemaining > 1));
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            
                            // Byte fields are added the same way; null entries and empty arrays
                            // are skipped.
                            if (data.ByteData != null)
                            {
                                foreach (string Key in data.ByteData.Keys)
                                {
                                    try
                                    {
                                        if (data.ByteData[Key] != null && data.ByteData[Key].Data.Length > 0)
                                        {
                                            ((IPrintControl)_IDsPlusPrinting).shortAddData(Key,
                                                data.ByteData[Key].DataType,
                                                data.ByteData[Key].DataFormat, data.ByteData[Key].Data);
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                            }

                            // If this code is nonzero, the open output is cancelled; otherwise the
                            // output is closed, and a failed close also cancels it and returns the
                            // close code.
                            if (iReturn != 0)
                                _IDsPlusPrinting.CancelOutput();
                            else
                            {
                                iReturn = ((IPrintControl)_IDsPlusPrinting).shortCloseOutput(_Platform);
                                // Things can go within when data is in the printer buffer.
                                if (iReturn != 0)
                                    _IDsPlusPrinting.CancelOutput();
                            }
                        }
                    }
                }
            }
            else
            {
            	// A null record or a record whose Count is 0 is reported as no data, and no
            	// printer calls are made.
            	iReturn = CErrorCodes.ITNoData;
            }
            // Returns 0 only after project, badge, open and close have all returned 0.
            return iReturn;
        }

        #region Cancel and Continue
        /// <summary>
        /// Cancel in the Process tabPage
        /// Set a Cancel flag and return to the form;
        /// the processing continues until it reaches a spot that terminates the loop.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only raises the flag; the timer reaches ProcessCardsDone at its own pace, rejecting
            // or ejecting any card in the encoder on the way.
            ProcessRecordsCancel = true;
        }

        /// <summary>
        /// Setting true disables Cancel and Pause and releases an active pause, so a paused form
        /// can still reach ProcessCardsDone.
        /// </summary>
        private bool ProcessRecordsCancel
        {
            get
            {
                return _ProcessRecordsCancel;
            }
            set
            {
                _ProcessRecordsCancel = value;
                // The button reflects the flag, so a second click is not possible once cancelling
                // has started.
                btnCancel.Enabled = !_ProcessRecordsCancel;

                // while the process is quitting, don't let them
                // resume.
                if (_ProcessRecordsCancel)
                {
                    if (timer1_TickPause)
                        timer1_TickPause = false;
                    // Otherwise, pause during the next processing state.
                    btnPause.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Continue / Switch, on the Encoding tab page.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            // Changing the tab raises tabControl1_Selecting, which validates the selections and
            // starts the timer.
            tabControl1.SelectedIndex = 1;
        }

        /// <summary>
        /// Cancel on the Encoding tab page.
        /// </summary>
        private void btnDriverCancel_Click(object sender, EventArgs e)
        {
            // Could return OK the first time, Cancel to get out of here.
            if (!timer1.Enabled)
            {
                // Return. Calling program knows to stop trying to process.
                _Result = 0;
                // Before the timer has started, this closes the dialog with Cancel and Result 0,
                // and no card is processed.
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            else
            {
                // The process timer is set up and
                // ready to go. Switch tabs and let things roll...
                tabControl1.SelectedIndex = 1;
                // Once processing has started, this moves to the Processing tab and lets the timer
                // wind down through the cancel flag.
                ProcessRecordsCancel = true;
            }
        }
        #endregion

        #region Pause and Resume
        /// <summary>
        /// Pause.
        /// Set a flag and return to the form;
        /// Processing continues until it reaches a state that
        /// looks for the flag.
        /// </summary>
        private void btnPause_Click(object sender, EventArgs e)
        {
            // Timer looks for 
            // this while it knows it should be looking...
            // to start a transaction.
            Pause_Click = true;
        }

        private void btnResume_Click(object sender, EventArgs e)
        {
            Pause_Click = false;
        }

        #endregion

        /// <summary>
        /// Leaving 'Encoding' to go to 'Process' needs some validation,
        /// but not once 'Processing' has started - that would cause silly behavior
        /// and then stop actual processing.
        ///         
        /// Leaving 'Process', forwards or to go back, requires a pause/resume
        /// transaction.
        /// </summary>
        private void tabControl1_Selecting(object sender,
            TabControlCancelEventArgs e)
        {
            // Tab page - encoding
            if (e.TabPageIndex == 0)
            {
                // Going back to the Encoding tab is blocked while the timer runs unpaused, so the
                // reader cannot change in the middle of a card.
                if (timer1.Enabled)
                {
                    if (!timer1_TickPause)
                    {
                        e.Cancel = true;
                        MessageBox.Show(this, "Pause to change Encoding", this.Text, MessageBoxButtons.OK);
                    }
                }
            }
            else
            {
                // Leaving for the Processing tab requires the form's controls to pass validation,
                // including the minimum of one selection set in OnLoad.
                if (!CommonMethods.ValidateControls(this))
                    e.Cancel = true;
                else
                {
                    // Validation passed for the encoder selection...
                    if (!timer1.Enabled)
                        timer1.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Goes through the SelectedEncoder setter, so the printer control picks up the new reader
        /// for later validation and encoding.
        /// </summary>
        private void cboDriver_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedEncoder = CommonMethods.SelectedValue(cboDriver);
        }

        /// <summary>
        /// The new encoding takes effect at the next CardEncode, which selects it again.
        /// </summary>
        private void cboEncoding_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedEncoding = CommonMethods.SelectedValue(cboEncoding);
        }
        #endregion

        #region Windows Form Designer generated code

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtRecordNumber;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtCardIdentity;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtCardStatus;
		/// <summary>
		/// Declared without Interval or Enabled, so it uses the default 100 ms interval and starts
		/// stopped; tabControl1_Selecting enables it.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
        private Button btnCancel;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label4;
        private Label label5;
        private Button btnDriverCancel;
        private Button btnContinue;
        private TableLayoutPanel tlpProcess;
        private TableLayoutPanel tlpDriver;
        private Button btnPause;
        private Button btnResume;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        /// <summary>
        /// Filled with encoding routine names in OnShown; its selection drives SelectBadge and the
        /// required-key check.
        /// </summary>
        private ElledorComboBox cboEncoding;
        /// <summary>
        /// Filled with reader names in OnShown; its selection becomes SelectedEncoder.
        /// </summary>
        private ElledorComboBox cboDriver;
        /// <summary>
        /// Checked by default; CardEncode copies its state into CardIdentityValidate unless an
        /// overwrite was just approved.
        /// </summary>
        private CheckBox cbCardIdValidate;
        private Label label6;
        private TextBox txtPrinterPanel;

        /// <summary>
        /// Owns timer1, so Dispose releases the timer with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the Encoding and Processing tabs. ControlBox is off, so the dialog closes only
        /// when DialogResult is set, and Resume starts disabled until a pause takes effect.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManagedPrint));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtRecordNumber = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCardIdentity = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCardStatus = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtPrinterPanel = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label5 = new System.Windows.Forms.Label();
            this.cboEncoding = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.cboDriver = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbCardIdValidate = new System.Windows.Forms.CheckBox();
            this.btnContinue = new System.Windows.Forms.Button();
            this.btnDriverCancel = new System.Windows.Forms.Button();
            this.tlpDriver = new System.Windows.Forms.TableLayoutPanel();
            this.tlpProcess = new System.Windows.Forms.TableLayoutPanel();
            this.btnPause = new System.Windows.Forms.Button();
            this.btnResume = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tlpDriver.SuspendLayout();
            this.tlpProcess.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tlpProcess.SetColumnSpan(this.tableLayoutPanel1, 6);
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtRecordNumber, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtCardIdentity, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label3, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtCardStatus, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.label6, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.txtPrinterPanel, 2, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(529, 232);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(43, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Record";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtRecordNumber
            // 
            this.txtRecordNumber.Location = new System.Drawing.Point(101, 53);
            this.txtRecordNumber.Name = "txtRecordNumber";
            this.txtRecordNumber.ReadOnly = true;
            this.txtRecordNumber.Size = new System.Drawing.Size(385, 23);
            this.txtRecordNumber.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Location = new System.Drawing.Point(43, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Card";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCardIdentity
            // 
            this.txtCardIdentity.Location = new System.Drawing.Point(101, 82);
            this.txtCardIdentity.Multiline = true;
            this.txtCardIdentity.Name = "txtCardIdentity";
            this.txtCardIdentity.ReadOnly = true;
            this.txtCardIdentity.Size = new System.Drawing.Size(385, 68);
            this.txtCardIdentity.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Location = new System.Drawing.Point(43, 153);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 16);
            this.label3.TabIndex = 4;
            this.label3.Text = "Process";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCardStatus
            // 
            this.txtCardStatus.Location = new System.Drawing.Point(101, 156);
            this.txtCardStatus.Name = "txtCardStatus";
            this.txtCardStatus.ReadOnly = true;
            this.txtCardStatus.Size = new System.Drawing.Size(385, 23);
            this.txtCardStatus.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Top;
            this.label6.Location = new System.Drawing.Point(43, 182);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 16);
            this.label6.TabIndex = 6;
            this.label6.Text = "LCD";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPrinterPanel
            // 
            this.txtPrinterPanel.Location = new System.Drawing.Point(101, 185);
            this.txtPrinterPanel.Multiline = true;
            this.txtPrinterPanel.Name = "txtPrinterPanel";
            this.txtPrinterPanel.ReadOnly = true;
            this.txtPrinterPanel.Size = new System.Drawing.Size(385, 44);
            this.txtPrinterPanel.TabIndex = 7;
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new System.Drawing.Point(47, 241);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(56, 26);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tlpDriver.SetColumnSpan(this.tableLayoutPanel2, 5);
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.label5, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.cboEncoding, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.cboDriver, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.label4, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.cbCardIdValidate, 2, 3);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(529, 232);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(24, 114);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(49, 16);
            this.label5.TabIndex = 1;
            this.label5.Text = "Encode";
            // 
            // cboEncoding
            // 
            this.cboEncoding.DataSource = null;
            this.cboEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEncoding.FormattingEnabled = true;
            this.cboEncoding.Location = new System.Drawing.Point(149, 117);
            this.cboEncoding.Name = "cboEncoding";
            this.cboEncoding.Size = new System.Drawing.Size(356, 24);
            this.cboEncoding.elledorAutoCleanDirty = false;
            this.cboEncoding.elledorColorBackgroundMember = "";
            this.cboEncoding.elledorColorForgroundMember = "";
            this.cboEncoding.elledorErrorMaxSelected = "";
            this.cboEncoding.elledorErrorMinSelected = "";
            this.cboEncoding.elledorErrorTextValidationMsg = "";
            this.cboEncoding.elledorErrPrvdrBlinkRate = 250;
            this.cboEncoding.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboEncoding.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboEncoding.elledorErrPrvdrIcon")));
            this.cboEncoding.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboEncoding.elledorErrPrvdrIconAlignmentControl = this.cboEncoding;
            this.cboEncoding.elledorErrPrvdrIconPadding = 2;
            this.cboEncoding.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboEncoding.elledorInValidValues = new string[0];
            this.cboEncoding.elledorIsDirty = false;
            this.cboEncoding.elledorIsNullable = true;
            this.cboEncoding.elledorModel = "";
            this.cboEncoding.elledorReadOnly = false;
            this.cboEncoding.elledorSelectedMax = -1;
            this.cboEncoding.elledorSelectedMin = 0;
            this.cboEncoding.elledorSelectedValues = new string[0];
            this.cboEncoding.elledorTableFieldName = "";
            this.cboEncoding.elledorTableName = "";
            this.cboEncoding.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.cboEncoding.elledorTextMaximum = "";
            this.cboEncoding.elledorTextMinimum = "";
            this.cboEncoding.elledorTextRegularExpression = "";
            this.cboEncoding.elledorTitle = "";
            this.cboEncoding.elledorValidateActive = true;
            this.cboEncoding.elledorValidateErrorMsg = "";
            this.cboEncoding.TabIndex = 5;
            this.cboEncoding.SelectedIndexChanged += new System.EventHandler(this.cboEncoding_SelectedIndexChanged);
            // 
            // cboDriver
            // 
            this.cboDriver.DataSource = null;
            this.cboDriver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDriver.FormattingEnabled = true;
            this.cboDriver.Location = new System.Drawing.Point(149, 90);
            this.cboDriver.Name = "cboDriver";
            this.cboDriver.Size = new System.Drawing.Size(356, 24);
            this.cboDriver.elledorAutoCleanDirty = false;
            this.cboDriver.elledorColorBackgroundMember = "";
            this.cboDriver.elledorColorForgroundMember = "";
            this.cboDriver.elledorErrorMaxSelected = "";
            this.cboDriver.elledorErrorMinSelected = "";
            this.cboDriver.elledorErrorTextValidationMsg = "";
            this.cboDriver.elledorErrPrvdrBlinkRate = 250;
            this.cboDriver.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboDriver.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboDriver.elledorErrPrvdrIcon")));
            this.cboDriver.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboDriver.elledorErrPrvdrIconAlignmentControl = this.cboDriver;
            this.cboDriver.elledorErrPrvdrIconPadding = 2;
            this.cboDriver.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboDriver.elledorInValidValues = new string[0];
            this.cboDriver.elledorIsDirty = false;
            this.cboDriver.elledorIsNullable = true;
            this.cboDriver.elledorModel = "";
            this.cboDriver.elledorReadOnly = false;
            this.cboDriver.elledorSelectedMax = -1;
            this.cboDriver.elledorSelectedMin = 0;
            this.cboDriver.elledorSelectedValues = new string[0];
            this.cboDriver.elledorTableFieldName = "";
            this.cboDriver.elledorTableName = "";
            this.cboDriver.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.cboDriver.elledorTextMaximum = "";
            this.cboDriver.elledorTextMinimum = "";
            this.cboDriver.elledorTextRegularExpression = "";
            this.cboDriver.elledorTitle = "";
            this.cboDriver.elledorValidateActive = true;
            this.cboDriver.elledorValidateErrorMsg = "";
            this.cboDriver.TabIndex = 6;
            this.cboDriver.SelectedIndexChanged += new System.EventHandler(this.cboDriver_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 87);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(119, 16);
            this.label4.TabIndex = 0;
            this.label4.Text = "Smart Card Reader";
            // 
            // cbCardIdValidate
            // 
            this.cbCardIdValidate.AutoSize = true;
            this.cbCardIdValidate.Checked = true;
            this.cbCardIdValidate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCardIdValidate.Location = new System.Drawing.Point(149, 147);
            this.cbCardIdValidate.Name = "cbCardIdValidate";
            this.cbCardIdValidate.Size = new System.Drawing.Size(255, 20);
            this.cbCardIdValidate.TabIndex = 7;
            this.cbCardIdValidate.Text = "Compare current identity before encode";
            this.cbCardIdValidate.UseVisualStyleBackColor = true;
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnContinue.AutoSize = true;
            this.btnContinue.Location = new System.Drawing.Point(419, 241);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(68, 26);
            this.btnContinue.TabIndex = 4;
            this.btnContinue.Text = "Continue";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // btnDriverCancel
            // 
            this.btnDriverCancel.AutoSize = true;
            this.btnDriverCancel.Location = new System.Drawing.Point(48, 241);
            this.btnDriverCancel.Name = "btnDriverCancel";
            this.btnDriverCancel.Size = new System.Drawing.Size(56, 26);
            this.btnDriverCancel.TabIndex = 5;
            this.btnDriverCancel.Text = "Cancel";
            this.btnDriverCancel.UseVisualStyleBackColor = true;
            this.btnDriverCancel.Click += new System.EventHandler(this.btnDriverCancel_Click);
            // 
            // tlpDriver
            // 
            this.tlpDriver.ColumnCount = 5;
            this.tlpDriver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpDriver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDriver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDriver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDriver.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpDriver.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tlpDriver.Controls.Add(this.btnDriverCancel, 1, 1);
            this.tlpDriver.Controls.Add(this.btnContinue, 3, 1);
            this.tlpDriver.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpDriver.Location = new System.Drawing.Point(3, 3);
            this.tlpDriver.Name = "tlpDriver";
            this.tlpDriver.RowCount = 2;
            this.tlpDriver.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDriver.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDriver.Size = new System.Drawing.Size(535, 270);
            this.tlpDriver.TabIndex = 1;
            // 
            // tlpProcess
            // 
            this.tlpProcess.ColumnCount = 6;
            this.tlpProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpProcess.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tlpProcess.Controls.Add(this.btnCancel, 1, 1);
            this.tlpProcess.Controls.Add(this.btnPause, 4, 1);
            this.tlpProcess.Controls.Add(this.btnResume, 3, 1);
            this.tlpProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpProcess.Location = new System.Drawing.Point(3, 3);
            this.tlpProcess.Name = "tlpProcess";
            this.tlpProcess.RowCount = 2;
            this.tlpProcess.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpProcess.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpProcess.Size = new System.Drawing.Size(535, 270);
            this.tlpProcess.TabIndex = 2;
            // 
            // btnPause
            // 
            this.btnPause.AutoSize = true;
            this.btnPause.Location = new System.Drawing.Point(436, 241);
            this.btnPause.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(52, 26);
            this.btnPause.TabIndex = 10;
            this.btnPause.Text = "Pause";
            this.btnPause.UseVisualStyleBackColor = true;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnResume
            // 
            this.btnResume.AutoSize = true;
            this.btnResume.Enabled = false;
            this.btnResume.Location = new System.Drawing.Point(368, 241);
            this.btnResume.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnResume.Name = "btnResume";
            this.btnResume.Size = new System.Drawing.Size(64, 26);
            this.btnResume.TabIndex = 9;
            this.btnResume.Text = "Resume";
            this.btnResume.UseVisualStyleBackColor = true;
            this.btnResume.Click += new System.EventHandler(this.btnResume_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(549, 305);
            this.tabControl1.TabIndex = 3;
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tlpDriver);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(541, 276);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Encoding";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tlpProcess);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(541, 276);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Processing";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // frmManagedPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(549, 305);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmManagedPrint";
            this.ShowInTaskbar = false;
            this.Text = "Encoding/Printing";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tlpDriver.ResumeLayout(false);
            this.tlpDriver.PerformLayout();
            this.tlpProcess.ResumeLayout(false);
            this.tlpProcess.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
