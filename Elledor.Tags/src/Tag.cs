/*
 * Base for every tag type and for the envelope around it. Write has the subclass Serialize itself
 * into a payload, optionally hashes the payload into a signature, wraps payload, type and
 * signature in a protobuf ElledorContainer, and can prepend a StreamHeader. Read reverses these
 * steps, checks any signature, and picks the concrete type from PayloadType. Validation runs each
 * field from GetFields between two overridable hooks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Elledor.Tags.IO;
using Elledor.Tags.Properties;
using Elledor.Tags.Validation;

namespace Elledor.Tags
{
	public abstract class Tag : ICloneable, IValidatable
	{
		#region Constants

		protected const string FLD_CATEGORY = "Category";
		protected const string FLD_EXPIRATIONDATE = "ExpirationDate";
		protected const string FLD_IDENTITYCODE = "IdentityCode";
		protected const string FLD_ORGANIZATION = "Organization";

		protected const int MAXL_IDENTITYCODE = 15;
		protected const int MAXL_GENERICCODE = 15;
		protected const int MAXL_GENERICTEXT = 25;
		protected const int MAXL_ASSIGNMENTNAME = 50;

		#endregion

		/// <summary>
		/// Read through IsTopLevelTag; it is true only while Write is inside this tag's Serialize
		/// call.
		/// </summary>
		private bool isTopLevelTag;
		private DateTime? expirationDate;

		public abstract object Clone();

		protected abstract PayloadType Serialize(Stream stream);

		public Tag() { }

		protected Tag(Tag tag)
		{
			expirationDate = tag.expirationDate;
		}

		public DateTime? ExpirationDate
		{
			get { return expirationDate; }
			set { DateTimeField.GetDateTime(value, out expirationDate); }
		}

		/// <summary>
		/// Subclasses call this and append their own fields; the list starts with room for 32 and
		/// holds the expiration date first.
		/// </summary>
		protected virtual FieldCollection GetFields()
		{
			return new FieldCollection(32)
			{
				new DateTimeField(FLD_EXPIRATIONDATE) { Value = expirationDate }
			};
		}

		protected bool IsTopLevelTag
		{
			get { return isTopLevelTag; }
		}

		public byte[] Source { get; private set; }

		/// <summary>
		/// Each field validates itself against this tag and returns null when valid; PreValidate
		/// sees the field list before any field check and PostValidate after, and both may add to
		/// the same error list.
		/// </summary>
		public ICollection<ValidationError> Validate()
		{
			var fields = GetFields();
			var errors = new List<ValidationError>(fields.Count);
			PreValidate(fields, errors);
			ValidationError error;
			foreach (var field in fields) if ((error = field.Validate(this)) != null) errors.Add(error);
			PostValidate(fields, errors);
			return errors;
		}

		protected virtual void PreValidate(FieldCollection fields, ICollection<ValidationError> errors) { }

		protected virtual void PostValidate(FieldCollection fields, ICollection<ValidationError> errors) { }

		public static byte[] Write(Tag tag, TagWriteOptions opts = null)
		{
			if (opts == null) opts = new TagWriteOptions();
			byte[] result;
			PayloadType payloadType;
			using (var payload = new MemoryStream(256))
			{
				// The try/finally resets the flag even when Serialize throws, as CodedValue's does
				// with NotSupportedException.
				tag.isTopLevelTag = true;
				try { payloadType = tag.Serialize(payload); }
				finally { tag.isTopLevelTag = false; }
				result = payload.ToArray();
			}

			ElledorSignature signature = null;
			if (opts.HashAlgorithm != null)
			{
				var hashAlgo = opts.HashAlgorithm;
				HashMethod hashMethod;
				// The algorithm is matched by its abstract base type, so any other HashAlgorithm
				// throws ArgumentException; the hash covers only the payload bytes, not the
				// container or header.
				if (hashAlgo is System.Security.Cryptography.MD5) hashMethod = HashMethod.MD5;
				else if (hashAlgo is System.Security.Cryptography.SHA1) hashMethod = HashMethod.SHA1;
				else if (hashAlgo is System.Security.Cryptography.RIPEMD160) hashMethod = HashMethod.RIPEMD160;
				else if (hashAlgo is System.Security.Cryptography.SHA256) hashMethod = HashMethod.SHA256;
				else if (hashAlgo is System.Security.Cryptography.SHA384) hashMethod = HashMethod.SHA384;
				else if (hashAlgo is System.Security.Cryptography.SHA512) hashMethod = HashMethod.SHA512;
				else throw new ArgumentException(Resources.err_hashalgo_unsupported, "opts");
				signature = new ElledorSignature()
				{
					SignatureType = SignatureType.MessageDigest,
					Signature = hashAlgo.ComputeHash(result),
					HashMethod = hashMethod
				};
			}

			var container = new ElledorContainer()
			{
				PayloadType = payloadType,
				Payload = result,
				Signature = signature
			};

			using (var output = new MemoryStream(result.Length + 32 + (signature != null ? signature.Signature.Length : 0)))
			{
				if (!opts.NoStreamHeader)
				{
					var header = new StreamHeader(StreamFlags.None);
					if (opts.WriteLength) header.Flags |= StreamFlags.UseLength;
					byte[] bytes = new byte[StreamHeader.HEADER_SIZE];
					header.Write(bytes, 0);
					output.Write(bytes, 0, bytes.Length);
				}
				// A length prefix is written only together with the header, because Read looks for
				// the UseLength flag in the header to decide whether to expect one.
				if (opts.WriteLength && !opts.NoStreamHeader) ProtoBuf.Serializer.SerializeWithLengthPrefix(output, container, ProtoBuf.PrefixStyle.Base128);
				else ProtoBuf.Serializer.Serialize(output, container);
				result = output.ToArray();
			}

			tag.Source = result;
			return result;
		}

		public static TagReadResult Read(byte[] source, TagReadOptions opts)
		{
			int index = 0;
			var header = new StreamHeader();
			// Auto accepts input with or without a header, RequireHeader returns InvalidHeader
			// when none is found, and any other mode skips detection and parses from offset 0.
			if (opts.HeaderMode == StreamHeaderMode.Auto || opts.HeaderMode == StreamHeaderMode.RequireHeader)
			{
				if (header.Read(source, 0))
					index = StreamHeader.HEADER_SIZE;
				else if (opts.HeaderMode == StreamHeaderMode.RequireHeader)
					return new TagReadResult() { ResultCode = ReadResultCode.InvalidHeader };
			}

			ElledorContainer container;
			using (var stream = new MemoryStream(source, index, source.Length - index))
			{
				// A nonzero MagicNumber marks a header that was actually read, so a length prefix
				// is expected only when such a header carries UseLength.
				if ((header.MagicNumber != 0) && header.IsFlagEnabled(StreamFlags.UseLength))
					container = ProtoBuf.Serializer.DeserializeWithLengthPrefix<ElledorContainer>(stream, ProtoBuf.PrefixStyle.Base128);
				else
					container = ProtoBuf.Serializer.Deserialize<ElledorContainer>(stream);
			}

			// Checked before the signature, so an empty payload yields EmptyPayload with no
			// verification and no tag.
			if (container.Payload == null || container.Payload.Length < 1)
				return new TagReadResult() { ResultCode = ReadResultCode.EmptyPayload };

			var result = new TagReadResult();

			if (container.Signature != null)
				result.Verified = CheckSignature(container.Signature, container.Payload);

			using (var payload = new MemoryStream(container.Payload, false))
			{
				// An unknown PayloadType leaves Tag null and sets UnsupportedPayload, so Source is
				// not set below.
				switch (container.PayloadType)
				{
					case PayloadType.Assignment: result.Tag = ProtoBuf.Serializer.Deserialize<Assignment>(payload); break;
					case PayloadType.Company: result.Tag = ProtoBuf.Serializer.Deserialize<Company>(payload); break;
					case PayloadType.Crew: result.Tag = ProtoBuf.Serializer.Deserialize<Crew>(payload); break;
					case PayloadType.Equipment: result.Tag = ProtoBuf.Serializer.Deserialize<Equipment>(payload); break;
					case PayloadType.Medical: result.Tag = ProtoBuf.Serializer.Deserialize<Medical>(payload); break;
					case PayloadType.Organization: result.Tag = ProtoBuf.Serializer.Deserialize<Organization>(payload); break;
					case PayloadType.Patient: result.Tag = ProtoBuf.Serializer.Deserialize<Patient>(payload); break;
					case PayloadType.Personnel: result.Tag = ProtoBuf.Serializer.Deserialize<Personnel>(payload); break;
					default: result.ResultCode = ReadResultCode.UnsupportedPayload; break;
				}
			}

			if (result.Tag != null) result.Tag.Source = source;

			return result;
		}

		private static SignatureResult CheckSignature(ElledorSignature signature, byte[] payload)
		{
			// An unsupported signature type is reported in the result, while an unknown HashMethod
			// throws ArgumentException out of Read.
			if (signature.SignatureType != SignatureType.MessageDigest) return SignatureResult.UnsupportedSignature;

			System.Security.Cryptography.HashAlgorithm hashAlgo;
			switch (signature.HashMethod)
			{
				case HashMethod.MD5: hashAlgo = System.Security.Cryptography.MD5.Create(); break;
				case HashMethod.SHA1: hashAlgo = System.Security.Cryptography.SHA1.Create(); break;
				case HashMethod.RIPEMD160: hashAlgo = System.Security.Cryptography.RIPEMD160.Create(); break;
				case HashMethod.SHA256: hashAlgo = System.Security.Cryptography.SHA256.Create(); break;
				case HashMethod.SHA384: hashAlgo = System.Security.Cryptography.SHA384.Create(); break;
				case HashMethod.SHA512: hashAlgo = System.Security.Cryptography.SHA512.Create(); break;
				default: throw new ArgumentException(Resources.err_hashalgo_unsupported, "signature");
			}

			byte[] newHash;
			using (hashAlgo) newHash = hashAlgo.ComputeHash(payload);
			var oldHash = signature.Signature;
			// For example, a stored 20-byte value checked under HashMethod.SHA256, which yields 32
			// bytes, gives InvalidSignature; equal lengths with any differing byte give Fail at
			// the first mismatch.
			if (oldHash.Length != newHash.Length) return SignatureResult.InvalidSignature;
			for (int i = 0; i < newHash.Length; i++)
			{
				if (newHash[i] != oldHash[i])
					return SignatureResult.Fail;
			}
			return SignatureResult.Ok;
		}

		#region Serialization Protocol

		/// <summary>
		/// Like the public setter, this goes through DateTimeField.GetDateTime; subclasses override
		/// it to attach their protobuf member number, as Assignment does with 16.
		/// </summary>
		protected virtual DateTime? ExpirationDate_
		{
			get { return expirationDate; }
			set { DateTimeField.GetDateTime(value, out expirationDate); }
		}

		#endregion
	}
}
