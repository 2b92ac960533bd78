using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;

using ProtoBuf;

using Elledor.Tags.IO;
using Elledor.Tags.Validation;

namespace Elledor.Tags
{
	/// <summary>
	/// Represents a reference to a incident management team or other government or private sector organization
	/// responsible for incident management operations.
	/// </summary>
	[ProtoContract]
	public sealed class Organization : Tag, ICloneable, IEquatable<Organization>
	{
		#region Fields (16)

		private const string FLD_COUNTRYCODE    = "CountryCode";
		private const string FLD_TERRITORYCODE  = "TerritoryCode";
		private const string FLD_NAME           = "Name";

		/// <summary>
		/// MAXL_CODE is not used in this class; the code fields pass a literal 2 to StringField.
		/// </summary>
		private const int    MAXL_CODE          = 2;
		private const int    MAXL_NAME          = 50;

		private const int    TAG_CATEGORY       = 1;
		private const int    TAG_COUNTRYCODE    = 2;
		private const int    TAG_TERRITORYCODE  = 3;
		private const int    TAG_IDENTITYCODE   = 4;
		private const int    TAG_NAME           = 5;

		private ResourceCategory category;
		private string countryCode;
		private string identityCode;
		private string name;
		private string territoryCode;

		#endregion Fields

		#region Constructors (3)

