using System;
using System.Text;
using Elledor.Tags.Validation;
using Elledor.Tags.IO;
using ProtoBuf;

namespace Elledor.Tags
{
	/// <summary>
	/// Rank or position assigned to crewmembers.
	/// </summary>
	[ProtoContract]
	public sealed class Assignment : Tag, IOrganizationalTag
	{
		#region Constants

		private const string FLD_LEVEL = "Level";
		private const string FLD_NAME = "Name";

		private const int TAG_IDENTITYCODE = 1;
		private const int TAG_NAME = 2;
		private const int TAG_ORGANIZATION = 3;
		private const int TAG_LEVEL = 4;
		private const int TAG_EXPIRATIONDATE = 16;

		#endregion

		private string identityCode;
		private int level;
		private string name;
		private Organization organization;

		public Assignment() { }

		public Assignment(Assignment assignment) : base(assignment)
		{
			identityCode = assignment.identityCode;
			level = assignment.level;
			name = assignment.name;
			organization = assignment.organization;
		}

		public override object Clone()
		{
			return new Assignment(this);
		}

		protected override FieldCollection GetFields()
		{
			var result = base.GetFields();
			result.Add(new StringField(FLD_IDENTITYCODE, 0, MAXL_ASSIGNMENTNAME, isRequired: true) { Value = identityCode });
			result.Add(new StringField(FLD_NAME, 0, MAXL_ASSIGNMENTNAME, isRequired: false) { Value = name });
			result.Add(new Field<Organization>(FLD_ORGANIZATION, isRequired: true) { Value = organization });
			result.Add(new Field<int>(FLD_LEVEL) { Value = level });
			return result;
		}

		/// <summary>Gets or sets the identifier that represents this assignment.</summary>
		/// <value>A code, abbreviation or term that identifies this assignment.</value>
		public string IdentityCode
		{
			get { return identityCode; }
			set { identityCode = value.ParseIdentifier(); }
		}

		/// <summary>
		/// Gets or sets the relative level of prominence associated with this assignment.
		/// </summary>
		/// <value>An non-negative integer where the greater the number, the higher the rank or level of importance.</value>
		public int Level
		{
			get { return level; }
			set { level = value < 0 ? 0 : value; }
		}

		/// <summary>
		/// Gets or sets the full name of this assignment, or the <see cref="IdentityCode"/> if the value is <c>null</c>.
		/// </summary>
		/// <value>The full name of this assignment or <see cref="IdentityCode"/>.</value>
		public string Name
		{
			get { return name ?? identityCode; }
			set { name = value.ParseIdentifier(); }
		}

		public Organization Organization
		{
			get { return organization; }
			set { organization = value; }
		}

		protected override PayloadType Serialize(System.IO.Stream stream)
		{
			Serializer.Serialize(stream, this);
			return PayloadType.Assignment;
		}

		public override string ToString()
		{
			string name = this.name ?? string.Empty;
			string idcode = this.identityCode ?? string.Empty;
			var sb = new StringBuilder(name.Length + idcode.Length + 3);
			if (name.Length < 1) sb.Append(idcode);
			else sb.Append(name).Append(" (").Append(idcode).Append(')');
			return sb.ToString();
		}

		#region Serialization Protocol

		[ProtoMember(1, Name = "IdentityCode")]
		private string IdentityCode_
		{
			get { return identityCode; }
			set { identityCode = value; }
		}

		[ProtoMember(2, Name = "Name")]
		private string Name_
		{
			get { return name; }
			set { name = value; }
		}

		[ProtoMember(3, Name = "Organization")]
		private Organization Organization_
		{
			get { return organization; }
			set { organization = value; }
		}

		[ProtoMember(4, Name = "Level")]
		private int Level_
		{
			get { return level; }
			set { level = value; }
		}

		[ProtoMember(16, Name = "ExpirationDate")]
		protected override DateTime? ExpirationDate_
		{
			get { return base.ExpirationDate_; }
			set { base.ExpirationDate_ = value; }
		}

		#endregion
	}
}
