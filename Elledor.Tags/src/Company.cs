/*
 * Keeps a company: a team that holds crews in its own ResourceList on top of the people and
 * equipment its base keeps. Each crew added joins this company and is first taken out of any team
 * it was in. AddResource and RemoveResource send Crew values to that list and pass every other
 * kind to the base. The copy constructor deep-copies the crews. The protobuf-net members below
 * publish the inherited state under this type's own field numbers, and Serialize writes the whole
 * object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Elledor.Tags.IO;
using Elledor.Tags.Validation;

namespace Elledor.Tags
{
	[ProtoContract]
	public sealed class Company : TeamTag, ICompanyTag
	{
		private const string FLD_CREWS = "Crews";

		/// <summary>
		/// Owned by this company: the list sets and clears each crew's Team as crews join and
		/// leave, and GetFields exposes it as the Crews field.
		/// </summary>
		private readonly ResourceList<Crew> crews;

		#region Constructors

		public Company()
		{
			crews = new ResourceList<Crew>( this );
		}
		public Company( Company company )
			: base( company )
		{
			// company.crews is a ResourceList, so this picks the overload that clones each crew.
			// The source company keeps its own crews and the clones join this one.
			crews = new ResourceList<Crew>( this, company.crews );
		}

		#endregion

		#region Overrides

		public override void AddResource( ResourceTag resource )
		{
			// Crews are checked first because the base accepts only Equipment and Personnel and
			// throws NotSupportedException for any other kind.
			if( resource is Crew )
				crews.Add( (Crew)resource );
			else
				base.AddResource( resource );
		}
		public override object Clone()
		{
			return new Company( this );
		}
		protected override FieldCollection GetFields()
		{
			var fields = base.GetFields();
			fields.Add( new Field<ResourceList<Crew>>( FLD_CREWS ) { Value = crews } );
			return fields;
		}
		public override bool RemoveResource( ResourceTag resource )
		{
			// Returns false when the crew is not in this company; the base likewise returns false
			// for kinds it does not hold.
			if( resource is Crew )
				return crews.Remove( (Crew)resource );
			else
				return base.RemoveResource( resource );
		}
		protected override PayloadType Serialize( System.IO.Stream stream )
		{
			// The returned PayloadType tells the caller the stream holds a Company.
			Serializer.Serialize( stream, this );
			return PayloadType.Company;
		}

		#endregion

		#region Tags

		/// <summary>
		/// Protobuf field numbers identify each member on the wire, so renumbering breaks reading
		/// data already written. These numbers are specific to this type: Name is 8 here but 7 in
		/// Crew.
		/// </summary>
		private const int TAG_IDENTITYCODE = 1;
		private const int TAG_UID = 2;
		private const int TAG_ORGANIZATION = 3;
		private const int TAG_RESOURCETYPE = 4;
		private const int TAG_PEOPLE = 5;
		private const int TAG_EQUIPMENT = 6;
		private const int TAG_CREWS = 7;
		private const int TAG_NAME = 8;
		private const int TAG_QUALIFICATIONS = 9;

		#region Derived fields

		private const int TAG_CATEGORY = 16;
		private const int TAG_EXPIRATIONDATE = 17;
		private const int TAG_HASLEADER = 18;
		private const int TAG_SUBKIND = 19;
		private const int TAG_DESIGNATION = 20;

		#endregion

		[ProtoMember( TAG_EXPIRATIONDATE, Name = "ExpirationDate" )]
		protected override DateTime? ExpirationDate_
		{
			get { return base.ExpirationDate_; }
			set { base.ExpirationDate_ = value; }
		}
		[ProtoMember( TAG_HASLEADER, Name = "HasLeader" )]
		protected override bool HasLeader_
		{
			get { return base.HasLeader_; }
			set { base.HasLeader_ = value; }
		}
		[ProtoMember( TAG_IDENTITYCODE, Name = "IdentityCode" )]
		protected override string IdentityCode_
		{
			get { return base.IdentityCode_; }
			set { base.IdentityCode_ = value; }
		}
		[ProtoMember( TAG_NAME, Name = "Name" )]
		protected override string Name_
		{
			get { return base.Name_; }
			set { base.Name_ = value; }
		}
		[ProtoMember( TAG_SUBKIND, Name = "SubKind" )]
		protected override string SubKind_
		{
			get { return base.SubKind_; }
			set { base.SubKind_ = value; }
		}
		[ProtoMember( TAG_DESIGNATION, Name = "Designation" )]
		protected override string Designation_
		{
			get { return base.Designation_; }
			set { base.Designation_ = value; }
		}
		[ProtoMember( TAG_UID, Name = "UID" )]
		protected override byte[] UID_
		{
			get { return base.UID_; }
			set { base.UID_ = value; }
		}
		[ProtoMember( TAG_ORGANIZATION, Name = "Organization" )]
		protected override Organization Organization_
		{
			get { return base.Organization_; }
			set { base.Organization_ = value; }
		}
		[ProtoMember( TAG_RESOURCETYPE, Name = "ResourceType" )]
		protected override int ResourceType_
		{
			get { return base.ResourceType_; }
			set { base.ResourceType_ = value; }
		}
		/// <summary>
		/// Has no setter, so deserialized people can only be added to the returned ResourceList,
		/// whose Add attaches each person to this company.
		/// </summary>
		[ProtoMember( TAG_PEOPLE, Name = "People" )]
		private IList<Personnel> People_
		{
			get { return People; }
		}
		[ProtoMember( TAG_EQUIPMENT, Name = "Equipment" )]
		private ICollection<Equipment> Equipment_
		{
			get { return Equipment; }
		}
		[ProtoMember( TAG_CREWS )]
		public ICollection<Crew> Crews
		{
			get { return this.crews; }
		}
		[ProtoMember( TAG_CATEGORY, Name = "Category" )]
		protected override int Category_
		{
			get { return base.Category_; }
			set { base.Category_ = value; }
		}
		/// <summary>
		/// Returns the base's live qualification list, so anything added to it during
		/// deserialization lands directly on this company.
		/// </summary>
		[ProtoMember( TAG_QUALIFICATIONS, Name = "Qualifications" )]
		private ICollection<Qualification> Qualifications_
		{
			get { return base.Qualifications; }
		}

		#endregion
	}
}
