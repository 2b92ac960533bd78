/*
 * Carries one Enum_ReaderCommand, defaulting to Ping, the reader IDs it targets, and the replies
 * that handlers add. Every subscriber of an IReaderCommandEventHandler invocation receives the
 * same args object. The list returned by RespondingReaders therefore collects the ReaderResponse
 * of each handler that calls AddRespondingReader.
 */
using System;
using System.Collections.Generic;

namespace Elledor.Scanner.Reader
{
	public class IReaderCommandEventArgs: EventArgs
	{
		List<string> _ReaderID = new List<string>();
		Enum_ReaderCommand _ReaderCommand = Enum_ReaderCommand.Ping;
		List<ReaderResponse> _RespondingReaders = new List<ReaderResponse>();

		public IReaderCommandEventArgs()
		{
			_ReaderCommand = Enum_ReaderCommand.Ping;
		}

		public IReaderCommandEventArgs(Enum_ReaderCommand readerCommand)
		{
			_ReaderCommand = readerCommand;
		}

		public IReaderCommandEventArgs(string readerID, Enum_ReaderCommand readerCommand)
		{
			_ReaderID.Add(readerID);
			_ReaderCommand = readerCommand;
		}

		public IReaderCommandEventArgs(string[] readerID, Enum_ReaderCommand readerCommand)
		{
			// A null array throws NullReferenceException here, while null entries are added as
			// they are.
			foreach (string eachID in readerID)
			{
				_ReaderID.Add(eachID);
			}

			_ReaderCommand = readerCommand;
		}

		/// <summary>
		/// Returns the live list, so changes made by callers change these args; the first two
		/// constructors leave it empty.
		/// </summary>
		public List<string> ReaderID
		{
			get { return _ReaderID; }
		}

		public Enum_ReaderCommand ReaderCommand
		{
			get { return _ReaderCommand; }
		}

		public void AddRespondingReader(ReaderResponse response)
		{
			_RespondingReaders.Add(response);
		}
		public List<ReaderResponse> RespondingReaders()
		{
			return _RespondingReaders;
		}
	}
}
