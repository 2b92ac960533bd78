/*
 * Keeps a crew: a team of people and equipment, which a company's crew list can in turn hold. It
 * adds no state of its own. Each protected override only republishes the inherited value under a
 * protobuf-net field number, and Serialize writes the whole object and reports it as a Crew
 * payload. Clone relies on the base copy constructors, so people, equipment and qualifications are
 * copied too.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Elledor.Tags.IO;
using Elledor.Tags.Validation;

namespace Elledor.Tags
{
	[ProtoContract]
	public sealed class Crew : TeamTag
	{
		/// <summary>
		/// Field numbers are fixed per type on the wire. Name is 7 here but 8 in Company, so the
		/// two layouts differ, and renumbering breaks data already stored.
		/// </summary>
		private const int TAG_IDENTITYCODE = 1;
		private const int TAG_UID = 2;
		private const int TAG_ORGANIZATION = 3;
		private const int TAG_RESOURCETYPE = 4;
		private const int TAG_PEOPLE = 5;
		private const int TAG_EQUIPMENT = 6;
		private const int TAG_NAME = 7;
		private const int TAG_QUALIFICATIONS = 8;

		#region Derived fields

		private const int TAG_CATEGORY = 16;
		private const int TAG_EXPIRATIONDATE = 17;
		private const int TAG_HASLEADER = 18;
		private const int TAG_SUBKIND = 19;
		private const int TAG_DESIGNATION = 20;

		#endregion

		#region Constructors

		public Crew()
		{
		}
		public Crew( Crew crew )
			: base( crew )
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// The copy gets cloned people and equipment but no Team, because the ResourceTag copy
		/// constructor does not copy it, so it starts outside any company.
		/// </summary>
		public override object Clone()
		{
			return new Crew( this );
		}
		#endregion

		[ProtoMember( TAG_DESIGNATION, Name = "Designation" )]
		protected override string Designation_
		{
			get { return base.Designation_; }
			set { base.Designation_ = value; }
		}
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
		[ProtoMember( TAG_SUBKIND, Name = "SubKind" )]
		protected override string SubKind_
		{
			get { return base.SubKind_; }
			set { base.SubKind_ = value; }
		}
		/// <summary>
		/// Has no setter, so deserialized people can only be added through the existing list, which
		/// attaches each one to this crew.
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
		[ProtoMember( TAG_CATEGORY, Name = "Category" )]
		protected override int Category_
		{
			get { return base.Category_; }
			set { base.Category_ = value; }
		}
		[ProtoMember( TAG_QUALIFICATIONS, Name = "Qualifications" )]
		private ICollection<Qualification> Qualifications_
		{
			get { return base.Qualifications; }
		}

		/// <summary>
		/// Writes this crew's own members through protobuf-net, including the whole people and
		/// equipment lists, and labels the payload as a Crew.
		/// </summary>
		protected override PayloadType Serialize( System.IO.Stream stream )
		{
			Serializer.Serialize( stream, this );
			return PayloadType.Crew;
		}
	}
}
