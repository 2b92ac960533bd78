/*
 * Carries attached reader port IDs for IReaderDeviceAddedEventHandler. The private parameterless
 * constructor forces callers to pass an array, which is stored and returned by reference, null
 * included.
 */
using System;

namespace Elledor.Scanner.Reader
{
  public class IReaderDeviceAddedEventArgs: EventArgs
  {
    private string[] _AttachedReaderPortIDs = new string[] { };

    private IReaderDeviceAddedEventArgs()
    {

    }

    public IReaderDeviceAddedEventArgs(string[] attachedReaderPortIDs)
    {
      this._AttachedReaderPortIDs = attachedReaderPortIDs;
    }

		public string[] AttachedReaderPortIDs
		{
			get { return _AttachedReaderPortIDs; }
      set { _AttachedReaderPortIDs = value; }
		}
  }
}
