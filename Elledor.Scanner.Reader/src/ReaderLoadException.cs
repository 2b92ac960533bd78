/*
 * A plain Exception subclass whose three constructors pass any message and inner exception
 * straight to the base class.
 */
using System;

namespace Elledor.Scanner.Reader 
{
  public class ReaderLoadException : Exception
  {
    public ReaderLoadException()
    { }

    public ReaderLoadException(string message)
      : base(message)
    { }

    public ReaderLoadException(string message, Exception innerException)
      : base(message, innerException)
    { }
  }
}
