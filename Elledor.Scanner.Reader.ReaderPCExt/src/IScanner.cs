/*
 * Contract for a barcode reader that raises scanned-data events between start and stop.
 */
using System;

namespace Elledor.Scanner.Reader.ReaderPCExt
{
	public interface IScanner
	{
		event EventHandler<BarcodeReadArgs> BarcodeScannedEvent;

		bool InitializeReader();
		void TerminateReader();
		void StartRead();
		void StopRead();
	}
}
