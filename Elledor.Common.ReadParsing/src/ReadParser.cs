/*
 * Base parser with a fresh GUID string as ID per instance and helpers to raise events; disposing
 * detaches event destinations only when the subclass is an IReadParserEventManager.
 */
namespace Elledor.Common.ReadParsing
{
	using System;

	public abstract class ReadParser : IReadParser
	{
		private readonly string _parserID = Guid.NewGuid().ToString();
		private ReadParserManager _parent;

		protected ReadParser()
		{
		}

		public abstract Type[] InputTypes { get; }

		#region IReadParser Members

		public abstract bool Parse(ReadParserInput input, ReadParserResult result);

		public ReadParserManager Parent
		{
			get
			{ return _parent; }

			set
			{ _parent = value; }
		}

		public string ParserID
		{
			get
			{ return _parserID; }
		}

		#endregion IReadParser Members

		/// <summary>
		/// Returns whether the handler ran; it is skipped when there are no subscribers or the data
		/// is null.
		/// </summary>
		protected bool OnEvent<T>(ParserScanEventHandler<T> handler, T argsData)
		{
			if (handler != null && argsData != null)
			{
				handler(this, new ParserScanEventArgs<T>(argsData));
				return true;
			}
			return false;
		}

		protected bool OnEvent<T>(EventHandler<T> handler, T args) where T : EventArgs
		{
			if (handler != null)
			{
				handler(this, args);
				return true;
			}
			return false;
		}

		#region IDisposable Members

		/// <summary>
		/// Parent is left as is; ReadParserManager clears it before calling this.
		/// </summary>
		public void Dispose()
		{
			var eventManager = this as IReadParserEventManager;
			if (eventManager != null)
				eventManager.EventDestinationDetachAll();
		}

		#endregion IDisposable Members
	}
}
