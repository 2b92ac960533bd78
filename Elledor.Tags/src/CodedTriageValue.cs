/*
 * Holds a string triage code and a description. The code goes through ParseIdentifier when
 * constructed, and GetFields limits the code to 15 characters and the description to 50. It
 * inherits CodedValue's Serialize, so it cannot be written as a top-level tag.
 */
using Elledor.Tags.Validation;
using ProtoBuf;

namespace Elledor.Tags
{
	/// <summary>
	/// Identifies a triage value.
	/// </summary>
	[ProtoContract]
	public sealed class CodedTriageValue : CodedValue
	{
		private const int MAXL_DESCRIPTION = 50;

		private string code;

		public CodedTriageValue() { }

		public CodedTriageValue(string code, string description)
			: base(description)
		{
			this.code = code.ParseIdentifier();
		}

		public CodedTriageValue(CodedTriageValue other)
			: base(other)
		{
			code = other.code;
		}

		public string Code
		{
			get { return code; }
		}

		public override object Clone()
		{
			return new CodedTriageValue(this);
		}

		protected override FieldCollection GetFields()
		{
			var result = base.GetFields();
			result.Add(new StringField(FLD_CODE, 0, MAXL_IDENTITYCODE, isRequired: true) { Value = code });
			result.Add(new StringField(FLD_DESCRIPTION, 0, MAXL_DESCRIPTION, isRequired: false) { Value = this.Description });
			return result;
		}

		#region Serialization Protocol

		[ProtoMember(1, Name = "Code")]
		private string Code_
		{
			get { return code; }
			// Deserialized codes are stored as read, without ParseIdentifier.
			set { code = value; }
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
