/*
 * Immutable event data wrapping one value of any type, such as a parser exception.
 */
namespace Elledor.Common.ReadParsing
{
	using System;

	public class ParserScanEventArgs<T> : EventArgs
	{
		private readonly T scanData;
		
		public ParserScanEventArgs(T scanData)
		{
			this.scanData = scanData;
		}
		
		public T ScanData
		{
			get
			{ return scanData; }
		}
	}
}
