namespace Elledor.Tags.Parsing
{
	using Elledor.Common.ReadParsing;

	/// <summary>
	/// Defines a destination object that has returned data to be parsed from an assignment tag.
	/// </summary>
	public interface IElledorScanAssignmentTag : IReadParserEventDestination
	{
		/// <summary>
		/// Postback handler for <see cref="ScanAssignmentFactory&lt;TTag,TFactory&gt;"/> objects.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Elledor.Common.ReadParsing.ParserScanEventArgs&lt;T&gt;"/> instance containing the event data.</param>
		void ElledorScanAssignment(object sender, ParserScanEventArgs<Assignment> e);
	}

	/// <summary>
	/// Defines a destination object that has returned data to be parsed from a company tag.
	/// </summary>
	public interface IElledorScanCompanyTag : IReadParserEventDestination
	{
		/// <summary>
		/// Postback handler for <see cref="ScanCompanyFactory{TTag,TFactory}"/> objects.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Elledor.Common.ReadParsing.ParserScanEventArgs&lt;T&gt;"/> instance containing the event data.</param>
		void ElledorScanCompanyTag(object sender, ParserScanEventArgs<Company> e);
	}

	/// <summary>
	/// Defines a destination object that has returned data to be parsed from a crew tag.
	/// </summary>
	public interface IElledorScanCrewTag : IReadParserEventDestination
	{
		/// <summary>
		/// Postback handler for <see cref="ScanCrewFactory&lt;TTag,TFactory&gt;"/> objects.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Elledor.Common.ReadParsing.ParserScanEventArgs&lt;T&gt;"/> instance containing the event data.</param>
		void ElledorScanCrewTag(object sender, ParserScanEventArgs<Crew> e);
	}

	/// <summary>
	/// Defines a destination object that has returned data to be parsed from an equipment tag.
	/// </summary>
	public interface IElledorScanEquipmentTag : IReadParserEventDestination
	{
		/// <summary>
		/// Postback handler for <see cref="ScanEquipmentFactory&lt;TTag,TFactory&gt;"/> objects.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Elledor.Common.ReadParsing.ParserScanEventArgs&lt;T&gt;"/> instance containing the event data.</param>
		void ElledorScanEquipmentTag(object sender, ParserScanEventArgs<Equipment> e);
	}

	/// <summary>
	/// Defines a destination object that has returned data to be parsed from a medical tag.
	/// </summary>
	public interface IElledorScanMedicalTag : IReadParserEventDestination
	{
		/// <summary>
		/// Postback handler for <see cref="ScanMedicalFactory&lt;TTag,TFactory&gt;"/> objects.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Elledor.Common.ReadParsing.ParserScanEventArgs&lt;T&gt;"/> instance containing the event data.</param>
		void ElledorScanMedical(object sender, ParserScanEventArgs<Medical> e);
	}

	/// <summary>
	/// Defines a destination object that has returned data to be parsed from a personnel tag.
	/// </summary>
	public interface IElledorScanPersonnelTag : IReadParserEventDestination
	{
		/// <summary>
		/// Postback handler for <see cref="ScanPersonnelFactory&lt;TTag,TFactory&gt;"/> objects.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Elledor.Common.ReadParsing.ParserScanEventArgs&lt;T&gt;"/> instance containing the event data.</param>
		void ElledorScanPersonnelTag(object sender, ParserScanEventArgs<Personnel> e);
	}
}
