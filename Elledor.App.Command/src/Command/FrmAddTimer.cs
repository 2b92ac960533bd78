/*
 * Collects a total time, two warning times, a note and an alarm choice, then builds a CommandTimer
 * from them with the id and name given to the constructor. Saving, by button or Enter, validates
 * the controls, tightens the warning limits, fills Timer and sets DialogResult to OK. Cancelling,
 * by button or Esc, sets it to Cancel. The warning boxes are capped in a chain: the first warning
 * by the total time, the second by the first, and the caps are refreshed as focus moves.
 */
using System;
using System.Windows.Forms;

using Elledor.App.Command.Timers;
using Elledor.UIControls;

namespace Elledor.App.Command
{
    public partial class FrmAddTimer : Form
    {
        private int _id;
        private string _name;

        public FrmAddTimer(int id, string name)
        {
            InitializeComponent();

            _id = id;
            _name = name;
        }

        private void tsbSave_Click(object sender, EventArgs e)
        {
            this.SaveForm();
        }

        private void tsbCancel_Click(object sender, EventArgs e)
        {
            this.CancelForm();
        }

        private void FrmAddTimer_Load(object sender, EventArgs e)
        {
            CControl.InitControls(this);
        }

        private void FrmAddTimer_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Esc
            if (e.KeyChar == 27)
            {
                e.Handled = true;

                this.CancelForm();
            }
            // Enter
            else if (e.KeyChar == '\r')
            {
                e.Handled = true;

                this.SaveForm();
            }
        }

        /// <summary>
        /// Stays null unless a save passes validation, so callers should read it only after an OK
        /// result.
        /// </summary>
        public CommandTimer Timer
        {
            get;
            private set;
        }

        private void CancelForm()
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void SaveForm()
        {
            if (!CommonMethods.ValidateControls(this))
            {
                return;
            }

            // Reapplies the caps in case focus never left the time box, for example when Enter is
            // pressed there. Lowering Maximum below Value pulls Value down, so a time of 5 with a
            // first warning of 10 saves a first warning of 5.
            _nudTime_Leave(this, EventArgs.Empty);

            // Mute is the inverse of the Alarm Sound checkbox.
            CommandTimer timer = new CommandTimer(_id, (int)_nudTime.Value, _name)
                {
                    FirstWarningTime = (int)_nudWarning1.Value,
                    SecondWarningTime = (int)_nudWarning2.Value,

                    Note = _txtNote.Text.Trim(),
                    Mute = !_chkAlarm.Checked
                };

            this.Timer = timer;

            this.DialogResult = DialogResult.OK;
        }

        private void _nudWarning1_Enter(object sender, EventArgs e)
        {
            _nudWarning1.Maximum = _nudTime.Value;
        }

        private void _nudWarning2_Enter(object sender, EventArgs e)
        {
            _nudWarning2.Maximum = _nudWarning1.Value;
        }

        private void _nudTime_Leave(object sender, EventArgs e)
        {
            _nudWarning1.Maximum = _nudTime.Value;
            // Must run after the line above, because lowering the first warning can lower the cap
            // for the second.
            _nudWarning2.Maximum = _nudWarning1.Value;
        }

        private void _nudWarning1_Leave(object sender, EventArgs e)
        {
            _nudWarning2.Maximum = _nudWarning1.Value;
        }
    }
}
