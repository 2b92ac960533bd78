/*
 * The main incident command window, which ties the command diagram, map, log, timers, PAR count
 * panels and an optional Grace messaging tab to the open incident. The constructor builds the
 * Grace control (when that setting is on), the timer windows and the clock. OnLoad creates the
 * diagram view manager and subscribes to its events, and OnShown starts the clock, attaches the
 * scanner and opens either the options dialog or incident selection. The handlers turn diagram and
 * timer events into database updates, log entries, panel counts and map selections. They share the
 * incident, incidentDeviceID, viewManager and _commandTimers fields; viewManager is only assigned
 * in OnLoad, so handlers that use it depend on the form having loaded.
 */
using System;
using System.ServiceModel;
using System.Windows.Forms;
using Elledor.App.Command.Conduit;
using Elledor.App.Command.Timers;
using Elledor.App.GraceInterface;
using Elledor.Common.Configuration;
using Elledor.Common.ScanHandling;
using Elledor.DataAccess;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Diagram;
using Elledor.UIControls.Diagram.Events;
using Elledor.UIControls.Map;
using Elledor.UIControls.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Diagnostics;
using System.Drawing;
using Elledor.Tags;

namespace Elledor.App.Command {
	public partial class FrmMain : Form, IUIDestination, IUISource, ICommonScanDestination {
		#region Members
		// Typed dynamic so FrmMain loads where WPF is absent (Mono): a field of the WPF type fails the class load.
		private dynamic graceUC;

		bool lvLogScrollToNew = true;
		Dictionary<Int32, Int32> lvLogContents = new Dictionary<Int32, Int32>();

		private LogEntryTypeManager _logEntryTypeManager;
		private IElledorViewManager viewManager;
		TimerCollection _commandTimers = null;
		private FrmExpiredTimers frmExpiredTimers;
		private FrmActiveTimers frmActiveTimers;
		Random ran = new Random();

		Incident incident = null;

		Timer clockTimer = new Timer();

		/// <summary>
		/// These three start at Int32.MinValue until set elsewhere; log entries in this class pass
		/// incidentDeviceID as it stands, so an entry made before it is set carries Int32.MinValue.
		/// </summary>
		int incidentDeviceID = Int32.MinValue;
		int offSceneTraxID = Int32.MinValue;
		int _LastAssignmentLevel = Int32.MinValue;
		/// <summary>
		/// The last company level starts at Personnel and the last equipment type starts empty,
		/// rather than at Int32.MinValue like the fields above.
		/// </summary>
		int _LastCompanyLevel = Enum_CommandLevel.Personnel;
		string _LastEquipmentType = String.Empty;

		string TemplatePageName = String.Empty;

		private bool _hookedToScanner = false;
		private readonly string _scanDestID = Guid.Empty.ToString();
		private String _incidentDeviceUID = String.Empty;
		FrmLegend _legend;
		private FrmMedicalInfo frmMedicalInfo;
		private GraceConfig gConfig;
		#endregion

