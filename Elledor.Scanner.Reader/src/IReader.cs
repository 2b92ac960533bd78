/*
 * Combines reader info, commands and events into one disposable reader that exposes its
 * IReadManager.
 */
using System;

namespace Elledor.Scanner.Reader
{
	public interface IReader : IReaderInfo, IReaderCommands, IReaderEvents, IDisposable
	{
		IReadManager ReadManager { get; }
	}
}
