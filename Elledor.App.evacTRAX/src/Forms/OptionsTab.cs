/*
 * Five options tabs: servers, organization, scanner, printers and time.
 */
namespace Elledor.App.evacTRAX.Forms
{
	public enum OptionsTab
	{
		Servers,
		Organization,
		Scanner,
		Printers,
		Time,
	}
}