		#region Controls
		private System.ComponentModel.IContainer components;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem incidentToolStripMenuItem;
		private ToolStripMenuItem reportToolStripMenuItem;
		private ToolStripMenuItem viewToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem newIncidentToolStripMenuItem;
		private ToolStripMenuItem openIncidentToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripMenuItem assignRemotesToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem editIncidentDetailsToolStripMenuItem;
		private ToolStripMenuItem responderQualificationsToolStripMenuItem;
		private ToolStripMenuItem equipmentQualificationsToolStripMenuItem;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private StatusStrip statusStrip1;
		private Panel pnlDiagramTools;
		private Elledor.UIControls.Diagram.WinGo.GoCommandPalette goCommandPalette;
		private ToolStripMenuItem refreshToolStripMenuItem;
		private ToolStripMenuItem autolayoutToolStripMenuItem;
		private ToolStripMenuItem zoomToolStripMenuItem;
		private ToolStripMenuItem zoomInToolStripMenuItem;
		private ToolStripMenuItem zoomOutToolStripMenuItem;
		private ToolStripMenuItem zoomBoxToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripComboBox cboZoom;
		private ImageList imgLstTabs;
		private ToolStripMenuItem newChartToolStripMenuItem;
		private ToolStripComboBox cboZoomStatus;
		private ToolStripStatusLabel toolStripStatusLabel1;
		private ToolStripSplitButton zoomToolStripDropDownButton1;
		private ToolStripMenuItem zoomBoxToolStripMenuItem1;
		private ToolStripMenuItem zoomOutToolStripMenuItem1;
		private ToolStripMenuItem zoomInToolStripMenuItem1;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripStatusLabel txtIncidentClock;
		private TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.Button button2;
		private TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.Button button3;
		private TabPage tabMap;
		private Elledor.UIControls.Map.ElledorCommandMap elledorCommandMap1;
		private TabPage tabLog;
		private TableLayoutPanel tableLayoutPanel1;
		private Elledor.UIControls.Windows.Controls.ElledorListView lvCheckList;
		private Elledor.UIControls.Windows.Controls.ElledorListView lvLog;
		private TabControl tabControl1;
		private ToolStripMenuItem endIncidenttoolStripMenuItem;
		private System.Windows.Forms.Panel pnlIncident;
		private ToolStripMenuItem expiredTimersToolStripMenuItem;
		private Elledor.UIControls.Diagram.RoundedPanel roundedPanel1;
		private Elledor.UIControls.Diagram.RoundedPanel roundedPanel2;
		private Elledor.UIControls.Diagram.RoundedPanel roundedPanel3;
		private Elledor.UIControls.Diagram.OverviewPARPanel overviewPARPanel1;
		private Elledor.UIControls.Diagram.PatientPARPanel patientPARPanel1;
		private ToolStripMenuItem patientReportToolStripMenuItem;
		private ToolStripMenuItem patientReportByHospitalToolStripMenuItem;
		private ToolStripMenuItem patientReportByAssignedLocationToolStripMenuItem;
		private TableLayoutPanel tableLayoutPanel5;
		private System.Windows.Forms.Panel panel1;
		private Elledor.UIControls.Windows.Controls.RolloverButton btnLogAdd;
		private Elledor.UIControls.Windows.Controls.RolloverButton btnLogFilter;
		private System.Windows.Forms.Panel panel2;
		private Elledor.UIControls.Windows.Controls.RolloverButton btnChecklistEdit;
		private ToolStripMenuItem _mitemFileOptions;
		private ToolStripMenuItem pARReportToolStripMenuItem;
		private PictureBox pictureBox1;
		private PictureBox pictureBox2;
		private ContextMenuStrip ctxDiagramPage;
		private ToolStripMenuItem removeChartToolStripMenuItem;
		private ToolStripMenuItem exportToolStripMenuItem;
		private ToolStripMenuItem importToolStripMenuItem;
		private OpenFileDialog openFileDialog1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem findToolStripMenuItem;
		private ToolStripMenuItem timersToolStripMenuItem;
		private ToolStripMenuItem transportManifestToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem identityVerificationToolStripMenuItem;
		private ToolStripMenuItem iCSFormsToolStripMenuItem;
		private ToolStripMenuItem legendToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem pivToolStripMenuItem;
		private TabPage tabGrace;
		// An ElementHost (WindowsFormsIntegration) only when Grace is on; typed Control so FrmMain loads where WPF is absent (Mono).
		private Control graceElementHost;
		private ToolStripMenuItem saveTemplateToolStripMenuItem;
		private ToolStripMenuItem graceStatusToolStripMenuItem;
		private ToolStripMenuItem structureToolStripMenuItem;
		private ToolStripMenuItem structureAndResourcesToolStripMenuItem;
		private ToolStripMenuItem companyQualificationsToolStripMenuItem;
		#endregion

