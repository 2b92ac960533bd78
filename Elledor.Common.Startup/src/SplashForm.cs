/*
 * Shows a borderless splash window whose background image carries a message drawn inside a set
 * rectangle, and closes it after a timeout or on user input. The window is created layered, and
 * when first shown the image and message are pushed to it once, through Imports.UpdateSplash, or
 * on Mono by repainting a drawn copy. The timeout runs on a WinForms timer started at show time
 * whose tick sets a ManualResetEvent; Signal waits for that event on a pool thread and then closes
 * the form on the UI thread, so closing by timeout needs both the elapsed timer and a call to
 * Signal.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Elledor.Common.Startup.Interop;

namespace Elledor.Common.Startup
{
    public class SplashForm : Form
    {
        private bool _handleButtons;
        /// <summary>
        /// Timeout in milliseconds; zero or less never starts the timer, so the event is then set
        /// only on disposal and Signal alone does not close the form.
        /// </summary>
        private int _interval;
        private string _msg = string.Empty;
        private Rectangle _msgArea = new Rectangle();
        private Color _msgColor = SystemColors.ControlText;
        private StringAlignment _msgAlignment = StringAlignment.Center;
        private StringAlignment _msgLineAlignment = StringAlignment.Center;
        /// <summary>
        /// Offset of the cursor from the window's top-left corner, recorded on right-button press
        /// and reused while dragging.
        /// </summary>
        private Point _mouseDelta = Point.Empty;

        private System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Starts unset; set by the timer tick or by disposal, and waited on by WaitOnTimer.
        /// </summary>
        private ManualResetEvent _timerEvt = new ManualResetEvent(false);

        /// <summary>
        /// Leaves the timeout at the WinForms timer's own default interval of 100 ms until a
        /// constructor or DisplayTimeOut overrides it.
        /// </summary>
        public SplashForm()
        {
            // Initialize this Form with default settings
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Splash Form";
            Name = "SplashForm";

            // Setup the internal timer
            _interval = _timer.Interval;
            _timer.Tick += new EventHandler(TimerEnded);
        }

        public SplashForm(int timeout, bool enableButtonHandling, string msg) : this()
        {
            _interval = timeout;
            _msg = msg;
            _handleButtons = enableButtonHandling;
        }

        public int DisplayTimeOut
        {
            set { _interval = value; }
            get { return _interval; }
        }

        public StringAlignment MessageAlignment
        {
            set { _msgAlignment = value; }
            get { return _msgAlignment; }
        }

        public StringAlignment MessageLineAlignment
        {
            set { _msgLineAlignment = value; }
            get { return _msgLineAlignment; }
        }

        public string Message
        {
            get { return _msg; }
            set { _msg = value; }
        }

        public Color MessageColor
        {
            set { _msgColor = value; }
            get { return _msgColor; }
        }

        public Size MessageBoxSize
        {
            set { _msgArea.Size = value; }
            get { return _msgArea.Size; }
        }

        public Point MessageBoxLocation
        {
            set { _msgArea.Location = value; }
            get { return _msgArea.Location; }
        }

        public Rectangle MessageBoxPlacement
        {
            set { _msgArea = value; }
            get { return _msgArea; }
        }

        public bool HandleUserInput
        {
            set { _handleButtons = value; }
            get { return _handleButtons; }
        }

        // Must override the CreateParams property in order
        // to enable support for per-pixel alpha blending.
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= Imports.WS_EX_LAYERED;
                return cp;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // A closed form is disposed again by its owner; the event is set and closed only once.
            if (disposing && !IsDisposed)
            {
                // Dispose managed resources
                _timer.Dispose();
                // Setting before closing wakes a thread blocked in WaitOnTimer so it can finish
                // instead of waiting on a closed handle.
                _timerEvt.Set();
                _timerEvt.Close();
            }

            base.Dispose(disposing);
        }

        protected override void OnShown(EventArgs e)
        {
            // Draw the background image and message onto the layered window
            if (BackgroundImage != null)
            {
                // The image and message are pushed once, when the form is shown. A later change to
                // Message or the image is not redrawn by this class. Mono has no user32/gdi32 layered
                // windows, so there the message is drawn on a copy that the form paints as background.
                if (Type.GetType("Mono.Runtime") == null) Imports.UpdateSplash(this);
                else { Bitmap bmp = new Bitmap(BackgroundImage); DrawMessage(bmp); BackgroundImage = bmp; }
            }

            base.OnShown(e);

            // Starting the timer after base.OnShown counts the timeout from when the form first
            // appears.
            if (_interval > 0)
            {
                _timer.Interval = _interval;
                _timer.Enabled = true;
            }
        }

        /// <summary>
        /// Sizes the client area to the image, for example 400x300 for a 400x300 image, so the
        /// pushed bitmap and the message rectangle line up with the window.
        /// </summary>
        protected override void OnBackgroundImageChanged(EventArgs e)
        {
            base.OnBackgroundImageChanged(e);
            if (BackgroundImage != null)
                ClientSize = BackgroundImage.Size;
        }

        private void TimerEnded(object sender, EventArgs e)
        {
            // Disabling the timer in its own handler makes the tick fire once.
            _timer.Enabled = false;
            _timerEvt.Set();
        }

        /// <summary>
        /// Internal so Imports.UpdateSplash can draw onto its own copy; uses the form's Font and
        /// the message settings current at call time.
        /// </summary>
        internal void DrawMessage(Image img)
        {
            // Setup formatting options
            StringFormat fmt = new StringFormat();
            fmt.Alignment = _msgAlignment;
            fmt.LineAlignment = _msgLineAlignment;
            // Text that does not fit the rectangle is cut at a word boundary.
            fmt.Trimming = StringTrimming.Word;

            Brush b = null;
            Graphics g = null;
            try
            {
                g = Graphics.FromImage(img);
                b = new SolidBrush(_msgColor);

                g.DrawString(_msg, Font, b, _msgArea, fmt);
            }
            finally
            {
                if (g != null)
                    g.Dispose();
                if (b != null)
                    b.Dispose();
            }
        }

        public void Signal()
        {
            // Returns at once; the wait happens on a pool thread so the caller's thread is not
            // blocked.
            ThreadPool.QueueUserWorkItem(new WaitCallback(WaitOnTimer));
        }

        private void WaitOnTimer(object data)
        {
            try
            {
                _timerEvt.WaitOne();
                // BeginInvoke marshals Close to the thread that owns the form, since a pool thread
                // must not touch the control directly.
                if (!IsDisposed)
                    this.BeginInvoke(new MethodInvoker(this.Close));
            }
            catch (InvalidOperationException)
            {
                // The form was already closed or disposed; nothing left to close.
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (_handleButtons && e.Button == MouseButtons.Right)
            {
                Point pt = this.PointToScreen(e.Location);
                // Example: a press at screen point (500,400) with the window at (450,380) gives a
                // delta of (50,20); moving to (600,450) then puts the window at (550,430).
                Location = new Point(pt.X - _mouseDelta.X, pt.Y - _mouseDelta.Y);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The Control check is an exact match, so Ctrl+Shift with a right click falls to the
            // drag branch; left and any other buttons close the form.
            if (_handleButtons)
            {
                // Copy the message on middle click or Ctrl + right click
                if (e.Button == MouseButtons.Middle ||
                    (e.Button == MouseButtons.Right && ModifierKeys == Keys.Control))
                {
                    Clipboard.SetText(_msg);
                }
                else if (e.Button == MouseButtons.Right)
                {
                    Point pt = this.PointToScreen(e.Location);
                    _mouseDelta = new Point(pt.X - Location.X, pt.Y - Location.Y);
                }
                else
                    this.Close();
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // Close on any key press
            if (_handleButtons && !e.Handled)
            {
                // Keys already marked handled by base handlers or other subscribers do not close
                // the form.
                e.Handled = true;
                this.Close();
            }
        }
    }
}
