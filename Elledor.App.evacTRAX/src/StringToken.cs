/*
 * Immutable token produced by StringTokenizer, pairing a zero-based token position with its text;
 * null text is stored as an empty string, so Content and ToString never return null.
 */
namespace Elledor.App.evacTRAX
{
	public sealed class StringToken : System.ICloneable
	{
        #region Members (2)

        private int _tokenIndex;

        private string _tokenContent;

        #endregion Members (2)

        #region Constructors (2)

        public StringToken(StringToken token)
		{
            // Copies both fields from token, which must not be null.
            _tokenIndex = token._tokenIndex;
            _tokenContent = token._tokenContent;
		}

		public StringToken(int tokenIndex, string tokenContent)
		{
            _tokenIndex = tokenIndex;
            _tokenContent = (tokenContent == null) ? string.Empty : tokenContent;
		}

        #endregion Constructors (2)

        #region Properties (2)

        public int Index
		{
			get { return _tokenIndex; }
		}

		public string Content
		{
			get { return _tokenContent; }
		}

        #endregion Properties (2)

        #region Methods (2)

        // Public Methods (2) 

        public object Clone()
		{
			return new StringToken(this);
		}

		public override string ToString()
		{
            return _tokenContent;
		}

        #endregion Methods (2)
	}
}
