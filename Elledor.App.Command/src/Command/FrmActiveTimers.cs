/*
 * Shows the live timers of a TimerCollection as rows in a details ListView and keeps those rows in
 * step with the collection. Rows are keyed by timer Id. CreateItem adds a row and RemoveFromList
 * removes one, and both also change _listViewItems, so the dictionary and lstActive.Items always
 * change together. The collection's added, removed, state-changed and cleared events and each
 * shown timer's TimeRemainingChanged event drive all updates. The Back, Add and Delete buttons end
 * the dialog, raise AddMasterTimer for a subscriber to act on, or stop and remove the selected
 * timer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Elledor.App.Command.Properties;
using Elledor.App.Command.Timers;
using Elledor.UIControls.Windows.Controls;

namespace Elledor.App.Command
{
    public class FrmActiveTimers : Form
    {
        #region Events

        /// <summary>
        /// Backing delegate for AddMasterTimer. The accessors swap it and AddTimerHandler reads it,
        /// and it is null while nothing is subscribed.
        /// </summary>
        private EventHandler _addMasterTimer;

        /// <summary>
        /// Lock-free add and remove: retry the CompareExchange until no other thread has swapped
        /// the delegate in between.
        /// </summary>
        public event EventHandler AddMasterTimer
        {
            add
            {
                EventHandler oldHandler;
                EventHandler currentHandler = _addMasterTimer;
                do
                {
                    oldHandler = currentHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                    // CompareExchange returns the value it found. If another thread replaced the
                    // field after it was read, that value differs from oldHandler and the loop
                    // combines again from the newer delegate. With no subscribers, Combine(null,
                    // value) yields value itself.
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref _addMasterTimer, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
            remove
            {
                EventHandler oldHandler;
                EventHandler currentHandler = _addMasterTimer;
                do
                {
                    oldHandler = currentHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                    // Delegate.Remove gives null once the last handler is removed, which returns
                    // the field to the no-subscriber state that AddTimerHandler tests.
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref _addMasterTimer, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
        }
        #endregion
        /// <summary>
        /// Maps timer Id to its row; it is the single source for deciding whether a timer is shown,
        /// and keeps rows unique per Id.
        /// </summary>
        private Dictionary<int, ListViewItem> _listViewItems = new Dictionary<int, ListViewItem>();
        private System.ComponentModel.IContainer components = null;
        private ListView lstActive;
        private ColumnHeader _colAssignment;
        private ColumnHeader _colNote;
        private ColumnHeader _colTotalTime;
        private ColumnHeader _colRemainingTime;
        private Label _lblDescription;
        /// <summary>
        /// Assigned once in the constructor. DeleteTimerHandler uses it to find timers by Id and
        /// remove them.
        /// </summary>
        private TimerCollection _timers;
        private TableLayoutPanel _layout;
        private HoverButton _hvrBack;
        private HoverButton _hvrAdd;
        private HoverButton _hvrDelete;
        private PictureBox _pbxHeader;

        public FrmActiveTimers(TimerCollection timers)
        {
            InitializeComponent();
            _timers = timers;

            _timers.TimerAdded += TimerAddedHandler;
            _timers.TimerRemoved += TimerRemovedHandler;
            _timers.TimerStateChanged += TimerStateChangedHandler;
            _timers.CollectionCleared += CollectionClearedHandler;

            // Existing timers are loaded through the same handler as new ones, inside BeginUpdate
            // and EndUpdate so the list repaints once.
            if (timers.Count > 0)
            {
                lstActive.BeginUpdate();

                foreach (CommandTimer t in _timers)
                {
                    TimerAddedHandler(this, new TimerCollectionEventArgs(t));
                }

                lstActive.EndUpdate();
            }
        }

        private void UpdateTimeRemainingHandler(
            object sender, CommandTimerEventArgs e)
        {
            if (_listViewItems.ContainsKey(e.Timer.Id) == true)
            {
                // Negative remaining time is shown as 0 min.
                int remainingTime = e.Timer.TimeRemaining < 0 ? 0 : e.Timer.TimeRemaining;

                // SubItems[3] is the Remaining Time column; it relies on the column order set in
                // CreateItem.
                _listViewItems[e.Timer.Id].SubItems[3].Text = remainingTime + " min";
            }
        }

        private void TimerStateChangedHandler(object sender, CommandTimerEventArgs e)
        {
            // Notifications that leave the state unchanged do nothing, for example Ended reported
            // again after Ended.
            if (e.Timer.State == e.PreviousState)
            {
                return;
            }

            // Only Ended and Aborted remove a row. Any other new state leaves an existing row
            // untouched.
            switch (e.Timer.State)
            {
                case TimerState.Ended:
                case TimerState.Aborted:
                    RemoveFromList(e.Timer);
                    break;
                default:
                    // A timer restarted after ending or aborting gets its row back, and the
                    // TimeRemainingChanged handler detached on removal is attached again.
                    if (e.PreviousState == TimerState.Aborted ||
                        e.PreviousState == TimerState.Ended)
                    {
                        // This also covers a timer that was already Ended when the form loaded.
                        // TimerAddedHandler skipped it, so it has neither a row nor a subscription
                        // until it restarts here.
                        CreateItem(e.Timer);
                        e.Timer.TimeRemainingChanged += UpdateTimeRemainingHandler;
                    }
                    break;
            }
        }

        private void TimerAddedHandler(object sender, TimerCollectionEventArgs e)
        {
            // Skipped when already shown, so the constructor preload and a later TimerAdded event
            // do not subscribe twice.
            if (_listViewItems.ContainsKey(e.Timer.Id))
            {
                return;
            }

            // Finished timers get no row and no TimeRemainingChanged subscription.
            if (e.Timer.State == TimerState.Ended ||
                e.Timer.State == TimerState.Aborted)
            {
                return;
            }

            CreateItem(e.Timer);

            e.Timer.TimeRemainingChanged += UpdateTimeRemainingHandler;
        }

        private ListViewItem CreateItem(CommandTimer timer)
        {
            // Duplicates are refused with a null result. No caller uses the return value.
            if (_listViewItems.ContainsKey(timer.Id))
            {
                return null;
            }

            // The values are added in column order: name, note, total time, remaining time. The
            // Remaining Time column therefore sits at SubItems index 3.
            var value = new ListViewItem(timer.Name);
                // The row's Tag stores the timer Id; the delete handler casts it back to int.
                value.Tag = timer.Id;
                value.SubItems.Add(timer.Note);
                value.SubItems.Add(timer.Time + " min");
                value.SubItems.Add(timer.TimeRemaining + " min");

            // The dictionary entry and the list row are added as a pair. RemoveFromList and
            // CollectionClearedHandler drop both, so a lookup by Id always finds a row that is in
            // the list.
            _listViewItems[timer.Id] = value;

            lstActive.Items.Add(value);

            return value;
        }

        private void TimerRemovedHandler(object sender, TimerCollectionEventArgs e)
        {
            RemoveFromList(e.Timer);
        }

        private void RemoveFromList(CommandTimer t)
        {
            if (!_listViewItems.ContainsKey(t.Id))
            {
                return;
            }

            // The row is fetched before its key is removed, because removing it from lstActive
            // needs the item reference.
            ListViewItem item = _listViewItems[t.Id];

            _listViewItems.Remove(t.Id);
            lstActive.Items.Remove(item);

            // Detach so that a removed timer no longer updates the list or keeps this form alive.
            t.TimeRemainingChanged -= UpdateTimeRemainingHandler;
        }

        /// <summary>
        /// Rows are dropped but the TimeRemainingChanged subscriptions stay attached;
        /// UpdateTimeRemainingHandler ignores Ids it no longer holds.
        /// </summary>
        public void CollectionClearedHandler(object sender, EventArgs e)
        {
            _listViewItems.Clear();
            lstActive.Items.Clear();
        }

        private void DeleteTimerHandler(object sender, EventArgs e)
        {
            // MultiSelect is false, so at most one row is selected and index 0 is that row.
            if (lstActive.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem selectedItem = lstActive.SelectedItems[0];
            // The collection indexer is assumed to return null for an unknown Id. In that case the
            // stale row is removed directly.
            CommandTimer t = _timers[(int)selectedItem.Tag];

            if (t != null)
            {
                // The timer is stopped before it leaves the collection.
                t.Stop();
                // On success the row disappears through the TimerRemoved event, not here.
                _timers.Remove(t);
            }
            else
            {
                lstActive.Items.Remove(selectedItem);
                // The Tag holds the boxed int stored by CreateItem, so this cast unboxes the same
                // Id that keys the dictionary.
                _listViewItems.Remove((int)selectedItem.Tag);
            }
        }

        private void BackHandler(object sender, EventArgs e)
        {
            // Ends the dialog without disposing it, so the form and its subscriptions can be shown
            // again (a modal dialog only hidden leaves Mono's owner unable to close).
            this.DialogResult = DialogResult.Cancel;
        }

        private void AddTimerHandler(object sender, EventArgs e)
        {
            // The null check skips the call when nothing has subscribed to AddMasterTimer.
            if (_addMasterTimer != null)
            {
                _addMasterTimer(this, EventArgs.Empty);
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a three-row table. Row 0 is 60 pixels high and holds the three 50-pixel buttons,
        /// with the header picture filling the remaining width. Row 1 sizes to the label, and the
        /// list takes the rest. The four columns are added in the same order as the subitems
        /// CreateItem writes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmActiveTimers));
            this.lstActive = new ListView();
            this._colAssignment = new ColumnHeader();
            this._colNote = new ColumnHeader();
            this._colTotalTime = new ColumnHeader();
            this._colRemainingTime = new ColumnHeader();
            this._lblDescription = new Label();
            this._layout = new TableLayoutPanel();
            this._hvrBack = new HoverButton();
            this._hvrAdd = new HoverButton();
            this._hvrDelete = new HoverButton();
            this._pbxHeader = new PictureBox();
            this._layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbxHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // lstActive
            // 
            this.lstActive.Columns.AddRange(new ColumnHeader[] {
            this._colAssignment,
            this._colNote,
            this._colTotalTime,
            this._colRemainingTime});
            this._layout.SetColumnSpan(this.lstActive, 4);
            this.lstActive.Dock = DockStyle.Fill;
            this.lstActive.Font = new System.Drawing.Font("Tahoma", 11F);
            this.lstActive.FullRowSelect = true;
            this.lstActive.Location = new System.Drawing.Point(0, 84);
            this.lstActive.Margin = new Padding(0);
            this.lstActive.MultiSelect = false;
            this.lstActive.Name = "lstActive";
            this.lstActive.Size = new System.Drawing.Size(766, 226);
            this.lstActive.TabIndex = 13;
            this.lstActive.UseCompatibleStateImageBehavior = false;
            this.lstActive.View = System.Windows.Forms.View.Details;
            // 
            // _colAssignment
            // 
            this._colAssignment.Text = "Assignment/Company";
            this._colAssignment.Width = 186;
            // 
            // _colNote
            // 
            this._colNote.Text = "Note";
            this._colNote.Width = 327;
            // 
            // _colTotalTime
            // 
            this._colTotalTime.Text = "Total Time";
            this._colTotalTime.Width = 122;
            // 
            // _colRemainingTime
            // 
            this._colRemainingTime.Text = "Remaining Time";
            this._colRemainingTime.Width = 124;
            // 
            // _lblDescription
            // 
            this._lblDescription.AutoSize = true;
            this._layout.SetColumnSpan(this._lblDescription, 4);
            this._lblDescription.Font = new System.Drawing.Font("Tahoma", 11F);
            this._lblDescription.Location = new System.Drawing.Point(0, 63);
            this._lblDescription.Margin = new Padding(0, 3, 0, 3);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(272, 18);
            this._lblDescription.TabIndex = 12;
            this._lblDescription.Text = "The following timers are currently active.";
            // 
            // _layout
            // 
            this._layout.AutoSize = true;
            this._layout.ColumnCount = 4;
            this._layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
            this._layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
            this._layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
            this._layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._layout.Controls.Add(this._hvrBack, 0, 0);
            this._layout.Controls.Add(this._hvrAdd, 1, 0);
            this._layout.Controls.Add(this._hvrDelete, 2, 0);
            this._layout.Controls.Add(this._lblDescription, 0, 1);
            this._layout.Controls.Add(this.lstActive, 0, 2);
            this._layout.Controls.Add(this._pbxHeader, 3, 0);
            this._layout.Dock = DockStyle.Fill;
            this._layout.Location = new System.Drawing.Point(5, 5);
            this._layout.Name = "_layout";
            this._layout.RowCount = 3;
            this._layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
            this._layout.RowStyles.Add(new RowStyle());
            this._layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._layout.Size = new System.Drawing.Size(766, 310);
            this._layout.TabIndex = 18;
            // 
            // _hvrBack
            // 
            this._hvrBack.Location = new System.Drawing.Point(0, 0);
            this._hvrBack.LookAndFeel = LookAndFeel.Office2k7SilverAlt;
            this._hvrBack.Margin = new Padding(0);
            this._hvrBack.MouseOutImage = Resources.BtnBack_Off;
            this._hvrBack.MouseOverImage = Resources.BtnBack_On;
            this._hvrBack.Name = "_hvrBack";
            this._hvrBack.PreventNotifyDefaultChanges = true;
            this._hvrBack.Size = new System.Drawing.Size(50, 60);
            this._hvrBack.TabIndex = 0;
            this._hvrBack.UseVisualStyleBackColor = true;
            this._hvrBack.Click += BackHandler;
            // 
            // _hvrAdd
            // 
            this._hvrAdd.Location = new System.Drawing.Point(50, 0);
            this._hvrAdd.LookAndFeel = LookAndFeel.Office2k7SilverAlt;
            this._hvrAdd.Margin = new Padding(0);
            this._hvrAdd.MouseOutImage = Resources.BtnAdd_Off;
            this._hvrAdd.MouseOverImage = Resources.BtnAdd_On;
            this._hvrAdd.Name = "_hvrAdd";
            this._hvrAdd.PreventNotifyDefaultChanges = true;
            this._hvrAdd.Size = new System.Drawing.Size(50, 60);
            this._hvrAdd.TabIndex = 1;
            this._hvrAdd.UseVisualStyleBackColor = true;
            this._hvrAdd.Click += AddTimerHandler;
            // 
            // _hvrDelete
            // 
            this._hvrDelete.Location = new System.Drawing.Point(100, 0);
            this._hvrDelete.LookAndFeel = LookAndFeel.Office2k7SilverAlt;
            this._hvrDelete.Margin = new Padding(0);
            this._hvrDelete.MouseOutImage = Resources.BtnDelete_Off;
            this._hvrDelete.MouseOverImage = Resources.BtnDelete_On;
            this._hvrDelete.Name = "_hvrDelete";
            this._hvrDelete.PreventNotifyDefaultChanges = true;
            this._hvrDelete.Size = new System.Drawing.Size(50, 60);
            this._hvrDelete.TabIndex = 2;
            this._hvrDelete.UseVisualStyleBackColor = true;
            this._hvrDelete.Click += DeleteTimerHandler;
            // 
            // _pbxHeader
            // 
            this._pbxHeader.Dock = DockStyle.Fill;
            this._pbxHeader.Image = (Image)resources.GetObject("_pbxHeader.Image");
            this._pbxHeader.Location = new System.Drawing.Point(150, 0);
            this._pbxHeader.Margin = new Padding(0);
            this._pbxHeader.Name = "_pbxHeader";
            this._pbxHeader.Size = new System.Drawing.Size(616, 60);
            this._pbxHeader.SizeMode = PictureBoxSizeMode.CenterImage;
            this._pbxHeader.TabIndex = 13;
            this._pbxHeader.TabStop = false;
            // 
            // FrmActiveTimers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 22F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 320);
            this.Controls.Add(this._layout);
            this.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(4, 5, 4, 5);
            this.Name = "FrmActiveTimers";
            this.Padding = new Padding(5);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "COMMAND";
            this._layout.ResumeLayout(false);
            this._layout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbxHeader)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
