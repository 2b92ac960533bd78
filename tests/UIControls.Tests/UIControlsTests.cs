using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Elledor.App.Common.Validate;
using Elledor.QRCodeGenerator;
using Elledor.UIControls;
using Elledor.UIControls.Windows.Controls;
using Xunit;

namespace UIControls.Tests
{
    public class ValidationTests
    {
        // Job: a form's entries are checked by CommonMethods.ValidateControls (016) through
        // CValidate (043); a refused entry gets the type's error text.
        [Fact]
        public void ValidateControls_AcceptsInRangeNumber_RefusesOutOfRange()
        {
            using (var form = new Form())
            {
                var box = new ElledorTextBox { elledorTextContentType = ContentValidationType.Int16, elledorIsNullable = false };
                form.Controls.Add(box);

                box.Text = "123";
                Assert.True(form.ValidateControls());

                box.Text = "40000";
                // 40000 is above the Int16 maximum of 32767.
                Assert.False(form.ValidateControls());
                Assert.Equal("Whole number from -32768 to 32767", box.elledorValidateErrorMsg);
            }
        }

        [Fact]
        public void ValidateText_RulesForEmptyLengthPatternAndBounds()
        {
            // Arguments: text, maximum length, type, pattern, nullable, minimum, maximum. Empty
            // text is refused only when the control is not nullable.
            Assert.False(CValidate.ValidateText("", 10, ContentValidationType.String, null, false, null, null));
            Assert.True(CValidate.ValidateText("", 10, ContentValidationType.String, null, true, null, null));
            // 6 characters against a maximum of 5.
            Assert.False(CValidate.ValidateText("abcdef", 5, ContentValidationType.String, null, true, null, null));
            Assert.False(CValidate.ValidateText("ab-12", 0, ContentValidationType.AlphaNumericNoSpecialCharacter, null, true, null, null));
            // 7 is below the minimum of 10.
            Assert.False(CValidate.ValidateText("7", 0, ContentValidationType.Int32, null, true, "10", "20"));
            Assert.False(CValidate.ValidateText("A12", 0, ContentValidationType.String, "^[0-9]+$", true, null, null));
            // 021 writes non-ASCII text as Base64 when the Ascii rule refuses it.
            Assert.False(CValidate.ValidateText("é", int.MinValue, ContentValidationType.Ascii, "", true, "", ""));
        }

        // The barcode library (033) stores dates as yyyyMMdd[HHmm[ss]], years as 01/01/yyyy and times as HHmmss.
        [Fact]
        public void DateAndTimeParsing_ReadsBarcodeForms()
        {
            DateTime d = DateTime.MinValue;
            // yyyyMMddHHmm: 2030-06-01 14:05.
            Assert.True(CValidate.DateSafe("203006011405", ref d, false, true, false));
            Assert.Equal(new DateTime(2030, 6, 1, 14, 5, 0), d);
            Assert.Equal(new DateTime(2020, 1, 1), CValidate.DateFromString("01/01/2020", DateTime.MinValue));
            // Seven digits fit no known form, so the default comes back.
            Assert.Equal(DateTime.MinValue, CValidate.DateFromString("2020133", DateTime.MinValue));

            TimeSpan t = TimeSpan.Zero;
            Assert.True(CValidate.TimeSafe("020304", ref t));
            Assert.Equal(new TimeSpan(2, 3, 4), t);
            // Hour 25 is refused.
            Assert.False(CValidate.TimeSafe("25:00", ref t));
        }

        // Reader settings round-trip (028/030 store smart-card settings this way).
        [Fact]
        public void Conversion_RoundTripsSettingsAndSkipsEmptyValues()
        {
            var settings = new Dictionary<string, string> { { "Name", "Encoder 1" }, { "Port", "" } };
            Dictionary<string, string> back = settings.ConvertToString("SmartCard").ConvertToDictionary();
            Assert.Equal("Encoder 1", back["Name"]);
            // Empty values are dropped when settings are turned into a string, so the key does not
            // come back.
            Assert.False(back.ContainsKey("Port"));
            Assert.Empty("".ConvertToDictionary());
        }
    }

    public class ControlTests
    {
        class KeyBox : ElledorTextBox
        {
            public bool Press(char c)
            {
                var e = new KeyPressEventArgs(c);
                OnKeyPress(e);
                // True means the key reached the box and was not dropped.
                return !e.Handled;
            }
        }

