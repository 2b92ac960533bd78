using System;
using System.ComponentModel;
using System.Windows.Forms;

using Elledor.License;

namespace Elledor.Common.Startup
{
  /// <summary>
  /// Form that is used as the owner of all forms displayed by the application.
  /// Manages the application splash form. No controls placed on this form
  /// will be visible.
  /// </summary>
  public sealed class ApplicationForm
  : Form
  {
    private Form[] _forms;
    private int _formCount;
    private StartupSettings _s;
    private SplashForm _spl;

    /// <summary>
    /// Builds the splash with the unlicensed message and a 0 timeout, then replaces both only when
    /// the license reads as expired, trial-expired, trial or licensed. If none of those match, the
    /// form waits for Signal() and the user may dismiss it.
    /// </summary>
    private static SplashForm GetSplash(StartupSettings settings)
    {
      CLicense l = settings.License;
      SplashForm spl = new SplashForm();

      spl.DisplayTimeOut = 0; // -1 to wait for user input, 3000 to display for 3 seconds, 0 to wait for Signal();
      spl.HandleUserInput = true; // allow user to interrupt the wait
      spl.Message = String.Format(Properties.Resources.MsgNotLicensed, settings.ApplicationName);
      spl.MessageBoxPlacement = settings.MessageBox; // Left will overlap with app name
      if (settings.IsExpress && settings.SplashImageExpress != null)
      {
        spl.BackgroundImage = settings.SplashImageExpress;
      }
      else
      {
        spl.BackgroundImage = settings.SplashImage;
      }
      if (settings.SplashFontColor != System.Drawing.Color.Empty)
      {
        spl.MessageColor = settings.SplashFontColor;
      }
      if (settings.SplashFont != null)
      {
        spl.Font = settings.SplashFont;
      }

      try
      {
        // Each license value falls back to a default when it is absent, so a missing date column
        // does not throw here.
        DateTime expDate = (DateTime)l.ValueGet(CLicense.Columns.ExpireDate, DateTime.Now);
        DateTime serverDate = (DateTime)l.ValueGet(CLicense.Columns.SERVER_DATE, DateTime.Today);
        TimeSpan dateOffset = (TimeSpan)l.ValueGet(CLicense.Columns.DATE_OFFSET, new TimeSpan());
        // The expiry shown to the user is the stored expiry plus the license date offset. For
        // example, an expiry of the 10th with a 2-day offset is shown as the 12th.
        DateTime expCurrent = expDate.Add(dateOffset);
        string expLongDate = expCurrent.ToShortDateString();

        // The order of these checks matters: an expired license must win over a trial state, so a
        // trial that is also expired gets the expired text.
        if (l.IsExpired())
        {
          spl.Message = String.Format(Properties.Resources.MsgLicenseExpired, serverDate.ToShortDateString(), Environment.NewLine, l.ValueGet(CLicense.Columns.ExpireMsg));
        }
        else if (l.IsTrialExpired())
        {
          spl.Message = String.Format(Properties.Resources.MsgTrialExpired, expLongDate, Environment.NewLine, l.ValueGet(CLicense.Columns.ExpireMsg));
        }
        else if (l.IsTrial())
        {
          // A running trial shows for the configured default timeout and cannot be skipped.
          spl.DisplayTimeOut = settings.DefaultTimeout;
          spl.HandleUserInput = false;
          spl.Message = String.Format(Properties.Resources.MsgTrial, settings.ApplicationName, expLongDate);
        }
        else if (settings.IsLicensed)
        {
          spl.DisplayTimeOut = 3000; // wait three seconds so that the user has time to read the valid license ID
          spl.HandleUserInput = false; // do not give the user a chance to skip this
          spl.Message = String.Format(Properties.Resources.MsgGoodLicense, settings.ApplicationName);
        }
      }
      catch (Exception ex)
      {
        // The half-built splash is disposed before wrapping the error, so a failed build leaks no
        // window handle.
        spl.Dispose();
        spl = null;
        throw new SplashFormCreationException(ex);
      }

      return spl;
    }

    /// <summary>
    /// Gets the required creation parameters when the control handle is created.
    /// </summary>
    /// <value></value>
    /// <returns>A <see cref="T:System.Windows.Forms.CreateParams"></see> that contains the required creation parameters when the handle to the control is created.</returns>
    protected override CreateParams CreateParams 
    {
      get
      {
        CreateParams cp = base.CreateParams;
        // Parent -3 is HWND_MESSAGE, which makes this a message-only window. It owns the other
        // forms and pumps their messages but is never drawn. Mono has no message-only windows (it
        // crashes creating one), so there the form is a 1x1 borderless popup placed off-screen.
        if (Type.GetType("Mono.Runtime") == null) cp.Parent = (IntPtr)(-3); // HWND_MESSAGE keeps our form from being visible
        else { cp.X = cp.Y = -32000; cp.Width = cp.Height = 1; cp.Style = unchecked((int)0x80000000); } // WS_POPUP
        return cp;
      }
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public ApplicationForm(StartupSettings settings)
    {
      // The taskbar flag is set before the splash is built, so the hidden owner never gets a
      // taskbar button.
      this.ShowInTaskbar = false; // just in case we missed the message earlier.
                
      _s = settings;
      _spl = GetSplash(_s);
      _spl.Closed += new EventHandler(SplashClosedHandler);
      _spl.Shown += new EventHandler(SplashShownHandler);
    }

    /// <summary>
    /// Performs a specialized destruction of the form and controls.
    /// </summary>
    /// <param name="disposing">true if the control is disposing, false if being finalized.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // This form owns the settings and every managed form, so disposing it also disposes them.
        if (_spl != null) _spl.Dispose();
        if (_s != null) _s.Dispose();
        if (_forms != null)
        {
          for (int i = 0; i < _forms.Length; i++)
          {
            if (_forms[i] != null) _forms[i].Dispose();
          }
        }
      }
      _s = null;
      _spl = null;
      if (_forms != null)
      {
        for (int i = 0; i < _forms.Length; i++)
        {
          _forms[i] = null;
        }
      }
      _forms = null;
      base.Dispose(disposing);
    }

