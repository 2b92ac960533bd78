/*
 * Lists the five evacuee summary fields a comparer can sort by.
 */
namespace Elledor.App.evacTRAX.Controls
{
	public enum EvacueeSummaryComparerColumn
	{
		LastName,
		FirstName,
		Location,
		Class,
		IdentityCode,
	}
}