		#region Constructor
		public FrmMain() {
			InitializeComponent();

			this.KeyPreview = true;
			// The Grace update flag is cleared before any Grace control exists, so it starts false
			// whether or not Grace is enabled.
			IsGraceUpdatePending = false;

			// The Grace control is only built when the GraceCommunication setting is on; otherwise
			// graceUC stays null and the Grace tab is removed at the end of the constructor.
			if (Properties.Settings.Default.GraceCommunication) {
				// A local function is JIT-compiled apart from the constructor, so FrmMain builds where WPF is absent (Mono).
				CreateGraceControl();
				void CreateGraceControl() {
				graceUC = new GraceUserControl();
				// Each outgoing command is wrapped as Envelope/Type "Command
				// Request"/Body/Command, with Group, UserID and a new hyphenated GUID as
				// CommandID, so every send gets a distinct ID. Any exception while building or
				// sending is written to Trace and swallowed, so it never reaches the Grace
				// control.
				graceUC.SendMessage = (Action<XElement, String, String>)((command, groupID, userID) => {

					try {
						Guid guid = Guid.NewGuid();
						String cid = guid.ToString("D");

						XElement message = new XElement("Envelope",
							new XElement("Type", "Command Request"),
							new XElement("Body",

							new XElement("Command",
							new XAttribute("Group", groupID),
							new XAttribute("UserID", userID),
							new XAttribute("CommandID", cid),
								command)

								));

						graceInterface.SendMessage(message);
					} catch (Exception ex) {
						Trace.WriteLine("["+ex.GetType()+"]: " + ex.Message);
					}
				});

				((ElementHost)graceElementHost).Child = graceUC;
				}
			}

			Icon = Properties.Resources.IncidentIcon;

			// When data import is not allowed, the Import item is both disabled and hidden, so
			// neither the menu nor its shortcut can reach it.
			if (!Properties.Settings.Default.AllowDataImport) {
				importToolStripMenuItem.Enabled = false;
				importToolStripMenuItem.Visible = false;
			}


			// Both zoom boxes start at 100% to match the diagram's initial scale, and the split
			// button uses the zoom-in image.
			cboZoom.Text = "100%";
			cboZoomStatus.Text = "100%";
			zoomToolStripDropDownButton1.Image = zoomInToolStripMenuItem1.Image;


			// The expired and active timer windows share this one collection, so a timer added or
			// changed in either shows in both, and every state change runs
			// UpdateTimerStateHandler.
			_commandTimers = new TimerCollection();
			_commandTimers.TimerStateChanged += UpdateTimerStateHandler;
			frmExpiredTimers = new FrmExpiredTimers( _commandTimers );
			frmActiveTimers = new FrmActiveTimers(_commandTimers);
			frmActiveTimers.AddMasterTimer += frmActiveTimers_AddMasterTimer;
			
			// The clock ticks every 20 seconds (20000 ms), so the minute display lags by at most
			// 20 seconds. It does not tick until OnShown starts it.
			clockTimer.Interval = 20000;
			clockTimer.Tick += clockTimer_Tick;


			// Without Grace the tab is removed rather than hidden, so the tab indexes after it
			// shift down by one.
			if (!Properties.Settings.Default.GraceCommunication) {
				//Remove Grace tab from tab host
				this.tabControl1.TabPages.Remove(this.tabGrace); 
			}

		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// A master timer is added with Int32.MinValue in place of an assignment ID.
		/// UpdateTimerStateHandler only sets assignment images for IDs above 0.
		/// </summary>
		void frmActiveTimers_AddMasterTimer(object sender, EventArgs args) {
			AddNewTimer(Int32.MinValue);
		}

		/// <summary>
		/// Converts the screen cursor position to tab control coordinates and returns the index of
		/// the first tab header that contains it, or -1. hotTrackTabLastGood only changes on a hit,
		/// so it keeps the last tab found while the cursor is outside all headers.
		/// </summary>
		private int GetTabUnderCursor() {
			Point cursorLocation = tabControl1.PointToClient(Cursor.Position);

			for (int i = 0; i < tabControl1.TabPages.Count; i++) {
				if (tabControl1.GetTabRect(i).Contains(cursorLocation)) {
					hotTrackTabLastGood = i;
					return i;
				}
			}

			return -1;
		}
		private int hotTrackTab = -1;
		private int hotTrackTabLastGood = -1;
		Elledor.App.GraceInterface.GraceInterfaceManager graceInterface;
		private FrmDeviceIncidents frmDeviceIncidents;

		/// <summary>
		/// Work only happens when the tab under the cursor changes. The old header is invalidated,
		/// the new tab is selected (so hovering over a header switches to that tab), the new header
		/// is invalidated, and Update repaints at once instead of waiting for the next paint
		/// message.
		/// </summary>
		private void UpdateHotTrack() {
			// Determine whether one of the tabs is
			// beneath the cursor.
			int currentHotTrack = GetTabUnderCursor();

			// Determine whether the hot track tab has
			// changed since the last update.
			if (currentHotTrack != hotTrackTab) {
				// If the last tab had been painted, repaint
				// it to show it is no longer hot tracked.
				if (hotTrackTab != -1) {
					tabControl1.Invalidate(
						tabControl1.GetTabRect(hotTrackTab));
				}

				// If the cursor is in the area of another tab,
				// remember that tab and repaint to show it is
				// being hot tracked.
				hotTrackTab = currentHotTrack;
				if (hotTrackTab != -1) {
					tabControl1.SelectedIndex = hotTrackTab;
				}
				if (hotTrackTab != -1) {
					tabControl1.Invalidate(
						tabControl1.GetTabRect(hotTrackTab));
				}
				tabControl1.Update();
			}
		}
		#endregion

		#region Base Overrides
		/// <summary>
		/// The incident panel stays hidden until an incident is chosen. The view manager is built
		/// here rather than in the constructor, so its events are wired before OnShown starts
		/// incident selection.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			pnlIncident.Visible = false;

			InitializeManager();
		}

