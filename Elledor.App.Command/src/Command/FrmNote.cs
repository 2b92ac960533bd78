/*
 * A dialog for entering the text of a diagram note. Its text box is validated against the note
 * text field of IncidentDiagramNode. NoteText keeps the starting text and is replaced only when
 * the dialog closes with OK and validation passes.
 */
using System;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Windows.Forms;
using Elledor.UIControls;
using System.Windows.Forms;
using System.ComponentModel;
using Elledor.App.Command.Properties;


#pragma warning disable 1591

namespace Elledor.App.Command
{
    public partial class FrmNote : FrmGeneric
    {
        #region Constructor Stuff
        #region Local Variables
        private string _text;
        #endregion

        #region Constructors
        public FrmNote() : base()
        {
            InitializeComponent();

            this._lblNoteText.Font = this.LabelFont;

            // These model, table and field names are set before InitControls is called with the
            // IncidentDiagramNode table.
            this._txtNoteText.elledorModel = "Incident";
            this._txtNoteText.elledorTableName = "IncidentDiagramNode";
            this._txtNoteText.elledorTableFieldName = IncidentDiagramNode.C_NOTETEXT;

            CControl.InitControls(this, new IncidentDiagramNodeTable());
            // The box is marked non-nullable so an empty note fails validation, and input is
            // capped at 100 characters.
            this._txtNoteText.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.Text;
            this._txtNoteText.elledorIsNullable = false;
            this._txtNoteText.MaxLength = 100;
        }

        public FrmNote(string text)
            : this()
        {
            // The starting text is stored here so that NoteText still returns it if the dialog is
            // cancelled.
            this._text = text;
            this._txtNoteText.Text = text;
        }
        #endregion
        #endregion

        #region Public Properties
        public string NoteText
        {
            get { return this._text; }
        }

        #endregion

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            this._txtNoteText.Focus();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // When OK is chosen but validation fails, the close is cancelled and DialogResult is
            // reset to None so the form stays open for correction. Closing any other way leaves
            // _text unchanged.
            if (this.DialogResult == DialogResult.OK)
            {
                if (this.ValidateControls())
                    this._text = this._txtNoteText.Text;
                else
                {
                    e.Cancel = true;
                    this.DialogResult = DialogResult.None;
                }
            }
        }

    }
}
