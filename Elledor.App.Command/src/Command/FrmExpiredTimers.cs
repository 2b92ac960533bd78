/*
 * Shows a checklist of timers from a shared TimerCollection that have been aborted or ended, and
 * lets the user restart or remove them one at a time or all together. The constructor fills the
 * list from the collection's current contents. After that, the collection's removed, state-changed
 * and cleared events add and drop rows. A dictionary from timer Id to row is the form's own state:
 * CreateItem and RemoveFromList both go through it, so each Id has at most one row. The buttons
 * and checkboxes act on timers in the collection rather than editing rows directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elledor.App.Command.Timers;
using Elledor.UIControls.Windows.Controls;

namespace Elledor.App.Command
{
    public class FrmExpiredTimers : Form
    {
        private TimerCollection _timers;
        private IContainer components;
        private Label label1;
        private ListView lstExpired;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private RolloverButton btnBack;
        private RolloverButton rolloverButton1;
        private RolloverButton rolloverButton2;
        private PictureBox pictureBox1;
        /// <summary>
        /// Keyed by timer Id. Each row also carries its Id in Tag, so the button and checkbox
        /// handlers can find the timer in the collection from a row alone.
        /// </summary>
        private Dictionary<int, ListViewItem> _listViewItems = new Dictionary<int, ListViewItem>();

        public FrmExpiredTimers(TimerCollection timers)
        {
            InitializeComponent();

            _timers = timers;

            // These handlers keep the list in step with the shared collection while the form is
            // hidden, since closing only hides the form.
            _timers.TimerRemoved += new TimerCollectionEventHandler(TimerRemovedHandler);
            _timers.TimerStateChanged += new CommandTimerEventHandler(TimerStateChangedHandler);
            _timers.CollectionCleared += new EventHandler(CollectionClearedHandler);

            // Initialize the list view
            if (_timers.Count > 0)
            {
                // BeginUpdate and EndUpdate suspend repainting, so filling many rows draws the
                // list once instead of once per row.
                lstExpired.BeginUpdate();

                // Only timers already aborted or ended when the form is built are listed; later
                // expiries arrive through TimerStateChangedHandler.
                foreach (CommandTimer timer in _timers)
                    if (timer.State == TimerState.Aborted || timer.State == TimerState.Ended)
                        CreateItem(timer);

                lstExpired.EndUpdate();
            }
        }

        #region "Timer" event handlers

        private void TimerRemovedHandler(object sender, TimerCollectionEventArgs e)
        {
            // A removed timer that never had a row is ignored, because RemoveFromList then returns
            // false without touching the list.
            RemoveFromList(e.Timer);
        }

        private void TimerStateChangedHandler(object sender, CommandTimerEventArgs e)
        {
            // Ignores notifications that do not change the state.
            if (e.PreviousState == e.Timer.State) return;

            // For example, a timer moving from Ended to Started loses its row. One moving from
            // Started to Ended falls to the default branch and gets a row. CreateItem's Id check
            // keeps a repeated expiry from adding a second row.
            switch (e.Timer.State)
            {
                case TimerState.Started:
                case TimerState.FirstWarning:
                case TimerState.SecondWarning:
                    // A running timer leaves the list only if it came from an expired state.
                    if (e.PreviousState == TimerState.Aborted || e.PreviousState == TimerState.Ended)
                        RemoveFromList(e.Timer);
                    break;
                default:
                    if (e.PreviousState != TimerState.Aborted || e.PreviousState != TimerState.Ended)
                        CreateItem(e.Timer);
                    break;
            }
        }

        private void CollectionClearedHandler(object sender, EventArgs e)
        {
            // Both the list and the id map are cleared together so CreateItem and RemoveFromList
            // stay consistent.
            lstExpired.Items.Clear();
            _listViewItems.Clear();
        }

        #endregion

        #region Private methods

        private ListViewItem CreateItem(CommandTimer timer)
        {
            // Returns null for a timer already shown; one row per timer Id.
            if (_listViewItems.ContainsKey(timer.Id))
                return null;

            // The timer name fills the first column. The sub-items must follow in column order:
            // Note, Expired, Total Time.
            ListViewItem item = new ListViewItem(timer.Name);

            item.SubItems.Add(timer.Note);
            // The expiry column shows the date the row was added, not a time stored on the timer.
            item.SubItems.Add(DateTime.Now.ToShortDateString());
            // A Time of 15 displays as "15 minute(s)".
            item.SubItems.Add(timer.Time + " minute(s)");
            // The Id is stored boxed as an int, which is why the handlers below cast Tag back with
            // (int).
            item.Tag = timer.Id;

            // The id map is what RemoveFromList and CreateItem consult; rows are found by Id, not
            // by position.
            _listViewItems[timer.Id] = item;
            lstExpired.Items.Add(item);

            return item;
        }

        private bool RemoveFromList(CommandTimer timer)
        {
            if (!_listViewItems.ContainsKey(timer.Id))
                return false;

            // The row is fetched before its map entry is removed, so it can still be taken off the
            // list view afterwards.
            ListViewItem item = _listViewItems[timer.Id];

            _listViewItems.Remove(timer.Id);
            lstExpired.Items.Remove(item);

            return true;
        }

        #endregion

        #region "Click" event handler

        /// <summary>
        /// Removes every listed timer from the shared collection itself, not only from this view,
        /// and then hides the form.
        /// </summary>
        private void tsbClearAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstExpired.Items)
                _timers.Remove((int)item.Tag);

            Hide();
        }

        /// <summary>
        /// Looks each listed row's timer up by Id and starts it, skipping an Id for which the
        /// indexer gives null. The form then hides.
        /// </summary>
        private void tsbRestartAll_Click(object sender, EventArgs e)
        {
            CommandTimer timer;
            foreach (ListViewItem item in lstExpired.Items)
            {
                timer = _timers[(int)item.Tag];
                if (timer != null) timer.Start();
            }

            Hide();
        }

        #endregion

        #region Form event handlers

        private void FrmExpiredTimers_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close is turned into a hide, so the same instance and its event
            // subscriptions survive; shutdown or owner closes still close the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        #endregion

        private void tsbCancel_Click(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Only checking a row acts; unchecking does nothing. Yes restarts the timer, and No
        /// removes it from the collection.
        /// </summary>
        private void lstExpired_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (e.Item.Checked == true)
            {
                DialogResult dr = MessageBox.Show("Would you like to restart this timer?", "Restart Timer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dr == DialogResult.Yes)
                    _timers[(int)e.Item.Tag].Start();
                else if (dr == DialogResult.No)
                    _timers.Remove((int)e.Item.Tag);
                else
                    e.Item.Checked = false;

                // Removing or restarting a timer removes its row through the collection events, so
                // the dialog hides once the last row is handled.
                if (lstExpired.Items.Count == 0)
                {
                    Hide();
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer components container when disposing. The base Form then releases
            // the controls and window handle.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmExpiredTimers));
            this.label1 = new System.Windows.Forms.Label();
            this.lstExpired = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.btnBack = new Elledor.UIControls.Windows.Controls.RolloverButton();
            this.rolloverButton1 = new Elledor.UIControls.Windows.Controls.RolloverButton();
            this.rolloverButton2 = new Elledor.UIControls.Windows.Controls.RolloverButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F);
            this.label1.Location = new System.Drawing.Point(13, 54);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(542, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "The following timers have expired. Check each timer to clear or restart it.";
            // 
            // lstExpired
            // 
            this.lstExpired.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstExpired.CheckBoxes = true;
            this.lstExpired.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader1,
            this.columnHeader4,
            this.columnHeader3});
            this.lstExpired.Font = new System.Drawing.Font("Tahoma", 11F);
            this.lstExpired.Location = new System.Drawing.Point(12, 78);
            this.lstExpired.Name = "lstExpired";
            this.lstExpired.Size = new System.Drawing.Size(763, 275);
            this.lstExpired.TabIndex = 1;
            this.lstExpired.UseCompatibleStateImageBehavior = false;
            this.lstExpired.View = System.Windows.Forms.View.Details;
            this.lstExpired.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstExpired_ItemChecked);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Assignment/Company";
            this.columnHeader2.Width = 186;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Note";
            this.columnHeader1.Width = 306;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Expired";
            this.columnHeader4.Width = 172;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Total Time";
            this.columnHeader3.Width = 95;
            // 
            // btnBack
            // 
            this.btnBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBack.IsMouseDown = false;
            this.btnBack.IsMouseOver = false;
            this.btnBack.Location = new System.Drawing.Point(12, 5);
            this.btnBack.Name = "btnBack";
            this.btnBack.RolloverImage = Properties.Resources.BtnBack_On;
            this.btnBack.Size = new System.Drawing.Size(38, 53);
            this.btnBack.StandardImage = Properties.Resources.BtnBack_Off;
            this.btnBack.TabIndex = 9;
            this.btnBack.Text = "rolloverButton1";
            this.btnBack.Click += new System.EventHandler(this.tsbCancel_Click);
            // 
            // rolloverButton1
            // 
            this.rolloverButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rolloverButton1.IsMouseDown = false;
            this.rolloverButton1.IsMouseOver = false;
            this.rolloverButton1.Location = new System.Drawing.Point(53, 5);
            this.rolloverButton1.Name = "rolloverButton1";
            this.rolloverButton1.RolloverImage = Properties.Resources.BtnRestart_On;
            this.rolloverButton1.Size = new System.Drawing.Size(80, 53);
            this.rolloverButton1.StandardImage = Properties.Resources.BtnRestart_Off;
            this.rolloverButton1.TabIndex = 10;
            this.rolloverButton1.Text = "rolloverButton1";
            this.rolloverButton1.Click += new System.EventHandler(this.tsbRestartAll_Click);
            // 
            // rolloverButton2
            // 
            this.rolloverButton2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rolloverButton2.IsMouseDown = false;
            this.rolloverButton2.IsMouseOver = false;
            this.rolloverButton2.Location = new System.Drawing.Point(131, 5);
            this.rolloverButton2.Name = "rolloverButton2";
            this.rolloverButton2.RolloverImage = Properties.Resources.BtnClearAll_On;
            this.rolloverButton2.Size = new System.Drawing.Size(63, 53);
            this.rolloverButton2.StandardImage = Properties.Resources.BtnClearAll_Off;
            this.rolloverButton2.TabIndex = 11;
            this.rolloverButton2.Text = "rolloverButton2";
            this.rolloverButton2.Click += new System.EventHandler(this.tsbClearAll_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(301, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(185, 24);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // FrmExpiredTimers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(787, 365);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.rolloverButton2);
            this.Controls.Add(this.rolloverButton1);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lstExpired);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FrmExpiredTimers";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "COMMAND";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmExpiredTimers_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