		/// <summary>
		/// The prompt appears only for a saved (ID above 0), in-progress incident. Yes closes only
		/// if EndIncident returns OK. No closes and leaves the incident in progress. Cancel, or any
		/// other result, keeps the form open. No is the default button, so pressing Enter does not
		/// end the incident.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
			base.OnClosing(e);
			if (incident != null && incident.IncidentID > 0 && incident.InProgress) {

				DialogResult result = MessageForm.Show(
							this,
							"There is currently an in-progress incident open.\nWould you like to end the incident before leaving?",
							"In-Progress Incident",
							MessageBoxButtons.YesNoCancel,
							MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button2);

				switch( result ) {
					case DialogResult.Yes:
						if (EndIncident() != DialogResult.OK)
							e.Cancel = true;
						break;
					case DialogResult.No:
						break;
					case DialogResult.Cancel:
					default:
						 e.Cancel = true;
						break;
                }
			}
		}
		/// <summary>
		/// The clock and scanner start only once the form is visible. Both follow-up actions are
		/// queued with BeginInvoke so they run after OnShown returns. With no organisation set
		/// (OrgID below 1), the options dialog opens and New/Open are not enabled here.
		/// </summary>
		protected override void OnShown(EventArgs e) {
			base.OnShown(e);

			clockTimer.Start();

			// Initialize the USB scanner
			((ScanHandler)Program.ScanHandler).Attach(this);

			if (Program.CommandSettings.OrgID < 1) {
				this.BeginInvoke(new EventHandler(_mitemFileOptions_Click), this, EventArgs.Empty);
			} else {
				newIncidentToolStripMenuItem.Enabled = true;
				openIncidentToolStripMenuItem.Enabled = true;

				this.BeginInvoke(new SelectIncidentDelegate(SelectIncident), FrmIncidentTab.Auto);
			}

		}
		/// <summary>
		/// Logs the close before the clock and scanner are stopped. For example, an incident named
		/// Fire gives "Closed Incident Name:Fire", and an empty name gives "Closed Incident".
		/// Detach pairs with the Attach in OnShown, and the Grace interface is closed and cleared
		/// last.
		/// </summary>
		protected override void OnClosed(EventArgs e) {
			if (incident != null) {
				AddLogEntry(String.Format("Closed {0}", 
					(String.IsNullOrEmpty(incident.Name)) ? "Incident" : "Incident Name:" + incident.Name
					), 
					Enum_LogEntryTypes.Incident_Close, 
					incidentDeviceID
					);
			}

			clockTimer.Stop();

			((ScanHandler)Program.ScanHandler).Detach(this);

			if (graceInterface != null) {
				graceInterface.Close();
				graceInterface = null;
			}

			base.OnClosed(e);
		}
		#endregion

