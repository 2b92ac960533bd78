using System;
using System.Collections.Generic;
using System.IO;

using ProtoBuf;

using Elledor.Tags.IO;

namespace Elledor.Tags
{
	/// <summary>
	/// Represents a piece of resource equipment
	/// </summary>
	[ProtoContract]
	public sealed class Equipment : QualifiedResourceTag
	{
		#region Fields (12)

		private const string FLD_DATEINSERVICE      = "DateInService";
		private const string FLD_DATEOFMANUFACTURE  = "DateOfManufacture";
		private const string FLD_DESCRIPTION        = "Description";
		private const string FLD_KIND               = "Kind";
		private const string FLD_MAKE               = "Make";
		private const string FLD_MODEL              = "Model";

		/// <summary>
		/// Protobuf field numbers are part of the stored and transmitted binary form; renumbering
		/// or reusing one breaks reading data written earlier. Numbers 12 to 15 are not used by
		/// this class.
		/// </summary>
		private const int    TAG_IDENTITYCODE       = 1;
		private const int    TAG_UID                = 2;
		private const int    TAG_ORGANIZATION       = 3;
		private const int    TAG_DESCRIPTION        = 4;
		private const int    TAG_MAKE               = 5;
		private const int    TAG_MODEL              = 6;
		private const int    TAG_KIND               = 7;

		private const int    TAG_RESOURCETYPE       = 8;
		private const int    TAG_QUALIFICATIONS     = 9;
		private const int    TAG_DATEINSERVICE      = 10;
		private const int    TAG_DATEOFMANUFACTURE  = 11;
		private const int    TAG_CATEGORY           = 16;
		private const int    TAG_EXPIRATIONDATE     = 17;

		private DateTime? dateInService;
		private DateTime? dateOfManufacture;
		private string description;
		private NIMSKind kind;
		private string make;
		private string model;

		#endregion Fields

		#region Constructors (2)

		/// <summary>
		/// Initializes a new instance of the <see cref="Equipment" /> class.
		/// </summary>
		public Equipment()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="Equipment" /> class.
		/// </summary>
		/// <param name="equipment">The equipment.</param>
		public Equipment(Equipment equipment) : base(equipment)
		{
			dateInService       = equipment.dateInService;
			dateOfManufacture   = equipment.dateOfManufacture;
			description         = equipment.description;
			kind                = equipment.kind;
			make                = equipment.make;
			model               = equipment.model;
		}

		#endregion Constructors

		#region Methods (9)

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			return new Equipment(this);
		}

		/// <summary>
		/// Gets or sets the date in service.
		/// </summary>
		/// <value>The date in service.</value>
		public DateTime? DateInService
		{
			get { return dateInService; }
			set
			{
				// The value passes through DateTimeField.GetDateTime before it is stored, so the
				// field may hold a normalized value rather than the exact argument.
				Tags.Validation.DateTimeField.GetDateTime(value, out dateInService);
			}
		}

		/// <summary>
		/// Gets or sets the date of manufacture.
		/// </summary>
		/// <value>The date of manufacture.</value>
		public DateTime? DateOfManufacture
		{
			get { return dateOfManufacture; }
			set
			{
				Tags.Validation.DateTimeField.GetDateTime(value, out dateOfManufacture);
			}
		}

		/// <summary>
		/// Gets or sets the description of the element
		/// </summary>
		/// <value>The description.</value>
		public string Description
		{
			get { return description; }
			set { description = StringExtensions.ParseIdentifier(value); }
		}

		/// <summary>
		/// Gets the fields.
		/// </summary>
		/// <returns></returns>
		protected override Tags.Validation.FieldCollection GetFields()
		{
			var fields = base.GetFields();
			// IdentityCode is checked here, at 0 to 15 characters and flagged as required, in
			// addition to whatever the base class adds.
			fields.Add(new Tags.Validation.StringField(FLD_IDENTITYCODE, 0, MAXL_IDENTITYCODE, true) { Value = IdentityCode });
			fields.Add(new Tags.Validation.DateTimeField(FLD_DATEINSERVICE) { Value = dateInService });
			fields.Add(new Tags.Validation.DateTimeField(FLD_DATEOFMANUFACTURE) { Value = dateOfManufacture });
			fields.Add(new Tags.Validation.StringField(FLD_DESCRIPTION, 0, 25, true) { Value = description });
			fields.Add(new Tags.Validation.Field<NIMSKind>(FLD_KIND) { Value = kind });
			fields.Add(new Tags.Validation.StringField(FLD_MAKE, 0, 25) { Value = make });
			fields.Add(new Tags.Validation.StringField(FLD_MODEL, 0, 25) { Value = model });
			return fields;
		}

