/*
 * Enumerates four evacuee information tabs: evacuee, track, miscellaneous and family.
 */
namespace Elledor.App.evacTRAX.Controls
{
	public enum EvacueeInfoTab
	{
		Evacuee,
		Track,
		Miscellaneous,
		Family
	}
}
