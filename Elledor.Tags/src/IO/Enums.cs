namespace Elledor.Tags.IO
{
	/// <summary>
	/// Defines a cryptographic hash method.
	/// </summary>
	internal enum HashMethod : int
	{
		/// <summary>
		/// Unknown.
		/// </summary>
		None = 0,

		/// <summary>
		/// MD5 128-bit hash.
		/// </summary>
		MD5,

		/// <summary>
		/// SHA1 160-bit hash.
		/// </summary>
		SHA1,

		/// <summary>
		/// SHA256 256-bit hash.
		/// </summary>
		SHA256,

		/// <summary>
		/// SHA384 384-bit hash.
		/// </summary>
		SHA384,

		/// <summary>
		/// SHA512 512-bit hash.
		/// </summary>
		SHA512,

		/// <summary>
		/// RIPEMD160 160-bit hash.
		/// </summary>
		RIPEMD160
	}

	/// <summary>
	/// Defines payload types.
	/// </summary>
	public enum PayloadType : int
	{
		/// <summary>
		/// Assignment tag.
		/// </summary>
		Assignment = 0,

		/// <summary>
		/// Crew tag.
		/// </summary>
		Crew,

		/// <summary>
		/// Company tag.
		/// </summary>
		Company,

		/// <summary>
		/// Equipment tag.
		/// </summary>
		Equipment,

		/// <summary>
		/// Medical tag.
		/// </summary>
		Medical,

		/// <summary>
		/// Organization tag.
		/// </summary>
		Organization,

		/// <summary>
		/// Patient tag.
		/// </summary>
		Patient,

		/// <summary>
		/// Personnel tag.
		/// </summary>
		Personnel
	}

	/// <summary>
	/// Defines the result codes from an attempt to read a payload.
	/// </summary>
	public enum ReadResultCode : int
	{
		/// <summary>
		/// Indicates success.
		/// </summary>
		Ok,

		/// <summary>
		/// Invalid header.
		/// </summary>
		/// <remarks>
		/// This indicates that the data stream header was either corrupt or otherwise invalid somehow.
		/// </remarks>
		InvalidHeader,

		/// <summary>
		/// The payload was null or zero-length.
		/// </summary>
		EmptyPayload,

		/// <summary>
		/// Indicates that the data does not represent a valid type that the reader can handle.
		/// </summary>
		UnsupportedPayload
	}

	/// <summary>
	/// Defines the result of attempting to read a payload signature.
	/// </summary>
	public enum SignatureResult : int
	{
		/// <summary>
		/// There was no signature included or required.
		/// </summary>
		NoSignature,

		/// <summary>
		/// The stream included a signature but the method could not be handled.
		/// </summary>
		UnsupportedSignature,

		/// <summary>
		/// The signature was invalid, meaning the data has been modified in transit.
		/// </summary>
		InvalidSignature,

		/// <summary>
		/// The signature verified successfully.
		/// </summary>
		Ok,

		/// <summary>
		/// There was supposed to be a signature, but it was not attached to the tag.
		/// </summary>
		Fail
	}

	/// <summary>
	/// Defines types of signatures.
	/// </summary>
	internal enum SignatureType : int
	{
		/// <summary>
		/// Unknown.
		/// </summary>
		None = 0,

		/// <summary>
		/// Message digest.
		/// </summary>
		MessageDigest = 1
	}

	/// <summary>
	/// Defines stream flags.
	/// </summary>
	[System.Flags]
	internal enum StreamFlags : byte
	{
		/// <summary>
		/// Nothing set.
		/// </summary>
		None = 0,

		/// <summary>
		/// Payload is compressed.
		/// </summary>
		Compressed = 1,

		/// <summary>
		/// Payload has a length value.
		/// </summary>
		UseLength = 2,
	}

	/// <summary>
	/// Defines how the tag library should manage the stream header.
	/// </summary>
	public enum StreamHeaderMode : int
	{
		/// <summary>
		/// Let the library decide.
		/// </summary>
		Auto,

		/// <summary>
		/// Require a header and throw an exception if the data does not contain a valid header.
		/// </summary>
		RequireHeader,

		/// <summary>
		/// Data contains no header.
		/// </summary>
		NoHeader,
	}
}