		/// <summary>
		/// Initializes a new instance of the <see cref="Organization" /> class.
		/// </summary>
		public Organization()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="Organization" /> class.
		/// </summary>
		/// <param name="org">The organization.</param>
		public Organization(Organization org)
		{
			countryCode     = org.countryCode;
			identityCode    = org.identityCode;
			name            = org.name;
			territoryCode   = org.territoryCode;
			category        = org.category;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Organization" /> class.
		/// </summary>
		/// <param name="countryCode">The 2-letter country code.</param>
		/// <param name="identityCode">The Federal Information Processing Standard (FIPS) locator for the department or agency.</param>
		/// <param name="name">The descriptive name of the department or agency.</param>
		/// <param name="stateTerritoryCode">The 2-letter code for the state/territory.</param>
		/// <param name="resourceCategory">Category that type the organization belongs to</param>
		public Organization(string countryCode, string identityCode, string name, string stateTerritoryCode, ResourceCategory resourceCategory)
		{
			this.countryCode    = countryCode;
			this.identityCode   = identityCode;
			this.name           = name;
			territoryCode       = stateTerritoryCode;
			category            = resourceCategory;
		}

		#endregion Constructors

		#region Properties (4)

		/// <summary>
		/// Gets or sets the organization category.
		/// </summary>
		/// <value>The category.</value>
		public ResourceCategory Category
		{
			get { return category; }
			set { category = value; }
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			return new Organization(this);
		}

		/// <summary>
		/// Gets or sets the 2-character country code.
		/// </summary>
		/// <value>The 2-character country code.</value>
		public string CountryCode
		{
			get { return countryCode; }
			// Country and territory codes are stored in upper case, so equality and hashing, which
			// are case-sensitive, agree for input given in either case.
			set { countryCode = StringExtensions.ParseIdentifier(value, s => s.ToUpper()); }
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/>, is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(Object obj)
		{
			// A non-Organization object becomes null through "as", and Equals(Organization)
			// returns false for it.
			return obj != null && this.Equals(obj as Organization);
		}

		/// <summary>
		/// Compares the specified <see cref="Organization"/> to this instance.
		/// </summary>
		/// <param name="org">The <see cref="Organization"/> to compare to this instance.</param>
		/// <returns>True if the specified <see cref="Organization"/> is equal to this instance; otherwise false.</returns>
		public bool Equals(Organization org)
		{
			// Name plays no part in equality, so two organizations that differ only in name are
			// equal.
			return org != null
				&& org.identityCode == this.identityCode
				&& org.territoryCode == this.territoryCode
				&& org.countryCode == this.countryCode
				&& org.category == this.category;
		}

		protected override FieldCollection GetFields()
		{
			var fields = base.GetFields();

			fields.Add(new Field<ResourceCategory>(FLD_CATEGORY, true) { Value = category });
			fields.Add(new StringField(FLD_COUNTRYCODE, 2, true) { Value = countryCode });
			fields.Add(new StringField(FLD_IDENTITYCODE, 0, MAXL_IDENTITYCODE, true) { Value = identityCode });
			fields.Add(new StringField(FLD_NAME, 0, MAXL_NAME) { Value = name });
			fields.Add(new StringField(FLD_TERRITORYCODE, 2, true) { Value = territoryCode });

			return fields;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Required by Microsoft Framework Guidelines")]
		public override int GetHashCode()
		{
			var id = identityCode   ?? String.Empty;
			var state = territoryCode ?? String.Empty;
			var country = countryCode ?? String.Empty;

			// The hash covers the same fields as Equals except name, which keeps equal objects
			// hashing equally. Concatenating the parts without a separator can make different
			// splits, such as "US"+"A"+"B" and "US"+"AB"+"", collide, and that is allowed.
			var hash = new StringBuilder(id.Length + state.Length + country.Length).Append(country).Append(state).Append(id).ToString().GetHashCode();
			return hash ^ (int)this.Category;
		}

		/// <summary>
		/// Gets or sets the 3-character unsigned unique identifier for the element.
		/// </summary>
		/// <value>The 3-character unsigned unique identifier for the element.</value>
		public string IdentityCode
		{
			get { return identityCode; }
			set { identityCode = StringExtensions.ParseIdentifier(value); }
		}

		/// <summary>
		/// Gets or sets the name of the organization.
		/// </summary>
		/// <value>The name of the organization.</value>
		public string Name
		{
			get { return name; }
			set { name = StringExtensions.ParseIdentifier(value); }
		}

		/// <summary>
		/// Serializes this instance to the specified stream.
		/// </summary>
		/// <param name="stream">The stream to which the object is to be serialized.</param>
		/// <returns>A value indicating the type of the content serialized.</returns>
		protected override PayloadType Serialize(Stream stream)
		{
			Serializer.Serialize<Organization>(stream, this);
			return PayloadType.Organization;
		}

		/// <summary>
		/// Gets or sets the 2-character territory code.
		/// </summary>
		/// <value>The 2-character territory code.</value>
		public string TerritoryCode
		{
			get { return territoryCode; }
			set { territoryCode = StringExtensions.ParseIdentifier(value, s => s.ToUpper()); }
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			var val = this.name;
			// A non-empty name takes precedence; otherwise the result takes the form "id (state,
			// country)".
			if(!string.IsNullOrEmpty(val)) return val;

			var id = identityCode   ?? string.Empty;
			var state = territoryCode ?? string.Empty;
			var country = countryCode ?? string.Empty;

			return new StringBuilder(5 + id.Length + state.Length + country.Length).Append(id).Append(" (").Append(state).Append(", ").Append(country).Append(')').ToString();
		}

		#endregion Properties

		#region Operators (2)

		[SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "Recommended pattern for the language.")]
		public static bool operator ==(Organization l, Organization r)
		{
			// The reference check handles the case where both sides are null, and the null guard
			// keeps l.Equals from being called on null.
			return ReferenceEquals(l, r) || (!ReferenceEquals(l, null) && l.Equals(r));
		}

		[SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "Recommended pattern for the language.")]
		public static bool operator !=(Organization l, Organization r)
		{
			return !ReferenceEquals(l, r) && (ReferenceEquals(l, null) || !l.Equals(r));
		}

		#endregion Operators

		#region Methods (4)

		/// <summary>
		/// Protobuf members for Organization. The numbers are part of the wire form, and these
		/// accessors bypass the normalizing public setters.
		/// </summary>
		[ProtoMember(TAG_CATEGORY, Name = "Category")]
		private int Category_
		{
			get { return (int)category; }
			set { category = (ResourceCategory)value; }
		}

		[ProtoMember(TAG_COUNTRYCODE, Name = FLD_COUNTRYCODE)]
		private string CountryCode_
		{
			get { return countryCode; }
			set { countryCode = value; }
		}

		[ProtoMember(TAG_TERRITORYCODE, Name = FLD_TERRITORYCODE)]
		private string TerritoryCode_
		{
			get { return territoryCode; }
			set { territoryCode = value; }
		}

		[ProtoMember(TAG_IDENTITYCODE, Name = FLD_IDENTITYCODE)]
		private string IdentityCode_
		{
			get { return identityCode; }
			set { identityCode = value; }
		}

		[ProtoMember(TAG_NAME, Name = FLD_NAME)]
		private string Name_
		{
			get { return name; }
			set { name = value; }
		}
		#endregion Methods
	}
}
