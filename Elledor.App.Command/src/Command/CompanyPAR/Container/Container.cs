using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Elledor.App.Command.CompanyPAR.Container
{
  /// <summary>
  /// Company PAR dialog: hosts the WPF ElledorCompanyParView (set on elementHost1.Child) with
  /// OK/Cancel buttons.
  /// </summary>
  public class Container : Form
  {
    public ElementHost elementHost1;
    private Button btnOK;
    private Button btnCancel;
    private FlowLayoutPanel pnlButtons;

    public Container()
    {
      elementHost1 = new ElementHost { Dock = DockStyle.Fill, Name = "elementHost1" };
      // A DialogResult on each button closes the modal dialog with that result without any click
      // handler.
      btnOK = new Button { Text = "OK", Name = "btnOK", DialogResult = DialogResult.OK };
      btnCancel = new Button { Text = "Cancel", Name = "btnCancel", DialogResult = DialogResult.Cancel };
      pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
      // With RightToLeft flow the first control added sits rightmost, so Cancel is added before OK
      // to end up to its right.
      pnlButtons.Controls.Add(btnCancel);
      pnlButtons.Controls.Add(btnOK);
      Controls.Add(elementHost1);
      // The button panel is added after the Fill host so it docks first and the host fills only
      // the space above it; adding them the other way round lets the host cover the buttons.
      Controls.Add(pnlButtons);
      AcceptButton = btnOK;
      CancelButton = btnCancel;
      StartPosition = FormStartPosition.CenterParent;
      Name = "Container";
    }
  }
}