        // Job: ElledorTextBox drops keys its content type does not allow; editing keys pass.
        [Fact]
        public void TextBox_FiltersKeysByContentType()
        {
            using (var box = new KeyBox { elledorTextContentType = ContentValidationType.Int32 })
            {
                Assert.True(box.Press('5'));
                // Backspace is an editing key, so it passes even in a number box.
                Assert.True(box.Press('\b'));
                Assert.False(box.Press('x'));
                box.elledorTextContentType = ContentValidationType.Text;
                Assert.True(box.Press('x'));
            }
        }

        // Job: the button bar takes its texts and images from 003's resources, for every style.
        [Fact]
        public void StyledButtonBar_ReadsResourceTextsAndImages()
        {
            using (var bar = new StyledButtonBar())
            {
                Assert.Equal("OK", bar.OkButton.Text);
                Assert.Equal("Cancel", bar.CancelButton.Text);
                bar.LookAndFeel = LookAndFeel.ElledorCommand;
                Assert.NotNull(bar.OkButton.Image);
                Assert.NotNull(((HoverButton)bar.CancelButton).MouseOverImage);
                bar.LookAndFeel = LookAndFeel.VisualStudio;
                Assert.Equal("OK", bar.OkButton.Text);
            }
        }

        // Job: a list box marks the user's changes dirty, so the form saves them: a further item picked in a
        // multi-select list, and every item deselected.
        [Fact]
        public void ListBox_MarksAddedAndClearedSelectionDirty()
        {
            using (var form = new Form())
            {
                var list = new ElledorListBox { SelectionMode = SelectionMode.MultiSimple };
                form.Controls.Add(list);
                list.Items.AddRange(new object[] { "a", "b", "c" });
                // Shown so the list has a window handle when the selection changes.
                form.Show();
                list.SetSelected(0, true);
                // Cleared so only the later change can set the flag.
                list.elledorIsDirty = false;
                list.SetSelected(1, true);
                Assert.True(list.elledorIsDirty);
                list.elledorIsDirty = false;
                list.ClearSelected();
                Assert.True(list.elledorIsDirty);
            }
        }

        // Job: a list view bound to a new table with other column names shows that table's rows.
        [Fact]
        public void ListView_LoadsANewTableWithOtherColumns()
        {
            using (var list = new ElledorListView())
            {
                var first = new DataTable();
                first.Columns.Add("Name");
                first.Columns.Add("Code");
                first.Rows.Add("one", "1");
                list.DataSource = first;
                var second = new DataTable();
                second.Columns.Add("Unit");
                second.Columns.Add("Status");
                second.Rows.Add("two", "2");
                // The second table has different column names, and only its row must be listed.
                list.DataSource = second;
                Assert.Single(list.Items);
                Assert.Equal("two", list.Items[0].Text);
            }
        }
    }

    public class QRCodeTests
    {
        // Job: 021 renders 2-D barcode fields to a BMP through Generate.RenderImage.
        [Fact]
        public void RenderImage_WritesBmpThatDecodesToInput()
        {
            string file = Path.Combine(Path.GetTempPath(), "qr_" + Guid.NewGuid().ToString("N") + ".bmp");
            try
            {
                string result = new Generate().RenderImage("ELLEDOR-1234 Person", file, 200, 200, "Q");
                // An empty string means success. Otherwise the result is error text.
                Assert.Equal(string.Empty, result);
                using (var bmp = new Bitmap(file))
                {
                    var reader = new ZXing.BarcodeReader();
                    reader.Options.PossibleFormats = new List<ZXing.BarcodeFormat> { ZXing.BarcodeFormat.QR_CODE };
                    var decoded = reader.Decode(bmp);
                    Assert.NotNull(decoded);
                    Assert.Equal("ELLEDOR-1234 Person", decoded.Text);
                }

                // base64: data is decoded before encoding.
                Assert.Equal(string.Empty, new Generate().RenderImage("base64:" + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("XYZ")), file, 100, 100, "L"));
                using (var bmp = new Bitmap(file))
                    Assert.Equal("XYZ", new ZXing.BarcodeReader().Decode(bmp).Text);
            }
            finally
            {
                if (File.Exists(file)) File.Delete(file);
            }
        }

        [Fact]
        public void RenderImage_ReturnsErrorTextForDataTooLong()
        {
            string file = Path.Combine(Path.GetTempPath(), "qr_" + Guid.NewGuid().ToString("N") + ".bmp");
            // 5000 characters is more than a QR code holds at any level, so nothing is written and
            // error text comes back.
            string result = new Generate().RenderImage(new string('A', 5000), file, 200, 200, "H");
            Assert.NotEqual(string.Empty, result);
            Assert.False(File.Exists(file));
        }
    }
}
