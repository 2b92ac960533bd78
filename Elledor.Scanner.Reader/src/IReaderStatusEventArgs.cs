/*
 * Carries one reader status for IReaderStatusEventHandler. The private parameterless constructor
 * forces callers to supply a status, which stays settable afterward.
 */
using System;

namespace Elledor.Scanner.Reader
{
	public class IReaderStatusEventArgs : EventArgs
	{
		private Enum_ReaderStatus _Status;

		private IReaderStatusEventArgs()
		{

		}

		public IReaderStatusEventArgs(Enum_ReaderStatus status)
		{
      this._Status = status;
		}

		public Enum_ReaderStatus Status
		{
			get { return _Status; }
			set { _Status = value; }
		}
	}
}
