/*
 * Shows the selected server's status, the current date and the time in a status strip. The server
 * label takes up the spare width, and its Tag holds the current ServerStatus, from which
 * SetServerMessage chooses the text and colour. A timer refreshes the date and time twice a
 * second, and it runs only while the strip is visible outside the designer. Clicks on the server
 * label are raised again as ServerItemClick, with the strip as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elledor.App.evacTRAX.Controls
{
   public class ETStatusBar : StatusStrip
   {
      #region Constants and fields

      private ToolStripStatusLabel _statusLblServer = new ToolStripStatusLabel();
      private ToolStripStatusLabel _statusLblDate = new ToolStripStatusLabel();
      private ToolStripStatusLabel _statusLblTime = new ToolStripStatusLabel();

      private Timer _timer = new Timer();

      #endregion

      #region Constructors

      public ETStatusBar()
      {
         _statusLblServer.BorderSides = ToolStripStatusLabelBorderSides.Right;
         _statusLblServer.BorderStyle = Border3DStyle.Etched;
         _statusLblServer.TextAlign = ContentAlignment.MiddleLeft;
         _statusLblServer.Name = "_statusLblServer";
         _statusLblServer.Spring = true;
         _statusLblServer.Text = "No servers selected";
         _statusLblServer.Click += ServerClickedHandler;
         // SetServerMessage casts this Tag, so it starts with a ServerStatus, and only
         // SetServerMessage replaces it.
         _statusLblServer.Tag = ServerStatus.NoneSelected;

         _statusLblDate.BorderSides = ToolStripStatusLabelBorderSides.Right;
         _statusLblDate.BorderStyle = Border3DStyle.Etched;
         _statusLblDate.Name = "_statusLblDate";

         _statusLblTime.Name = "_statusLblTime";
         // Filled once here so the date and time appear before the first tick.
         UpdateTime(this, EventArgs.Empty);

         Items.AddRange(new ToolStripItem[] { _statusLblServer, _statusLblDate, _statusLblTime });

         // At half a second, the displayed seconds stay within 500 ms of the clock; the timer is
         // started by OnVisibleChanged, not here.
         _timer.Interval = 500;
         _timer.Tick += UpdateTime;
      }

      #endregion

      #region Public properties and events

      public enum ServerStatus
      {
         Online,
         Offline,
         NoneSelected
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public string ServerMessage
      {
         // Setting the text directly leaves the status in the Tag unchanged, so the next
         // SetServerMessage call overwrites it.
         get { return _statusLblServer.Text; }
         set { _statusLblServer.Text = value; }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public Color ServerMessageColor
      {
         get { return _statusLblServer.ForeColor; }
         set { _statusLblServer.ForeColor = value; }
      }

      public event EventHandler ServerItemClick;

      #endregion

      #region Public methods

      /// <summary>
      /// Sets the server status and updates the server message.
      /// </summary>
      /// <param name="serverName">The server display name.</param>
      /// <param name="status">Current server status.</param>
      public void SetServerMessage(string serverName, ServerStatus status)
      {
         // The status is stored first because the one-argument overload reads it back from the
         // Tag.
         _statusLblServer.Tag = status;
         SetServerMessage(serverName);
      }

      /// <summary>
      /// Sets the message for the currently selected server.
      /// </summary>
      /// <param name="serverName">The server display name.</param>
      public void SetServerMessage(string serverName)
      {
         ServerStatus tCurrStatus = (ServerStatus)_statusLblServer.Tag;

         // For example, "Main" with Online gives the green text "Main status: Online", since enum
         // values print by name; NoneSelected ignores serverName.
         switch(tCurrStatus)
         {
            case ServerStatus.Online:
               _statusLblServer.ForeColor = Color.Green;
               _statusLblServer.Text = string.Format("{0} status: {1}", serverName, tCurrStatus);
               break;
            case ServerStatus.Offline:
               _statusLblServer.ForeColor = Color.Red;
               _statusLblServer.Text = string.Format("{0} status: {1}", serverName, tCurrStatus);
               break;
            default:
               _statusLblServer.ForeColor = Color.Black;
               _statusLblServer.Text = "No server selected";
               break;
         }
      }

      /// <summary>
      /// Enables or disables the items of the server label.
      /// </summary>
      /// <param name="enabled">Label enabled value.</param>
      public void EnableServerItem(bool enabled)
      {
         _statusLblServer.Enabled = enabled;
      }

      #endregion

      #region Overrides

      protected override void Dispose(bool disposing)
      {
         // The timer is not one of the strip's items, so it is disposed here.
         if(disposing)
            _timer.Dispose();
         base.Dispose(disposing);
      }

      protected override void OnVisibleChanged(EventArgs e)
      {
         base.OnVisibleChanged(e);

         // The DesignMode check keeps the clock from ticking inside the designer.
         _timer.Enabled = Visible && !DesignMode;
      }

      #endregion

      #region Event processing

      private void UpdateTime(object sender, EventArgs e)
      {
         DateTime tNow = DateTime.Now;
         _statusLblDate.Text = tNow.ToShortDateString();
         _statusLblTime.Text = tNow.ToLongTimeString();
      }

      private void ServerClickedHandler(object sender, EventArgs e)
      {
         // The sender is the strip rather than the label, and EventArgs.Empty is passed on.
         if(ServerItemClick != null) ServerItemClick(this, EventArgs.Empty);
      }

      #endregion
   }
}
