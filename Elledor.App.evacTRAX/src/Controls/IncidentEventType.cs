/*
 * Three incident event kinds: the incident changed, started or ended.
 */
namespace Elledor.App.evacTRAX.Controls
{
	public enum IncidentEventType
	{
		IncidentChanged,
		IncidentStarted,
		IncidentEnded
	}
}
