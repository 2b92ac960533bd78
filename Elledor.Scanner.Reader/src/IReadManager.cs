/*
 * Declares a disposable manager that raises ReaderCommandEvent and offers an IsIReader check on a
 * sender object.
 */
using System;

namespace Elledor.Scanner.Reader
{
	public interface IReadManager : IDisposable
	{
    event IReaderCommandEventHandler ReaderCommandEvent;
    bool IsIReader(object sender);
	}
}