    /// <summary>
    /// Initializes the form and any controls.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      // The splash is shown only once this form is shown, so the message loop is running before
      // the splash needs it.
      _spl.Show();
    }

    /// <summary>
    /// Event handler, called when the splash form has been shown.
    /// </summary>
    private void SplashShownHandler(object sender, EventArgs e)
    {
      // The handler detaches itself so that showing the splash again cannot build the managed
      // forms twice.
      _spl.Shown -= new EventHandler(SplashShownHandler);
      // Building the forms is posted, not run inline, so it happens after the splash has finished
      // painting.
      this.BeginInvoke((MethodInvoker)GetForms);
    }

    /// <summary>
    /// Costructs the managed forms.
    /// </summary>
    private void GetForms()
    {
      // Managed forms are built only for a licensed run. Otherwise _forms stays null and
      // _formCount stays 0.
      _forms = _s.IsLicensed ? _s.InvokeMethod() : null;
      if (_forms != null && _forms.Length > 0)
      {
        _formCount = _forms.Length;
        for (int i = 0; i < _forms.Length; i++)
        {
          _forms[i].Closed += new EventHandler(FormClosedHandler);
        }
      }
      // The splash was built with timeout 0 or set to wait, and it may close only after it gets
      // this signal.
      _spl.Signal(); // `Signal` the splash form so it can know we are done setting up
    }

    /// <summary>
    /// Event handler, called when a managed form is closed. Check to 
    /// see if this is the last managed form and close the application if it is.
    /// </summary>
    private void FormClosedHandler(object sender, EventArgs e)
    {
      Form f = (Form)sender;
      f.Closed -= new EventHandler(FormClosedHandler);
      // The closed form's slot is set to null so that Dispose does not dispose it a second time.
      for (int i = 0; i < _forms.Length; i++)
      {
        if (f == _forms[i])
        {
          _forms[i] = null;
        }
      }
      // Once the count of open managed forms drops to zero, the hidden owner closes and the
      // message loop ends.
      if (--_formCount < 1)
      {
        Close(); // this is the last form, our job is done
      }
    }

    /// <summary>
    /// Event handler, called when the splash form has been closed.
    /// </summary>
    private void SplashClosedHandler(object sender, EventArgs e)
    {
      ((SplashForm)sender).Closed -= new EventHandler(SplashClosedHandler);
      // The splash images are no longer needed once the splash closes, so they are released here.
      // SplashImage is required to be non-null by Go.
      _s.SplashImage.Dispose();
      _s.SplashImage = null;
      if (_s.SplashImageExpress != null)
      {
        _s.SplashImageExpress.Dispose();
      }
      _s.SplashImageExpress = null;
      // Posting KickOff lets the splash finish closing before the main forms appear.
      this.BeginInvoke((MethodInvoker)KickOff);
    }

    /// <summary>
    /// Pseudo main, actually calls <see cref="Form.Show"/> on all managed forms
    /// if allowed.
    /// </summary>
    private void KickOff()
    {
      // When the run is unlicensed or no forms were built, the owner closes at once and the
      // application exits.
      if (_s.IsLicensed && _formCount > 0)
      {
        for (int i = 0; i < _forms.Length; i++)
        {
          _forms[i].Show();
        }
      }
      else
      {
        Close(); // just exit
      }
    }

  }
}
