/*
 * Adapts an XmlWriter to the TextWriter API, so anything written through this TextWriter lands in
 * the destination as escaped text content rather than raw markup. Each Write overload formats its
 * input if needed, then forwards it to WriteValue or WriteChars on the wrapped writer.
 */
using System;
using System.Xml;
using System.Text;
using System.IO;

namespace Elledor.Common.WebServices
{
	// A TextWriter that writes everything it is given
	// as values to an XmlWriter.
	internal class XmlWriterWrapper : TextWriter
	{
		XmlWriter _w;
		public XmlWriterWrapper(XmlWriter destination)
		{
			_w = destination;
		}

		#region TextWriter Members

		/// <summary>
		/// The encoding is read from the destination's settings on each call, so it always matches
		/// the wrapped writer.
		/// </summary>
		public override Encoding Encoding { get { return _w.Settings.Encoding; } }
		public override void Write(bool value) { _w.WriteValue(value); }
		/// <summary>
		/// A char is written as text, so 'A' stays 'A'.
		/// </summary>
		public override void Write(char value) { _w.WriteValue(value.ToString()); }
		public override void Write(char[] buffer) { _w.WriteChars(buffer, 0, buffer.Length); }
		public override void Write(char[] buffer, int index, int count) { _w.WriteChars(buffer, index, count); }
		public override void Write(decimal value) { _w.WriteValue(value); }
		public override void Write(double value) { _w.WriteValue(value); }
		public override void Write(float value) { _w.WriteValue(value); }
		public override void Write(int value) { _w.WriteValue(value); }
		public override void Write(long value) { _w.WriteValue(value); }
		public override void Write(object value) { _w.WriteValue(value); }
		/// <summary>
		/// The format is applied before writing, so the whole result is escaped as one value:
		/// "{0}&lt;" with 5 yields 5&amp;lt;.
		/// </summary>
		public override void Write(string format, object arg0) { _w.WriteValue(String.Format(format, arg0)); }
		public override void Write(string format, object arg0, object arg1) { _w.WriteValue(String.Format(format, arg0, arg1)); }
		public override void Write(string format, params object[] arg) { _w.WriteValue(String.Format(format, arg)); }
		public override void Write(string value) { _w.WriteValue(value); }
		/// <summary>
		/// Unsigned values are converted with ToString first, so 42u is written as the text 42.
		/// </summary>
		public override void Write(uint value) { _w.WriteValue(value.ToString()); }
		public override void Write(ulong value) { _w.WriteValue(value.ToString()); }
		/// <summary>
		/// Only the reference is released; the destination XmlWriter is neither flushed nor closed,
		/// so its owner must dispose it. Any Write after this fails because the reference is null.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_w = null;
			base.Dispose(disposing);
		}

		#endregion
	}
}
