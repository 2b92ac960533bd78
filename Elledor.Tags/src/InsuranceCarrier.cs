using System;

using ProtoBuf;
using ProtoBuf.Meta;

using Elledor.Tags.IO;

namespace Elledor.Tags
{
	/// <summary>
	/// Represents information about the insurance carrier
	/// </summary>
	[ProtoContract]
	public sealed class InsuranceCarrier : ICloneable
	{
		#region Fields (2)

		private const int TAG_NAME          = 1;
		private const int TAG_POLICYNUMBER  = 2;

		private string name;
		private string policyNumber;

		#endregion Fields

		#region Constructors (2)

		/// <summary>
		/// Initializes a new instance of the <see cref="InsuranceCarrier"/> class.
		/// </summary>
		public InsuranceCarrier()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="InsuranceCarrier"/> class.
		/// </summary>
		/// <param name="other">The insurance carrier from which values are to be copied</param>
		public InsuranceCarrier(InsuranceCarrier other)
		{
			this.name = other.name;
			this.policyNumber = other.policyNumber;
		}

		#endregion Constructors

		#region Methods (1)

		/// <summary>
		/// Implemented explicitly, so Clone can only be called through an ICloneable reference.
		/// </summary>
		object ICloneable.Clone()
		{
			return new InsuranceCarrier(this);
		}

		#endregion Methods

		#region Properties (2)

		/// <summary>
		/// Gets or sets the name of the insurance carrier.
		/// </summary>
		/// <value>The name of the insurance carrier.</value>
		[ProtoMember(TAG_NAME)]
		public string Name
		{
			get { return name; }
			// The setter normalizes through ParseIdentifier, and because [ProtoMember] is on this
			// property, deserialized values are normalized in the same way.
			set { name = StringExtensions.ParseIdentifier(value); }
		}

		/// <summary>
		/// Gets or sets the policy number for the insurance carrier.
		/// </summary>
		/// <value>The policy number.</value>
		[ProtoMember(TAG_POLICYNUMBER)]
		public string PolicyNumber
		{
			get { return policyNumber; }
			set { policyNumber = StringExtensions.ParseIdentifier(value); }
		}

		#endregion Properties
	}
}
