namespace Elledor.Tags
{
	using System;
	using System.Collections.Generic;

	#region Interface: ITeamTag

	/// <summary>
	/// Defines the common properties of a tag containing team resources.
	/// </summary>
	public interface ITeamTag
	{
		/// <summary>
		/// Gets or sets the equipment.
		/// </summary>
		/// <value>
		/// The equipment.
		/// </value>
		ICollection<Equipment> Equipment { get; set; }

		/// <summary>
		/// Gets or sets the team's leader tag.
		/// </summary>
		/// <value>
		/// The leader.
		/// </value>
		Personnel Leader { get; set; }

		/// <summary>
		/// Gets or sets the people making up the team.
		/// </summary>
		/// <value>
		/// The people.
		/// </value>
		IList<Personnel> People { get; set; }
	}

	#endregion

	#region Interface: ICompanyTag

	/// <summary>
	/// Defines the common properties of a tag possessing crew subteam.
	/// </summary>
	public interface ICompanyTag : ITeamTag
	{
		/// <summary>
		/// Gets the crews.
		/// </summary>
		/// <value>
		/// The crews.
		/// </value>
		ICollection<Crew> Crews { get; }
	}

	#endregion

	#region Interface: IOrganizationalTag

	/// <summary>
	/// Defines the properties of a tag that may report an Organization.
	/// </summary>
	public interface IOrganizationalTag
	{
		/// <summary>
		/// Gets or sets the identity code.
		/// </summary>
		/// <value>
		/// The identity code.
		/// </value>
		string IdentityCode { get; set; }

		/// <summary>
		/// Gets or sets the organization.
		/// </summary>
		/// <value>
		/// The organization.
		/// </value>
		Organization Organization { get; set; }
	}

	#endregion

	#region Interface: IPersonTag

	/// <summary>
	/// Defines an object representing an individual person.
	/// </summary>
	public interface IPersonTag
	{
		/// <summary>
		/// Gets or sets the birth date.
		/// </summary>
		/// <value>
		/// The birth date.
		/// </value>
		DateTime? BirthDate { get; set; }

		/// <summary>
		/// Gets or sets the first name.
		/// </summary>
		/// <value>
		/// The first name.
		/// </value>
		string FirstName { get; set; }

		/// <summary>
		/// Gets or sets the identity code.
		/// </summary>
		/// <value>
		/// The identity code.
		/// </value>
		string IdentityCode { get; set; }

		/// <summary>
		/// Gets or sets the last name.
		/// </summary>
		/// <value>
		/// The last name.
		/// </value>
		string LastName { get; set; }
	}

	#endregion

	#region Interface: IQualifiedTag

	/// <summary>
	/// Defines an object that represents the typed qualifications metrics available.
	/// </summary>
	public interface IQualifiedTag
	{
		/// <summary>
		/// Gets the qualifications.
		/// </summary>
		/// <value>
		/// The qualifications.
		/// </value>
		ICollection<Qualification> Qualifications { get; }
	}

	#endregion
}
