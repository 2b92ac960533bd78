/*
 * Remote contract that RemotingUtil looks up among registered well-known client types.
 */
namespace Elledor.App.Command.Remoting {
	public interface ISignaler {
		void Signal();

		CommandIncident GetCommandIncident();
	}
}
