/*
 * Offers a From/To date-time range behind an enabling check box, with the two pickers disabled
 * until it is checked. Each picker's ValueChanged handler rejects an edit that would leave From at
 * or after To by putting back that picker's last accepted value. The accessors return those last
 * accepted values rather than the pickers' live values, and IsEnabled reports the check box.
 */
namespace Elledor.UIControls.Windows.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ElledorDateTimeRangePicker : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel _pnl;
        private System.Windows.Forms.DateTimePicker _dtpTo;
        private System.Windows.Forms.DateTimePicker _dtpFrom;
        private System.Windows.Forms.CheckBox _chkBoxEnabled;
        private System.Windows.Forms.Label _lblDateEnd;
        private System.Windows.Forms.Label _lblDateStart;
        /// <summary>
        /// Last value that kept From strictly before To; it is restored when an edit breaks the
        /// order.
        /// </summary>
        private DateTime fromLastGoodValue;
        private DateTime toLastGoodValue;


        public ElledorDateTimeRangePicker()
        {
            InitializeComponent();
            // Seeds the fallbacks from the designer-created pickers, so a rejected first edit has
            // a value to restore.
            this.fromLastGoodValue = _dtpFrom.Value;
            this.toLastGoodValue = _dtpTo.Value;
        }


        private void _chkBoxEnabled_CheckedChanged(object sender, EventArgs e)
        {

            if (_chkBoxEnabled.Checked)
            {
                _dtpFrom.Enabled = true;
                _dtpTo.Enabled = true;
            }
            else
            {
                _dtpFrom.Enabled = false;
                _dtpTo.Enabled = false;
            }

        }

        private void _dtpFrom_ValueChanged(object sender, EventArgs e)
        {
            // Restoring the value fires ValueChanged again; that re-entry compares the restored
            // value, finds it valid and records it again. For example, with From at 10:00 and To
            // at 12:00, choosing 13:00 puts From back to 10:00.
            if (_dtpFrom.Value >= _dtpTo.Value)
                _dtpFrom.Value = this.fromLastGoodValue;
            else
                this.fromLastGoodValue = _dtpFrom.Value;

        }

        private void _dtpTo_ValueChanged(object sender, EventArgs e)
        {
            // Mirror of the From check: To must stay strictly after From, and the restore
            // re-enters this handler the same way.
            if (_dtpTo.Value <= _dtpFrom.Value)
                _dtpTo.Value = this.toLastGoodValue;
            else
                this.toLastGoodValue = _dtpTo.Value;

        }

        public bool IsEnabled()
        {
            return this._chkBoxEnabled.Checked;
        }

        /// <summary>
        /// Returns the value even when the range is unchecked, so callers should check IsEnabled
        /// first.
        /// </summary>
        public DateTime GetFromValue()
        {
            return this.fromLastGoodValue;
        }

        public DateTime GetToValue()
        {
            return this.toLastGoodValue;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._pnl = new System.Windows.Forms.Panel();
            this._lblDateEnd = new System.Windows.Forms.Label();
            this._lblDateStart = new System.Windows.Forms.Label();
            this._chkBoxEnabled = new System.Windows.Forms.CheckBox();
            this._dtpTo = new System.Windows.Forms.DateTimePicker();
            this._dtpFrom = new System.Windows.Forms.DateTimePicker();
            this._pnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnl
            // 
            this._pnl.Controls.Add(this._lblDateEnd);
            this._pnl.Controls.Add(this._lblDateStart);
            this._pnl.Controls.Add(this._chkBoxEnabled);
            this._pnl.Controls.Add(this._dtpTo);
            this._pnl.Controls.Add(this._dtpFrom);
            this._pnl.Location = new System.Drawing.Point(3, 3);
            this._pnl.Name = "_pnl";
            this._pnl.Size = new System.Drawing.Size(351, 73);
            this._pnl.TabIndex = 2;
            // 
            // _lblDateEnd
            // 
            this._lblDateEnd.Location = new System.Drawing.Point(175, 23);
            this._lblDateEnd.Name = "_lblDateEnd";
            this._lblDateEnd.Size = new System.Drawing.Size(101, 15);
            this._lblDateEnd.TabIndex = 6;
            this._lblDateEnd.Text = "To";
            // 
            // _lblDateStart
            // 
            this._lblDateStart.Location = new System.Drawing.Point(3, 23);
            this._lblDateStart.Name = "_lblDateStart";
            this._lblDateStart.Size = new System.Drawing.Size(101, 15);
            this._lblDateStart.TabIndex = 5;
            this._lblDateStart.Text = "From";
            // 
            // _chkBoxEnabled
            // 
            this._chkBoxEnabled.AutoSize = true;
            this._chkBoxEnabled.Location = new System.Drawing.Point(3, 3);
            this._chkBoxEnabled.Name = "_chkBoxEnabled";
            this._chkBoxEnabled.Size = new System.Drawing.Size(118, 17);
            this._chkBoxEnabled.TabIndex = 0;
            this._chkBoxEnabled.Text = "date range enabled";
            this._chkBoxEnabled.UseVisualStyleBackColor = true;
            this._chkBoxEnabled.CheckedChanged += new System.EventHandler(this._chkBoxEnabled_CheckedChanged);
            // 
            // _dtpTo
            // 
            this._dtpTo.CustomFormat = "MM/dd/yyyy - hh:mm:ss tt";
            this._dtpTo.Enabled = false;
            this._dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._dtpTo.Location = new System.Drawing.Point(178, 41);
            this._dtpTo.Name = "_dtpTo";
            this._dtpTo.Size = new System.Drawing.Size(166, 20);
            this._dtpTo.TabIndex = 2;
            this._dtpTo.ValueChanged += new System.EventHandler(this._dtpTo_ValueChanged);
            // 
            // _dtpFrom
            // 
            this._dtpFrom.CustomFormat = "MM/dd/yyyy - hh:mm:ss tt";
            this._dtpFrom.Enabled = false;
            this._dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._dtpFrom.Location = new System.Drawing.Point(3, 41);
            this._dtpFrom.Name = "_dtpFrom";
            this._dtpFrom.Size = new System.Drawing.Size(166, 20);
            this._dtpFrom.TabIndex = 1;
            this._dtpFrom.ValueChanged += new System.EventHandler(this._dtpFrom_ValueChanged);
            // 
            // ElledorDateTimeRangePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._pnl);
            this.Name = "ElledorDateTimeRangePicker";
            this.Size = new System.Drawing.Size(357, 79);
            this._pnl.ResumeLayout(false);
            this._pnl.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The components member variable was previously declared as Required.
            // Though the code won't break if the component member is null when Dispose is called (because Dispose is null tolerant),
            // checking for null is faster and avoids a method call.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }


    }

}