		#region Private Methods
		private void InitializeManager() {
			// The manager is created as GoCommandViewManager, which the two casts at the end of
			// this method rely on. It is passed the map licence and Grace flags, so the diagram
			// can adapt to both.
			viewManager = new Elledor.UIControls.Diagram.WinGo.GoCommandViewManager(Program.MapLicensed, Properties.Settings.Default.GraceCommunication);

			viewManager.ActiveViewChanged += new EventHandler(viewManager_ActiveViewChanged);

			viewManager.PaletteItemAdded += new EventHandler<PaletteItemAddedEventArgs>(viewManager_PaletteItemAdded);
			viewManager.ResourceMoved += new EventHandler<ResourceMovedEventArgs>(viewManager_ResourceMoved);
			viewManager.ResourceAdded += new EventHandler<AddedUIEventArgs>(viewManager_ResourceAdded);
			viewManager.DiagramAssignmentMoved += new EventHandler<ResourceMovedEventArgs>(viewManager_DiagramAssignmentMoved);
			viewManager.NodeCreated += new EventHandler<NodeCreatedEventArgs>(viewManager_NodeCreated);
			viewManager.NodeChanged += new EventHandler<NodeChangedEventArgs>(viewManager_NodeChanged);
			viewManager.ShowAssignmentDetails += new EventHandler<TraxAssignmentEventArgs>(viewManager_ShowAssignmentDetails);
			viewManager.PrintAssignment += new EventHandler<TraxAssignmentEventArgs>(viewManager_AssignmentPrint);
			viewManager.PrintTraxEntity += new EventHandler<TraxEntityEventArgs>(viewManager_EntityPrint);
			viewManager.ShowTraxEntityDetails += new EventHandler<TraxEntityEventArgs>(viewManager_ShowTraxEntityDetails);
			viewManager.FindEntityOnMap += new EventHandler<TraxEntityEventArgs>(viewManager_FindEntityOnMap);
			viewManager.ChangeEntityMapLocation += new EventHandler<TraxEntityEventArgs>(viewManager_ChangeEntityMapLocation);
			viewManager.SelectEntityLocationOnMap += new EventHandler<TraxEntityEventArgs>(viewManager_SelectEntityLocationOnMap);
			viewManager.GetRemainingTime += new EventHandler<GetRemainingTimeEventArgs>(viewManager_GetRemainingTime);
			viewManager.EditNote += new EventHandler<NodeChangedEventArgs>(viewManager_EditNote);
			viewManager.CountsChanged += new EventHandler<CountsChangedEventArgs>(viewManager_CountsChanged);

			// The palette is assigned after the event subscriptions, so PaletteItemAdded already
			// has its handler when palette items are connected.
			viewManager.CommandPalette = goCommandPalette;
			viewManager.TeamPersonLeaderChanged += new EventHandler<TraxEntityEventArgs>(viewManager_TeamPersonLeaderChanged);

			((Elledor.UIControls.Diagram.WinGo.GoCommandViewManager)viewManager).AutoHideEmptyAssignment = Properties.Settings.Default.DiagramAutoHideEmptyAssignment;
			((Elledor.UIControls.Diagram.WinGo.GoCommandViewManager)viewManager).PrintGraceReport = (traxID) => { GraceResponderStatusReport(traxID); };
		}

