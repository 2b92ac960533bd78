/*
 * Wraps a Gender enum code and an inherited description. Instances are built directly, copied, or
 * made by Create from a code string, and protobuf carries the code as an int at member 1 and the
 * description at member 2. It can be validated through GetFields but not written as a top-level
 * tag, because Serialize throws.
 */
using System;
using System.IO;
using Elledor.Tags.IO;
using Elledor.Tags.Validation;
using ProtoBuf;

namespace Elledor.Tags
{
	/// <summary>
	/// Identifies a physical gender.
	/// </summary>
	[ProtoContract]
	public sealed class CodedGenderValue : CodedValue
	{
		private Gender code;

		public CodedGenderValue() { }

		public CodedGenderValue(Gender code, string description)
			: base(description)
		{
			this.code = code;
		}

		public CodedGenderValue(CodedGenderValue other)
			: base(other)
		{
			code = other.code;
		}

		public Gender Code
		{
			get { return code; }
		}

		public override object Clone()
		{
			return new CodedGenderValue(this);
		}

		protected override FieldCollection GetFields()
		{
			var result = base.GetFields();
			result.Add(new Field<Gender>(FLD_CODE) { Value = code });
			result.Add(new Field<string>(FLD_DESCRIPTION) { Value = this.Description });
			return result;
		}

		protected override PayloadType Serialize(Stream stream)
		{
			throw new NotSupportedException();
		}

		#region Static Factory Members

		/// <summary>
		/// Returns null rather than throwing when the code string does not parse as a Gender.
		/// </summary>
		public static CodedGenderValue Create(string code, string description)
		{
			Gender c;
			if (!code.TryParseGender(out c))
				return null;
			return new CodedGenderValue(c, description);
		}

		#endregion

		#region Serialization Protocol

		[ProtoMember(1, Name = "Code")]
		private int Code_
		{
			get { return (int)code; }
			set { code = (Gender)value; }
		}

		[ProtoMember(2, Name = "Description")]
		protected override string Description_
		{
			get { return base.Description_; }
			set { base.Description_ = value; }
		}

		#endregion
	}
}
