/*
 * Event data holding the text of a scan no parser accepted; the manager fills it from
 * GetReadDataAsString.
 */
namespace Elledor.Common.ReadParsing
{
	using System;

	public class ElledorScanUnknownScannedEventArgs : EventArgs
	{
		private readonly string _barcodeData;

		public ElledorScanUnknownScannedEventArgs(string barcodeData)
		{
			_barcodeData = barcodeData;
		}

		public string BarcodeData
		{
			get
			{
				return _barcodeData;
			}
		}
	}
}
