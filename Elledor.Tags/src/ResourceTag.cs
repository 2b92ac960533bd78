/*
 * Defines the resource hierarchy. ResourceTag holds identity, category, organization and NIMS
 * type; QualifiedResourceTag adds qualifications; TeamTag adds people and equipment with an
 * optional leader. Membership runs through the nested ResourceList, which keeps each resource's
 * Team pointing at the one team that holds it. A resource with no organization or category of its
 * own inherits them through Team. The protected underscore accessors give the serialized forms and
 * drop values that would only repeat what is inherited.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Elledor.Tags.Validation;

namespace Elledor.Tags
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
	public abstract class ResourceTag : Tag, IOrganizationalTag
	{
		/// <summary>
		/// A team's member list that keeps Team in step: every add, insert or index set attaches
		/// the item to the owning team, and every removal sets its Team to null. Team has a private
		/// setter, which this nested class can reach but outside code cannot.
		/// </summary>
		internal sealed class ResourceList<T> : IList<T>, IValidatable where T : ResourceTag
		{
			private readonly TeamTag team;
			private List<T> resources;

			public ResourceList( TeamTag team )
				: this( team, 10 )
			{
			}
			public ResourceList( TeamTag team, int capacity )
			{
				if( team == null )
					throw new ArgumentNullException( "team" );

				this.team = team;
				resources = new List<T>( capacity );
			}
			/// <summary>
			/// Adopts the given resources themselves, not copies, so each is taken out of the team
			/// it was in. An ICollection source presizes the list from its Count.
			/// </summary>
			public ResourceList( TeamTag team, IEnumerable<T> source )
			{
				if( team == null )
					throw new ArgumentNullException( "team" );

				this.team = team;

				if( source == null )
					resources = new List<T>();
				else
				{
					if( source is ICollection<T> )
						resources = new List<T>( ((ICollection<T>)source).Count );
					else
						resources = new List<T>();

					foreach( T resource in source )
						AddResource( resource );
				}
			}
			/// <summary>
			/// Clones every member rather than moving it, so the source team keeps its own. A clone
			/// has no Team, so AddResource has nothing to detach. Passing a ResourceList selects
			/// this overload over the IEnumerable one.
			/// </summary>
			public ResourceList( TeamTag team, ResourceList<T> source )
			{
				if( team == null )
					throw new ArgumentNullException( "team" );

				this.team = team;

				if( source == null || source.Count < 1 )
					resources = new List<T>();
				else
				{
					resources = new List<T>( source.Count );
					foreach( T resource in source )
						AddResource( (T)resource.Clone() );
				}
			}

			/// <summary>
			/// Concatenates each member's errors in list order; an empty list gives an empty
			/// collection.
			/// </summary>
			public ICollection<ValidationError> Validate()
			{
				var errors = new LinkedList<ValidationError>();
				foreach( T resource in resources )
					foreach( var error in resource.Validate() )
						errors.AddLast( error );
				return errors;
			}

			public void AddRange( IEnumerable<T> source )
			{
				if( source is ICollection<T> )
				{
					var newCount = ((ICollection<T>)source).Count + resources.Count;
					// Sets the capacity to the exact size only when the shortfall is less than
					// half the current capacity. With capacity 10 and 8 held, adding 4 sets it to
					// 12; adding 10 (need 18, short 8) is left to List's own growth.
					if( resources.Capacity < newCount && newCount - resources.Capacity < resources.Capacity / 2 )
						resources.Capacity = newCount;
				}
				foreach( T resource in source )
					AddResource( resource );
			}
			private void AddResource( T resource )
			{
				// The old team's Remove sets Team to null, so Team is assigned only after that,
				// which keeps a resource in one team at a time.
				if( resource.Team != null )
					resource.Team.RemoveResource( resource );
				resources.Add( resource );
				resource.Team = team;
			}

			#region ICollection<T> Members

			public int Count
			{
				get { return resources.Count; }
			}
			public void Add( T resource )
			{
				if( resource == null )
					throw new ArgumentNullException();
				// Null throws; a resource already in this list stays where it is, so adding it
				// twice does nothing.
				if( !resources.Contains( resource ) )
					AddResource( resource );
			}
			/// <summary>
			/// Detaches every member before emptying so none keeps a stale Team. Clearing the
			/// team's people list also drops HasLeader.
			/// </summary>
			public void Clear()
			{
				foreach( ResourceTag resource in resources )
					resource.Team = null;

				resources.Clear();
				// The cast to object makes this a reference comparison, so only the team's own
				// people list matches.
				if( (object)team.People == this )
					team.HasLeader = false;
			}
			bool ICollection<T>.Contains( T resource )
			{
				return
					resource != null &&
					resources.Contains( resource );
			}
			void ICollection<T>.CopyTo( T[] array, int arrayIndex )
			{
				resources.CopyTo( array, arrayIndex );
			}
			bool ICollection<T>.IsReadOnly
			{
				get { return false; }
			}
			public bool Remove( T resource )
			{
				if( resource == null )
					return false;

				// IndexOf uses List equality and the first match is removed; a missing or null
				// resource returns false with no change.
				var index = resources.IndexOf( resource );
				if( index < 0 )
					return false;

				var removed = resources[index];
				resources.RemoveAt( index );
				removed.Team = null;

				// Leader reads position 0, so removing that entry drops HasLeader.
				if( index == 0 && team.HasLeader )
					team.HasLeader = false;

				return true;
			}

			#endregion

			#region IList<T> Members

			public T this[int index]
			{
				get { return resources[index]; }
				set
				{
					if( value == null )
						throw new ArgumentNullException();

					// The replaced member is detached first. The new one is then taken out of its
					// old team before it is stored and attached.
					var current = resources[index];
					if( current != null )
						current.Team = null;

					if( value.Team != null )
						value.Team.RemoveResource( value );

					resources[index] = value;
					value.Team = team;
				}
			}
			public int IndexOf( T resource )
			{
				if( resource == null )
					return -1;
				return resources.IndexOf( resource );
			}
			public void Insert( int index, T resource )
			{
				if( resource == null )
					throw new ArgumentNullException( "resource" );
				if( resource.Team != null )
					resource.Team.RemoveResource( resource );
				resources.Insert( index, resource );
				resource.Team = team;
			}
			public void RemoveAt( int index )
			{
				var resource = resources[index];
				resources.RemoveAt( index );
				resource.Team = null;

				if( index == 0 && team.HasLeader )
					team.HasLeader = false;
			}

			#endregion

			#region IEnumerable<T> Members

			IEnumerator<T> IEnumerable<T>.GetEnumerator()
			{
				// Returns the List's own enumerator, so adding or removing members while
				// enumerating, for example calling RemoveResource inside a foreach over People,
				// throws InvalidOperationException.
				return resources.GetEnumerator();
			}

			#endregion

			#region IEnumerable Members

			IEnumerator IEnumerable.GetEnumerator()
			{
				return resources.GetEnumerator();
			}

			#endregion
		}

		protected const string FLD_RESOURCETYPE = "ResourceType";
		protected const string FLD_UID = "UID";

		private ResourceCategory category;
		private string identityCode;
		private Organization organization;
		private NIMSType resourceType;
		private UniqueID uid;
		/// <summary>
		/// Set only by ResourceList, which keeps it equal to the team whose list holds this
		/// resource.
		/// </summary>
		private TeamTag team;

		protected ResourceTag()
		{
		}
		/// <summary>
		/// Copies everything except team, so a copy belongs to no team until a list adopts it.
		/// </summary>
		protected ResourceTag( ResourceTag resource )
			: base( resource )
		{
			category = resource.category;
			identityCode = resource.identityCode;
			organization = resource.organization;
			resourceType = resource.resourceType;
			uid = resource.uid;
		}

		protected override FieldCollection GetFields()
		{
			var fields = base.GetFields();
			fields.Add( new Field<ResourceCategory>( FLD_CATEGORY ) { Value = category } );
			fields.Add( new Field<Organization>( FLD_ORGANIZATION ) { Value = organization } );
			fields.Add( new Field<NIMSType>( FLD_RESOURCETYPE ) { Value = resourceType } );
			fields.Add( new Field<UniqueID>( FLD_UID ) { Value = uid } );
			return fields;
		}

		#region IDTag Members

		public bool IsCategoryInherited
		{
			get { return this.category == ResourceCategory.None; }
		}
		public ResourceCategory Category
		{
			// A stored None means inherit: the organization's category is used, and that
			// organization may itself come from the team. With no organization, None is returned.
			get { return category == ResourceCategory.None && this.Organization != null ? this.Organization.Category : category; }
			set { category = value; }
		}

		/// <summary>
		/// Gets or sets the unique identity code for this resource.
		/// </summary>
		/// <value>The Identity Code.</value>
		public string IdentityCode
		{
			get { return identityCode; }
			set { identityCode = value.ParseIdentifier(); }
		}

		public bool IsOrgInherited
		{
			get { return this.team != null && this.organization == null; }
		}
		public Organization Organization
		{
			// Own organization first, then the team's, which may itself be inherited from that
			// team's team; null when neither exists.
			get { return this.organization != null ? this.organization : this.team != null ? this.team.Organization : null; }
			set { this.organization = value; }
		}

		public NIMSType ResourceType
		{
			get { return resourceType; }
			set { resourceType = value; }
		}

		public TeamTag Team
		{
			get { return this.team; }
			private set { this.team = value; }
		}

		public override string ToString()
		{
			var typeName = GetType().Name;
			var code = this.identityCode ?? string.Empty;
			// For example, a Crew with code A1 gives "Crew A1", and a null code gives "Crew " with
			// a trailing space. The capacity is both lengths plus one for the space.
			return new StringBuilder( typeName.Length + code.Length + 1 ).Append( typeName ).Append( ' ' ).Append( code ).ToString();
		}
		protected virtual byte[] UID_
		{
			// UniqueID.Empty is written as null so no value is serialized, and a null read back
			// becomes Empty again.
			get { return uid == UniqueID.Empty ? null : (byte[])uid; }
			set { uid = value == null ? UniqueID.Empty : (UniqueID)value; }
		}

		public UniqueID UID
		{
			get { return uid; }
			set { uid = value; }
		}

		#endregion

		protected virtual int Category_
		{
			get
			{
				// Writes 0 instead of the category when it only repeats the current organization's
				// category, own or inherited; otherwise the stored value is written as an int.
				var organization = this.Organization;
				return
					category != ResourceCategory.None &&
					organization != null &&
					organization.Category == category
				? 0
				: (int)category;
			}
			set { category = (ResourceCategory)value; }
		}
		protected virtual string IdentityCode_
		{
			get { return identityCode; }
			set { identityCode = value; }
		}
		protected virtual Organization Organization_
		{
			get
			{
				// An own organization is written when this is a top-level tag, when there is no
				// team, or when it differs from the team's. It is omitted only when it just
				// repeats the team's.
				if( this.organization != null )
					return
						IsTopLevelTag || this.team == null || this.team.Organization != this.organization
						? this.organization
						: null;
				// With no own organization, a top-level tag in a team writes the team's
				// organization, so the inherited value goes out with this tag; otherwise nothing
				// is written.
				return IsTopLevelTag && this.team != null ? this.team.Organization : null;
			}
			set
			{
				this.organization = value;
			}
		}
		protected virtual int ResourceType_
		{
			get { return (int)resourceType; }
			set { resourceType = (NIMSType)value; }
		}

		public abstract NIMSKind Kind
		{
			get;
			set;
		}
	}
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes" )]
	public abstract class QualifiedResourceTag : ResourceTag, IQualifiedTag
	{
		protected const string FLD_QUALIFICATIONS = "Qualifications";

		private readonly List<Qualification> qualifications;

		public QualifiedResourceTag()
		{
			this.qualifications = new List<Qualification>();
		}
		public QualifiedResourceTag( QualifiedResourceTag resource )
			: base( resource )
		{
			// The deep copy drops null entries and qualifications with no metrics, so the copy may
			// hold fewer than the source.
			var otherQualifications = resource.qualifications;
			this.qualifications = new List<Qualification>( otherQualifications.Count );
			foreach( var qual in otherQualifications )
				if( qual != null && qual.Metrics.Count > 0 )
					this.qualifications.Add( new Qualification( qual ) );
		}

		protected override FieldCollection GetFields()
		{
			var fields = base.GetFields();
			fields.Add( new Field<List<Qualification>>( FLD_QUALIFICATIONS ) { Value = qualifications } );
			return fields;
		}

		#region IQualifiedTag Members

		public ICollection<Qualification> Qualifications
		{
			get { return this.qualifications; }
		}

		#endregion
	}
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes" )]
	public abstract class TeamTag : QualifiedResourceTag, ITeamTag
	{
		protected const string FLD_EQUIPMENT = "Equipment";
		protected const string FLD_NAME = "Name";
		protected const string FLD_PEOPLE = "People";
		protected const string FLD_HASLEADER = "HasLeader";
		protected const string FLD_SUBKIND = "SubKind";
		protected const string FLD_DESIGNATION = "Designation";

		/// <summary>
		/// These serve as the upper length bounds of the SubKind and Designation StringField
		/// entries in GetFields.
		/// </summary>
		protected const int MAXL_SUBKIND = 25;
		protected const int MAXL_DESIGNATION = 25;

		private readonly ResourceList<Personnel> people;
		private readonly ResourceList<Equipment> equipment;
		private string name;
		private bool hasLeader;
		private string subKind;
		private string designation;

		protected TeamTag()
		{
			equipment = new ResourceList<Equipment>( this );
			people = new ResourceList<Personnel>( this );
		}
		protected TeamTag( TeamTag team )
			: base( team )
		{
			// The ResourceList copies clone members in order, so the leader stays at index 0 and
			// the copied hasLeader still matches.
			equipment = new ResourceList<Equipment>( this, team.equipment );
			people = new ResourceList<Personnel>( this, team.people );
			this.name = team.name;
			this.hasLeader = team.hasLeader;
			this.designation = team.designation;
			this.subKind = team.subKind;
		}

		public virtual void AddResource( ResourceTag resource )
		{
			// Equipment is tried before Personnel, and any other kind throws
			// NotSupportedException; Company handles Crew before calling this.
			var equip = resource as Equipment;
			if( equip != null )
				equipment.Add( equip );
			else
			{
				var personnel = resource as Personnel;
				if( personnel != null )
					people.Add( personnel );
				else
					throw new System.NotSupportedException();
			}
		}
		protected override FieldCollection GetFields()
		{
			var fields = base.GetFields();
			fields.Add( new StringField( FLD_IDENTITYCODE, 0, 50, true ) { Value = IdentityCode } );
			fields.Add( new StringField( FLD_NAME, 0, 50 ) { Value = name } );
			fields.Add( new Field<ResourceList<Equipment>>( FLD_EQUIPMENT ) { Value = equipment } );
			fields.Add( new Field<ResourceList<Personnel>>( FLD_PEOPLE ) { Value = people } );
			fields.Add( new Field<bool>( FLD_HASLEADER ) { Value = hasLeader } );
			fields.Add( new StringField( FLD_SUBKIND, 0, MAXL_SUBKIND ) { Value = subKind } );
			fields.Add( new StringField( FLD_DESIGNATION, 0, MAXL_DESIGNATION ) { Value = designation } );
			return fields;
		}

		/// <summary>
		/// Internal so ResourceList can clear it when the first member leaves or the people list is
		/// cleared.
		/// </summary>
		internal bool HasLeader
		{
			get { return this.hasLeader; }
			set { this.hasLeader = value; }
		}

		#region Overrides
		
		public override NIMSKind Kind
		{
			get { return NIMSKind.Teams; }
			set { /* pass */ }
		}
		
		#endregion

		public virtual bool RemoveResource( ResourceTag resource )
		{
			// Null or unsupported kinds return false instead of throwing, unlike AddResource.
			var equip = resource as Equipment;
			if( equip != null )
				return equipment.Remove( equip );
			else
				return resource is Personnel && people.Remove( (Personnel)resource );
		}
		
		#region ITeamTag Members

		public ICollection<Equipment> Equipment
		{
			get { return equipment; }
			set
			{
				// Clear detaches the old members, and the new ones are then moved from whatever
				// team held them.
				equipment.Clear();
				equipment.AddRange( value );
			}
		}

		public Personnel Leader
		{
			// Only people[0] can be the leader, and only while hasLeader is set.
			get { return this.hasLeader && people.Count > 0 ? people[0] : null; }
			set
			{
				// Null only clears the flag; the former leader stays in People.
				if( value == null )
					this.hasLeader = false;
				else
				{
					var index = people.IndexOf( value );
					// Example: with people [A, B, C], setting Leader = C finds index 2, removes C
					// and reinserts it at 0, giving [C, A, B]. Removing at index 2 leaves
					// hasLeader alone. A person from outside (index -1) is taken from their old
					// team and inserted at 0.
					if( index != 0 )
					{
						if( index > 0 )
							people.RemoveAt( index );
						people.Insert( 0, value );
					}
					this.hasLeader = true;
				}
			}
		}

		public string Name
		{
			// Falls back to IdentityCode while no name is set.
			get { return name ?? IdentityCode; }
			set { name = value.ParseIdentifier(); }
		}

		public IList<Personnel> People
		{
			get { return this.people; }
			set
			{
				// Clear also drops HasLeader, so after assigning People there is no leader until
				// Leader is set.
				people.Clear();
				people.AddRange( value );
			}
		}

		public string Designation
		{
			get { return designation; }
			set { designation = value.ParseIdentifier(); }
		}

		public string SubKind
		{
			get { return subKind; }
			set { subKind = value.ParseIdentifier(); }
		}

		#endregion

		/// <summary>
		/// Raw accessors for serialization: they bypass ParseIdentifier, and subclasses override
		/// them only to attach ProtoMember attributes.
		/// </summary>
		protected virtual bool HasLeader_
		{
			get { return this.hasLeader; }
			set { this.hasLeader = value; }
		}
		protected virtual string Name_
		{
			get { return name; }
			set { name = value; }
		}
		protected virtual string SubKind_
		{
			get { return subKind; }
			set { subKind = value; }
		}
		protected virtual string Designation_
		{
			get { return designation; }
			set { designation = value; }
		}
	}
}
