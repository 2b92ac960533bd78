/*
 * Wraps a settings dictionary for IReaderSettingsChangedEventHandler. The dictionary is kept by
 * reference, so any handler's edits show through Settings; Handled is a writable flag.
 */
using System;
using System.Collections.Generic;

namespace Elledor.Scanner.Reader
{
  public class IReaderSettingsChangedEventArgs : EventArgs
  {
    readonly IDictionary<string, string> settings;

    public IReaderSettingsChangedEventArgs(
      IDictionary<string, string> settings)
    {
      this.settings = settings;
    }

    public IDictionary<string, string> Settings
    {
      get { return settings; }
    }

    public bool Handled { get; set; }
  }
}
