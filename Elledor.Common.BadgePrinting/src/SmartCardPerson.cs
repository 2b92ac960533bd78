// The dialog the interactive encode projects of CSmartCardEncoding show, the WinForms counterpart of
// SmartCardPersonWPF: it waits for a new card on the reader, checks the card's identity against the new
// barcode, writes the barcodes for the encoding and closes with OK once a card is written.
using System;
using System.Drawing;
using System.Windows.Forms;
using Elledor.App.Common.Validate;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.Smartcard;

namespace Elledor.Common.BadgePrinting
{
    public class SmartCardPerson : Form
    {
        private readonly Label _lblName = new Label();
        private readonly Label _lblStatus = new Label();
        private readonly CheckBox _chkValidateId = new CheckBox();
        private readonly Button _btnCancel = new Button();
        /// <summary>
        /// A WinForms timer ticks on the UI thread, so Timer_Tick can update labels and show a
        /// MessageBox directly.
        /// </summary>
        private readonly Timer _timer = new Timer();
        private SmartcardManager _SmartCardManager;
        private byte[] _Barcode;
        private byte[] _BarcodeMedical;

        public SmartCardPerson()
        {
            Text = "Smart Card Encoding";
            ClientSize = new Size(360, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            _lblName.SetBounds(12, 12, 336, 20);
            _lblStatus.SetBounds(12, 40, 336, 40);
            _chkValidateId.SetBounds(12, 86, 200, 20);
            _chkValidateId.Text = "Validate card identity";
            _chkValidateId.Checked = true;
            _btnCancel.SetBounds(273, 114, 75, 25);
            _btnCancel.Text = "Cancel";
            _btnCancel.DialogResult = DialogResult.Cancel;
            CancelButton = _btnCancel;
            Controls.AddRange(new Control[] { _lblName, _lblStatus, _chkValidateId, _btnCancel });
            // Polls the reader every 500 ms.
            _timer.Interval = 500;
            _timer.Tick += Timer_Tick;
        }

        /// <summary>UID of the card written last; that card is not written again.</summary>
        public byte[] PrevUID { get; set; }
        public string SmartCardReaderName { get; set; }
        /// <summary>One of the Strings encoding names: it picks the container(s) written.</summary>
        public string SmartCardReaderEncoding { get; set; }
        public IIdentityEqualityComparer<byte[]> CardIdentityPersonnelBarcodeComparer { get; set; }
        public CPrintData Values { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Created when the dialog is shown, before the timer starts, so every tick has a
            // manager.
            _SmartCardManager = new SmartcardManager();
            if (Values != null && Values.ByteData != null)
            {
                // A missing key leaves the barcode null; WriteCard then returns Error_EmptyPayload
                // instead of writing.
                if (Values.ByteData.ContainsKey("Barcode")) _Barcode = Values.ByteData["Barcode"].Data;
                if (Values.ByteData.ContainsKey("MedicalBarcode")) _BarcodeMedical = Values.ByteData["MedicalBarcode"].Data;
            }
            _lblName.Text = DisplayName();
            _lblStatus.Text = "Place the card on the reader";
            _timer.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _timer.Stop();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Joins first name, last name and description with single spaces, skipping missing or
        /// empty ones; "Ann", missing, "Guest" gives "Ann Guest".
        /// </summary>
        private string DisplayName()
        {
            if (Values == null || Values.TextData == null) return string.Empty;
            string name = string.Empty;
            foreach (string key in new[] { "FirstName", "LastName", "Description" })
                if (Values.TextData.ContainsKey(key) && !string.IsNullOrEmpty(Values.TextData[key].Data))
                    name = (name + " " + Values.TextData[key].Data).Trim();
            return name;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Stopped for the whole tick so a slow card call or the MessageBox cannot cause
            // overlapping ticks; finally restarts it unless a card was written or the form is
            // disposed.
            _timer.Stop();
            bool written = false;
            try
            {
                // No card or no connection returns quietly and polling carries on.
                if (!_SmartCardManager.IsCardPresent(SmartCardReaderName)) return;
                IConnection conn = _SmartCardManager.OpenConnection(SmartCardReaderName);
                if (conn == null) return;
                byte[] uid = conn.GetCardUID();
                // A written card may stay on the reader across ticks; a matching UID keeps it from
                // being written twice.
                if (PrevUID != null && _SmartCardManager.CompareUID(PrevUID, uid))
                {
                    _lblStatus.Text = "Card already written, place the next card";
                    return;
                }
                if (!IdentityAccepted(conn)) return;
                SmartcardResult result = WriteCard(conn);
                if (result == SmartcardResult.Success)
                {
                    // Remembered so the same card is skipped on later ticks.
                    PrevUID = uid;
                    written = true;
                }
                else
                    _lblStatus.Text = SmartcardManager.ErrorText(result) ?? result.ToString();
            }
            catch (Exception ex)
            {
                _lblStatus.Text = ex.Message;
            }
            finally
            {
                // Close errors are swallowed so the dialog still closes or polling still restarts.
                try { _SmartCardManager.CloseConnection(); } catch { }
                if (written) { DialogResult = DialogResult.OK; Close(); }
                else if (!IsDisposed) _timer.Start();
            }
        }

        /// <summary>
        /// True unless the card holds another identity than the new barcode and the user does
        /// not want it overwritten.
        /// </summary>
        private bool IdentityAccepted(IConnection conn)
        {
            // The write is allowed without checking when validation is unchecked, there is no
            // comparer or there is no new barcode.
            if (!_chkValidateId.Checked || CardIdentityPersonnelBarcodeComparer == null || _Barcode == null) return true;
            byte[] id;
            // An unreadable or null identity is accepted without asking.
            if (conn.ReadData(CardContainer.General | CardContainer.Company, out id) != SmartcardResult.Success || id == null) return true;
            if (CardIdentityPersonnelBarcodeComparer.IdentitiesAreEqual(id, _Barcode)) return true;
            // Read after IdentitiesAreEqual(id, _Barcode), with the card's identity passed first
            // and shown as Current.
            string text = string.Format("Card identity doesn't match the new encoding, over-write?\n\nCurrent : {0}\nNew : {1}",
                CardIdentityPersonnelBarcodeComparer.Identity_of_x, CardIdentityPersonnelBarcodeComparer.Identity_of_y);
            return MessageBox.Show(this, text, "Card Validation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        private SmartcardResult WriteCard(IConnection conn)
        {
            // A null or unknown encoding falls to default: the personnel barcode into the General
            // container.
            switch (SmartCardReaderEncoding)
            {
                case Strings.Medical:
                    return _BarcodeMedical == null ? SmartcardResult.Error_EmptyPayload : conn.WriteData(_BarcodeMedical, CardContainer.Medical);
                case Strings.Team:
                    return _Barcode == null ? SmartcardResult.Error_EmptyPayload : conn.WriteData(_Barcode, CardContainer.Company);
                case Strings.PersonnelandMedical:
                    // Both barcodes are checked before any write, so a missing one leaves the card
                    // untouched; if the General write fails, the Medical write is skipped and that
                    // error returned.
                    if (_Barcode == null || _BarcodeMedical == null) return SmartcardResult.Error_EmptyPayload;
                    SmartcardResult result = conn.WriteData(_Barcode, CardContainer.General);
                    return result == SmartcardResult.Success ? conn.WriteData(_BarcodeMedical, CardContainer.Medical) : result;
                default:
                    return _Barcode == null ? SmartcardResult.Error_EmptyPayload : conn.WriteData(_Barcode, CardContainer.General);
            }
        }
    }
}