		/// <summary>
		/// Acts only on a change into or out of Leader: Leader to Leader and non-leader to
		/// non-leader return at once. It needs an open incident, since the lookup reads
		/// incident.IncidentID. The IsLeader flag and a history row are saved whenever the trax is
		/// found. A log entry, for example "LastName, FirstName promoted to leader", is added only
		/// when CreateHistory is set and the person row exists.
		/// </summary>
		void viewManager_TeamPersonLeaderChanged(object sender, TraxEntityEventArgs e) {
			string leadershipMessageAdd = string.Empty;
			bool? leadStatus = null;
			if (e.TeamRole == CommandTeamRole.Leader) {
				if (e.PrevTeamRole == CommandTeamRole.Leader)
					return;
				leadershipMessageAdd = "promoted to";
				leadStatus = true;
			} else {
				if (e.PrevTeamRole != CommandTeamRole.Leader)
					return;
				leadershipMessageAdd = "demoted from";
				leadStatus = false;
			}

			IncidentTrax incTrax = new IncidentTraxTable().FillByUniqueID(e.TraxID, incident.IncidentID, false);
			if (incTrax != null) {
				incTrax.IsLeader = leadStatus.Value;
				incTrax.Table.Update();

				// IsLeadershipUpdated is set from CreateHistory before the history row is built
				// from this record.
				incTrax.IsLeadershipUpdated = e.CreateHistory;
				IncidentTraxHistory incTraxHistory = new IncidentTraxHistoryTable().AddLeadershipChange(incTrax, incTrax.IncidentDeviceID, DateTime.UtcNow, false);
				if (incTraxHistory != null) {
					incTraxHistory.Table.Update();
				}
				if (e.CreateHistory) {
					//Get Responder Name
					TraxPersonTable tpt = new TraxPersonTable();
					tpt.FillByPk(incTrax.TraxID);
					if (tpt.DataTable.Rows.Count > 0) {
						TraxPerson traxPersonTrax = tpt.Rows[0];
						string message = string.Format("{0}, {1} {2} leader", 
							traxPersonTrax.LastName,
							traxPersonTrax.FirstName,
							leadershipMessageAdd);

						// The log type is chosen from the message prefix, so these strings must
						// match the ones assigned above.
						if (leadershipMessageAdd.StartsWith("promoted to")) {
							AddLogEntry(message, Enum_LogEntryTypes.User_Set_Leader, incidentDeviceID);
						} else {
							AddLogEntry(message, Enum_LogEntryTypes.User_Remove_Leader, incidentDeviceID);
						}
					}
				}

			}


			
		}
		/// <summary>
		/// Timers with an ID above 0 belong to an assignment, and their state picks the
		/// assignment's clock icon: Started is white, FirstWarning yellow, SecondWarning red, and
		/// any other state clears it. Ended timers of any ID are handled below.
		/// </summary>
		private void UpdateTimerStateHandler(object sender, CommandTimerEventArgs e) {

			if (e.Timer.Id > 0) {

				switch (e.Timer.State) {
					case TimerState.SecondWarning:
						viewManager.SetAssignmentImagePath(e.Timer.Id, Path.Combine(Application.StartupPath, "Assets", "Clock_Red.png"));
						break;
					case TimerState.FirstWarning:
						viewManager.SetAssignmentImagePath(e.Timer.Id, Path.Combine(Application.StartupPath, "Assets", "Clock_Yellow.png"));
						break;
					case TimerState.Started:
						viewManager.SetAssignmentImagePath(e.Timer.Id, Path.Combine(Application.StartupPath, "Assets", "Clock_White.png"));
						break;

					default:
						viewManager.SetAssignmentImagePath(e.Timer.Id, String.Empty);
						break;
				}
			}

			// An expired timer is logged by its note, for example "Vent has expired!", or by
			// "Timer has expired!" with no note. The alarm plays asynchronously unless the timer
			// is muted.
			if (e.Timer.State == TimerState.Ended) {
				if ( String.IsNullOrEmpty( e.Timer.Note) ) {
					AddLogEntry("Timer has expired!", Enum_LogEntryTypes.Timer_Expired, incidentDeviceID);
				} else {
					AddLogEntry( e.Timer.Note + " has expired!", Enum_LogEntryTypes.Timer_Expired, incidentDeviceID);
				}

				if( !e.Timer.Mute ) 
					SoundUtils.Play( Path.Combine( Application.StartupPath, "Assets\\alarm.wav"), SoundFlags.Async | SoundFlags.FileName );

				// Shows the expired timers window owned by this form, or restores and focuses it
				// if it is already open. Any failure is swallowed, so a display problem cannot
				// stop timer handling.
				try {
					if (!frmExpiredTimers.Visible) {
						frmExpiredTimers.Show(this);
						if (frmExpiredTimers.WindowState == FormWindowState.Minimized) {
							frmExpiredTimers.WindowState = FormWindowState.Normal;
						}
					} else { 
						if (frmExpiredTimers.WindowState == FormWindowState.Minimized) {
							frmExpiredTimers.WindowState = FormWindowState.Normal;
						}
						frmExpiredTimers.Focus();
					}
				} catch {}
 			}

		}

		private void clockTimer_Tick(object sender, EventArgs e) {
			// With no incident open, the clock reads 00:00.
			if (incident == null) {
				txtIncidentClock.Text = "00:00";
				return;
			}
			// Elapsed time is measured from UtcNow, so StartDate must be in UTC. For example, 1
			// day 3 h 5 m shows "1d 03:05", and 2 h 7 m shows "02:07". Seconds are never shown.
			TimeSpan ts = DateTime.UtcNow - incident.StartDate;

			if (ts.Days > 0) {
				txtIncidentClock.Text = String.Format("{0}d {1:D2}:{2:D2}", ts.Days, ts.Hours, ts.Minutes);
			} else {
				txtIncidentClock.Text = String.Format("{0:D2}:{1:D2}", ts.Hours, ts.Minutes);
			}
		}


