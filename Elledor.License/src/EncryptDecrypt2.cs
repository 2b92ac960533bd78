using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Elledor.License
{
	/// <summary>
	/// Encapsulates functionality for encrypting and decrypting
	/// strings using a given encoding.
	/// </summary>
	/// 
	/// <remarks>
	/// This class uses Triple-DES. Both key and IV are generated
	/// according to a hardcoded seed value.
	/// </remarks>
	internal sealed class EncryptDecrypt2 : IDisposable
	{
        static EncryptDecrypt2()
        {
            // This is UTF-16 little-endian with no byte order mark, so StreamWriter writes no
            // preamble before the text.
            DEFAULT_ENCODING = new UnicodeEncoding(false, false);
        }
		/// <summary>
		/// Gets or sets the default <see cref="Encoding"/> used when no
		/// <see cref="Encoding"/> is specified by the caller.
		/// </summary>
		private static readonly Encoding DEFAULT_ENCODING = null;
		
		#region Object Members

		private readonly SymmetricAlgorithm algorithm;

		/// <summary>
		/// Encrypts the specified data using the specified <see cref="Encoding"/>
		/// returning a Base-64 encoded string.
		/// </summary>
		/// <param name="data">The data to be encrypted.</param>
		/// <param name="encoding">The <see cref="Encoding"/> to use.</param>
		/// <returns>The Base-64 encoded encrypted version of the 
		/// specified data.</returns>
		public static string EncryptToBase64(string data, Encoding encoding)
		{
			// Every instance derives the same key and IV, so equal text and encoding always give
			// the same Base64 output.
			using (EncryptDecrypt2 ed = new EncryptDecrypt2())
			{
				byte[] dataArray = ed.Encrypt(data, encoding);
                return Convert.ToBase64String(dataArray);
			}
		}

        /// <summary>
        /// Decrypts the specified Base-64 encoded data using the specified
        /// <see cref="Encoding"/> returning an unencrypted string.
        /// </summary>
        /// <param name="data">The data to be decrypted.</param>
        /// <param name="encoding">The <see cref="Encoding"/> to use.</param>
        /// <returns>The unencrypted version of the specified data.</returns>
        public static string DecryptFromBase64(string data, Encoding encoding)
        {
            // Malformed Base64 throws FormatException here, before any algorithm is created.
            byte[] dataArray = Convert.FromBase64String(data);

            using (EncryptDecrypt2 ed = new EncryptDecrypt2())
            {
                return ed.Decrypt(dataArray, encoding);
            }
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="EncryptDecrypt2"/>
		/// class.
		/// </summary>
		public EncryptDecrypt2()
		{
			this.algorithm = TripleDES.Create();
            // The derived bytes are zeroed once assigned. The IV is 8 bytes to match the 64-bit
            // Triple-DES block.
            using (DisposableArray<byte> dArray = (DisposableArray<byte>)GetIV(-1442526899))
            {
                algorithm.IV = (byte[])dArray;
            }
            // A 16-byte key is one of the two Triple-DES key sizes, and the setter rejects other
            // lengths.
            using (DisposableArray<byte> dArray = (DisposableArray<byte>)GetKey(351979159))
            {
                algorithm.Key = (byte[])dArray;
            }
                
		}

		/// <summary>
		/// Clears the cryptography-specific values used for
		/// encryption/decryption.
		/// </summary>
		public void Clear()
		{
			algorithm.Clear();
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Disposes of the current instance.
		/// </summary>
		void IDisposable.Dispose()
		{
			Clear();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Encrypts the specified data using the specified <see cref="Encoding"/>.
		/// </summary>
		/// <param name="data">The data to be encrypted.</param>
		/// <param name="encoding">The <see cref="Encoding"/> to use.</param>
		/// <returns>A byte-array representing the encrypted data.</returns>
		public byte[] Encrypt(string data, Encoding encoding)
		{
			// Decrypt must get the same encoding, or the same null fallback, as was used here.
			if (encoding == null)
			{
				encoding = DEFAULT_ENCODING;
			}

			using (MemoryStream ms = new MemoryStream())
			{
				using (Stream s = GetEncryptionStream(ms))
				{
					using (StreamWriter tw = new StreamWriter(s, encoding))
					{
						tw.Write(data);
						// Closing the writer flushes into the crypto stream, which then writes the
						// final padded block.
						tw.Close();
					}
					s.Close();
				}

				// The crypto stream has closed ms by now. ToArray still works on a closed
				// MemoryStream, and empty text still yields one padded block.
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Decrypts the specified data using the specified <see cref="Encoding"/>.
		/// </summary>
		/// <param name="data">The data to be decrypted.</param>
		/// <param name="encoding">The <see cref="Encoding"/> to use.</param>
		/// <returns>The unencrypted version of the specified data.</returns>
		public string Decrypt(byte[] data, Encoding encoding)
		{
			if (encoding == null)
			{
				encoding = DEFAULT_ENCODING;
			}

            using (MemoryStream ms = new MemoryStream(data, false))
            {
                using (Stream s = GetDecryptionStream(ms))
                {
                    // A leading byte order mark in the plaintext overrides the given encoding. A
                    // wrong key or bad padding throws CryptographicException while reading.
                    using (StreamReader tr = new StreamReader(s, encoding, true))
                    {
                        return tr.ReadToEnd();
                    }
                }
            }
		}

		/// <summary>
		/// Takes a stream and wraps it with a <see cref="CryptoStream"/> for decryption.
		/// </summary>
		/// <param name="innerStream">The inner stream to be wrapped.</param>
		/// <returns>A wrapped stream that will decrypt data for the caller.</returns>
		public Stream GetDecryptionStream(Stream innerStream)
		{
			if (!innerStream.CanRead)
			{
				throw new ArgumentException("Stream is not readable!");
			}

			return new CryptoStream(innerStream, this.algorithm.CreateDecryptor(),
				CryptoStreamMode.Read);
		}

		/// <summary>
		/// Takes a stream and wraps it with a <see cref="CryptoStream"/> for encryption.
		/// </summary>
		/// <param name="innerStream">The inner stream to be wrapped.</param>
		/// <returns>A wrapped stream that will encrypt data for the caller.</returns>
		public Stream GetEncryptionStream(Stream innerStream)
		{
			if (!innerStream.CanWrite)
			{
				throw new ArgumentException("Stream is not writable!");
			}

			return new CryptoStream(innerStream, this.algorithm.CreateEncryptor(),
				CryptoStreamMode.Write);
		}

		/// <summary>
		/// Gets the IV based on the specified seed value.
		/// </summary>
		/// <param name="seed">An integer value.</param>
		/// <returns>A byte-array representing the IV.</returns>
		private byte[] GetIV(int seed)
		{
            using (DisposableArray<int> dArray = (DisposableArray<int>)
                new int[] { 0, 1, 2, 3, 4, 5, 6, 7 })
            {
                return Transform(seed, (int[])dArray);
            }
		}

		/// <summary>
		/// Gets the key based on the specified seed value.
		/// </summary>
		/// <param name="seed">An integer value.</param>
		/// <returns>A byte-array representing the key.</returns>
		private byte[] GetKey(int seed)
		{
            using (DisposableArray<int> dArray = (DisposableArray<int>)
                new int[] 
                { 
                    0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 
                })
            {
                return Transform(seed, (int[])dArray);
            }
		}

		/// <summary>
		/// Transforms the specified seed value into the
		/// specified initialization array.
		/// </summary>
		/// <param name="seed">A seed value for transformation.</param>
		/// <param name="init">An initialization array of transformation values.</param>
		/// <returns>The transformed seed value.</returns>
		public static byte[] Transform(int seed, int[] init)
		{
			// The output has one byte per init entry. In an unchecked context, each sum keeps only
			// its low 8 bits. Seed 10 with init {0, 1, 2, 3} gives 10, 11, 13, 16, and seed -1
			// with init {0} gives 255.
			byte[] values = new byte[init.Length];
			for (int i = 0; i < init.Length; i++)
			{
				// Later bytes build on the previous byte, so only the low 8 bits of seed affect
				// the result.
				if (i > 0)
				{
					values[i] = (byte)(values[i - 1] + init[i]);
				}
				else
				{
					values[i] = (byte)(seed + init[i]);
				}
			}

			return (values);
		}
		#endregion
	}
}
