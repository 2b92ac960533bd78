/*
 * Shows a message above a sorted list of result strings that cannot be selected, with a single OK
 * button that both accepts and cancels.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Elledor.UIControls.Windows.Forms
{
    public partial class DisplayResultsForm : Form
    {
        public string Message
        {
            get { return _lblMsg.Text; }
            set { _lblMsg.Text = value; }
        }

        public Size ButtonSize
        {
            get { return _btnOk.Size; }
            set { _btnOk.Size = value; }
        }

        public DisplayResultsForm()
        {
            InitializeComponent();
        }

        public DisplayResultsForm(string title) : this()
        {
            this.Text = title;
        }

        public void AddResult(string result)
        {
            _lstResults.Items.Add(result);
        }

        public void AddResults(IEnumerable<string> results)
        {
            // Bracketing the adds with BeginUpdate and EndUpdate repaints the list once, not once
            // per item.
            _lstResults.BeginUpdate();
            foreach (var result in results)
            {
                _lstResults.Items.Add(result);
            }
            _lstResults.EndUpdate();
        }

    }
}