		void viewManager_CountsChanged(object viewManager, CountsChangedEventArgs e) {
			// Counts can arrive off the UI thread, so the handler re-invokes itself synchronously
			// on the form's thread before touching the panels.
			if (this.InvokeRequired) {
				this.Invoke(new EventHandler<CountsChangedEventArgs>(viewManager_CountsChanged), viewManager, e);
				return;
			}

			ParCounts parCounts = e.ParCounts;

			overviewPARPanel1.PARResponder = parCounts.Responders;
			overviewPARPanel1.PAREquipment = parCounts.Equipment;
			overviewPARPanel1.PARCompany = parCounts.Companies;

			patientPARPanel1.PARBlack = parCounts.PatientBlack;
			patientPARPanel1.PARWhite = parCounts.PatientWhite;
			patientPARPanel1.PARRed = parCounts.PatientRed;
			patientPARPanel1.PARYellow = parCounts.PatientYellow;
			patientPARPanel1.PARGreen = parCounts.PatientGreen;
		}

		/// <summary>
		/// Selects the tab whose first control is the active diagram view. Only tabs with a Tag and
		/// at least one control are checked, the first match wins, and with no match the selection
		/// stays as it is.
		/// </summary>
		void viewManager_ActiveViewChanged(object sender, EventArgs e) {
			foreach (TabPage p in tabControl1.TabPages) {
				if (p.Tag != null && p.Controls.Count > 0) {
					if (p.Controls[0] == viewManager.ActiveView as Control) {
						tabControl1.SelectedTab = p;
						break;
					}
				}
			}
		}

		void viewManager_EditNote(object sender, NodeChangedEventArgs e) {
			// Only note nodes open the note editor; other node changes are ignored here.
			if (e.IsNote) {
				EditNote(e.ParentTraxID, e.NoteText, e.IncidentDiagramNodeID, e.ParentAssignmentName, e.ParentIsTeam);
			}
		}

		void viewManager_GetRemainingTime(object sender, GetRemainingTimeEventArgs e) {
			// Timers are looked up by trax ID. When none exists, TimeRemaining keeps whatever
			// value the event's raiser set.
			CommandTimer timer = _commandTimers[e.TraxID];
			if (timer != null) {
				e.TimeRemaining = timer.TimeRemaining;
			}
		}
		/// <summary>
		/// Each triage maps to the resource type of the same colour. White, Unknown and values not
		/// listed give PatientWhite.
		/// </summary>
		ResourceTriageType ConvertTriageToResource(Elledor.UIControls.Diagram.CommandPatientTriage triage) {
			switch (triage) {
				case CommandPatientTriage.Black: return ResourceTriageType.PatientBlack;
				case CommandPatientTriage.Yellow: return ResourceTriageType.PatientYellow;
				case CommandPatientTriage.Red: return ResourceTriageType.PatientRed;
				case CommandPatientTriage.Green: return ResourceTriageType.PatientGreen;
				case CommandPatientTriage.Unknown: return ResourceTriageType.PatientWhite;
				default: return ResourceTriageType.PatientWhite;
			}
		}

		void viewManager_SelectEntityLocationOnMap(object sender, TraxEntityEventArgs args) {
			// The map tab is shown first for every entity type, even those the switch does not
			// handle.
			tabControl1.SelectedTab = tabMap;

			// Diagram types map to map types (Team to Company, Person to Responder), and
			// SelectedType is set before SelectedID. Any other type leaves the map's selection
			// unchanged.
			switch (args.Type) {
				case CommandResourceType.Equipment:
					elledorCommandMap1.SelectedType = ResourceItemType.Equipment;
					elledorCommandMap1.SelectedID = args.TraxID;
					break;
				case CommandResourceType.Team:
					elledorCommandMap1.SelectedType = ResourceItemType.Company;
					elledorCommandMap1.SelectedID = args.TraxID;
					break;
				case CommandResourceType.Person:
					elledorCommandMap1.SelectedType = ResourceItemType.Responder;
					elledorCommandMap1.SelectedID = args.TraxID;
					break;
				case CommandResourceType.Patient:
					elledorCommandMap1.SelectedType = ResourceItemType.Patient;
					elledorCommandMap1.SelectedID = args.TraxID;
					break;
			}

		}


		#endregion
	}
}
