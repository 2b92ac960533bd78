/*
 * Splits a string into tokens at any of a set of delimiter characters, dropping whitespace before
 * and after each token's text while keeping inner whitespace. MoveToNextToken advances a cursor
 * and records the token's bounds, and GetCurrentToken turns those bounds into a StringToken whose
 * index is the count read so far minus one. Enumeration runs the same loop from the current
 * position without resetting, so Reset is needed before reading the tokens again.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Elledor.App.evacTRAX
{
    public sealed class StringTokenizer : IEnumerable<StringToken>
	{
        #region Members (5)

        private string _sourceString;

        private string _delimiters;

        private int _currentIndex;

        private int _tokenCount;

        private int _tokenStart = -1;

        private int _tokenStop = -1;

        #endregion Members (5)

        #region Constructors (1)

        public StringTokenizer(string source, string delimiters)
		{
            _sourceString = source == null ? string.Empty : source;
            _delimiters = delimiters == null ? string.Empty : delimiters;
		}

        #endregion Constructors (1)

        #region Properties (1)

        public int TokenCount
		{
			get { return _tokenCount; }
		}

        #endregion Properties (1)

        #region Methods (4)

        // Public Methods (4) 

        public StringToken GetCurrentToken()
		{
			// Returns null before any move. A length-zero token is allowed: e.g. ",x" gives start
			// 0, stop -1 and an empty first token.
			return (_tokenStart > -1 && _tokenStop >= _tokenStart - 1) ? new StringToken(_tokenCount - 1, _sourceString.Substring(_tokenStart, _tokenStop - _tokenStart + 1)) : null;
		}

		public bool MoveToNextToken()
		{
			if (_currentIndex >= _sourceString.Length)
				return false;

			bool beforeDelimiter = true;
			bool findTokenStart = true;
			int whitespace = -1;
			_tokenStart = _currentIndex;
			_tokenStop = -1;

			do
			{
				char c = _sourceString[_currentIndex];

				if (_delimiters.IndexOf(c) > -1)
				{
					beforeDelimiter = false;
				}
				else if (char.IsWhiteSpace(c))
				{
					if (!findTokenStart && whitespace < 0)
						whitespace = _currentIndex;
				}
				else
				{
					if (findTokenStart)
					{
						findTokenStart = false;
						_tokenStart = _currentIndex;
					}

					if (whitespace > -1)
						whitespace = -1;
				}

				if (!beforeDelimiter)
					break;
			}
			while (++_currentIndex < _sourceString.Length);

			_tokenCount++;
			// Trailing whitespace is cut: in "a b ," whitespace is marked at index 3, so stop is 2
			// and the token is "a b".
			_tokenStop = (whitespace < 0) ? _currentIndex - 1 : whitespace - 1;
			// Skips past the delimiter, so a delimiter as the last character yields no trailing
			// empty token; e.g. "a," gives only "a".
			if (!beforeDelimiter) _currentIndex++;

			return true;
		}

		public void Reset()
		{
			_currentIndex = 0;
			_tokenStart = -1;
			_tokenStop = -1;
			_tokenCount = 0;
		}

		IEnumerator<StringToken> IEnumerable<StringToken>.GetEnumerator()
		{
			while (MoveToNextToken())
				yield return GetCurrentToken();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			while (MoveToNextToken())
                yield return GetCurrentToken();
		}

        #endregion Methods (4)
	}
}
