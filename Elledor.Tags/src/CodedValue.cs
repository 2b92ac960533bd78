/*
 * Abstract base for tags made of a code and a description. It stores the description and returns
 * it from ToString, while subclasses own the code and override Description_ to attach its protobuf
 * member attribute.
 */
using System;
using System.IO;
using Elledor.Tags.IO;

namespace Elledor.Tags
{
	/// <summary>
	/// Abstract class that forms the basis for coded values.
	/// </summary>
	public abstract class CodedValue : Tag
	{
		#region Constants

		protected const string FLD_CODE = "Code";
		protected const string FLD_DESCRIPTION = "Description";

		protected const int TAG_CODE = 1;
		protected const int TAG_DESCRIPTION = 2;

		#endregion

		private string description;

		public CodedValue() { }

		protected CodedValue(string description)
		{
			this.description = description.ParseIdentifier();
		}

		/// <summary>
		/// Chains to the parameterless Tag constructor, so the copy's ExpirationDate starts unset.
		/// </summary>
		public CodedValue(CodedValue value)
		{
			description = value.description;
		}

		public string Description
		{
			get { return description; }
		}

		protected override PayloadType Serialize(Stream stream)
		{
			throw new NotSupportedException();
		}

		public override string ToString()
		{
			return description;
		}

		#region Serialization Protocol

		protected virtual string Description_
		{
			get { return description; }
			set { description = value; }
		}

		#endregion
	}
}