		/// <summary>
		/// Gets or sets the kind of equipment.
		/// </summary>
		/// <value>The kind.</value>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public override NIMSKind Kind
		{
			get { return kind; }
			set
			{
				// Only None and the four equipment-related kinds are accepted; any other NIMSKind
				// throws, so the setter rejects kinds meant for other resources.
				switch(value)
				{
					case NIMSKind.None:
					case NIMSKind.Equipment:
					case NIMSKind.Supplies:
					case NIMSKind.Vehicles:
					case NIMSKind.Aircraft:
						kind = value;
						break;

					default: throw new ArgumentOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// Gets or sets the make.
		/// </summary>
		/// <value>The make.</value>
		public string Make
		{
			get { return make; }
			set { make = StringExtensions.ParseIdentifier(value); }
		}

		/// <summary>
		/// Gets or sets the model.
		/// </summary>
		/// <value>The model.</value>
		public string Model
		{
			get { return model; }
			set { model = StringExtensions.ParseIdentifier(value); }
		}

		/// <summary>
		/// Serializes this instance to the specified stream.
		/// </summary>
		/// <param name="stream">The stream to which the object is to be serialized.</param>
		/// <returns>Value indicating the type of content serialized to the stream.</returns>
		protected override PayloadType Serialize(Stream stream)
		{
			// The generic argument is fixed to Equipment, so only the ProtoMember-tagged members
			// declared on this class and their numbers shape the payload.
			Serializer.Serialize<Equipment>(stream, this);
			return PayloadType.Equipment;
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// Null parts are treated as empty so that any mix of missing values still yields a
			// string without "null" gaps.
			string id = IdentityCode ?? String.Empty;
			string make = this.make ?? String.Empty;
			string model = this.model ?? String.Empty;
			string description = this.description ?? String.Empty;

			// The capacity allows for at most three separating spaces between the four parts.
			System.Text.StringBuilder amended = new System.Text.StringBuilder(id.Length + make.Length + model.Length + description.Length + 3);
			amended.Append(id);
			if(make.Length > 0)
			{
				// A space is written only when something precedes it, so there is never a leading
				// space or a doubled space. For example, id "E1" with only model "X" gives "E1 X".
				if(amended.Length > 0) amended.Append(' ');
				amended.Append(make);
			}
			if(model.Length > 0)
			{
				if(amended.Length > 0) amended.Append(' ');
				amended.Append(model);
			}
			if(description.Length > 0)
			{
				if(amended.Length > 0) amended.Append(' ');
				amended.Append(description);
			}
			return amended.ToString();
		}

		#endregion Methods

		#region Properties (10)



		/// <summary>
		/// These overrides exist only to attach this class's own protobuf numbers to the members
		/// inherited from the base.
		/// </summary>
		[ProtoMember(TAG_EXPIRATIONDATE, Name = "ExpirationDate")]
		protected override DateTime? ExpirationDate_
		{
			get { return base.ExpirationDate_; }
			set { base.ExpirationDate_ = value; }
		}

		[ProtoMember(TAG_IDENTITYCODE, Name = "IdentityCode")]
		protected override string IdentityCode_
		{
			get { return base.IdentityCode_; }
			set { base.IdentityCode_ = value; }
		}

		[ProtoMember(TAG_UID, Name = "UID")]
		protected override byte[] UID_
		{
			get { return base.UID_; }
			set { base.UID_ = value; }
		}

		[ProtoMember(TAG_ORGANIZATION, Name = "Organization")]
		protected override Organization Organization_
		{
			get { return base.Organization_; }
			set { base.Organization_ = value; }
		}

		/// <summary>
		/// The private protobuf accessors write the field directly and skip ParseIdentifier, so
		/// values read from a stream are stored exactly as they were written.
		/// </summary>
		[ProtoMember(TAG_DESCRIPTION, Name = FLD_DESCRIPTION)]
		private string Description_
		{
			get { return description; }
			set { description = value; }
		}

		[ProtoMember(TAG_MAKE, Name = FLD_MAKE)]
		private string Make_
		{
			get { return make; }
			set { make = value; }
		}

		[ProtoMember(TAG_MODEL, Name = FLD_MODEL)]
		private string Model_
		{
			get { return model; }
			set { model = value; }
		}

		/// <summary>
		/// Stored as an int so the wire form is the enum's numeric value. Deserializing bypasses
		/// the Kind setter's range check, so any number is accepted here.
		/// </summary>
		[ProtoMember(TAG_KIND, Name = FLD_KIND)]
		private int Kind_
		{
			get { return (int)kind; }
			set { kind = (NIMSKind)value; }
		}

		[ProtoMember(TAG_RESOURCETYPE, Name = "ResourceType")]
		protected override int ResourceType_
		{
			get { return base.ResourceType_; }
			set { base.ResourceType_ = value; }
		}

		/// <summary>
		/// Get-only: protobuf-net adds deserialized items into the collection the base already owns
		/// instead of replacing it.
		/// </summary>
		[ProtoMember(TAG_QUALIFICATIONS, Name = "Qualifications")]
		private ICollection<Qualification> Qualifications_
		{
			get { return base.Qualifications; }
		}

		[ProtoMember(TAG_DATEINSERVICE, Name = FLD_DATEINSERVICE)]
		private DateTime? DateInService_
		{
			get { return dateInService; }
			set { dateInService = value; }
		}

		[ProtoMember(TAG_DATEOFMANUFACTURE, Name = FLD_DATEOFMANUFACTURE)]
		private DateTime? DateOfManufacture_
		{
			get { return dateOfManufacture; }
			set { dateOfManufacture = value; }
		}

		[ProtoMember(TAG_CATEGORY, Name = "Category")]
		protected override int Category_
		{
			get { return base.Category_; }
			set { base.Category_ = value; }
		}

		#endregion Properties
	}
}
