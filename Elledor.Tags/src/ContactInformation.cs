/*
 * Holds a contact's name and its phone numbers in insertion order; it is serialized with
 * protobuf-net and deep-copied through the copy constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace Elledor.Tags
{
	[ProtoContract]
	public sealed class ContactInformation : ICloneable
	{
		private const int TAG_NAME = 1;
		private const int TAG_NUMBERS = 2;

		private string name;
		private readonly ICollection<PhoneNumberInformation> numbers;

		#region Constructors

		public ContactInformation()
		{
			numbers = new LinkedList<PhoneNumberInformation>();
		}
		public ContactInformation( ContactInformation other )
		{
			this.name = other.name;
			// Each entry is copied with PhoneNumberInformation's copy constructor, so editing the
			// clone's numbers leaves the original untouched.
			this.numbers = new LinkedList<PhoneNumberInformation>( from n in other.numbers select new PhoneNumberInformation( n ) );
		}

		#endregion

		#region Methods

		public PhoneNumberInformation AddNumber( PhoneNumber number, PhoneNumberClass numberClass )
		{
			// A null number adds nothing and returns null. Otherwise the new entry goes at the end
			// of the list and is returned so the caller can adjust it.
			if( number != null )
			{
				var info = new PhoneNumberInformation { Number = number, NumberClass = numberClass };
				numbers.Add( info );
				return info;
			}
			return null;
		}

		#endregion

		#region Tags

		#region ICloneable Members

		object ICloneable.Clone()
		{
			return new ContactInformation( this );
		}

		#endregion

		#region ContactInformation

		/// <summary>
		/// Serialization path: stores the value as read, without the ParseIdentifier step the
		/// public Name setter applies.
		/// </summary>
		[ProtoMember( 1, Name = "Name" )]
		private string Name_
		{
			get { return name; }
			set { name = value; }
		}
		public string Name
		{
			get { return this.name; }
			set { this.name = value.ParseIdentifier(); }
		}
		[ProtoMember( 2 )]
		public ICollection<PhoneNumberInformation> Numbers
		{
			get { return numbers; }
		}

		#endregion

		public PhoneNumber PrimaryNumber
		{
			get
			{
				// Returns the number of the first entry in insertion order, or null when no
				// numbers exist.
				return (
					from n in numbers
					select n.Number
				).FirstOrDefault();
			}
		}

		#endregion

		#region ToString

		public override string ToString()
		{
			return name ?? string.Empty;
		}

		#endregion
	}
}
