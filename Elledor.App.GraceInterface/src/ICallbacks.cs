using System.Linq;
using System.ServiceModel;

namespace Elledor.App.GraceInterface {
	/// <summary>
	/// Represents the IoC interface from server to client
	/// </summary>
	public interface ICallbacks {
		/// <summary>
		/// Called when a device's state changes
		/// </summary>
		// One-way: Mono's duplex server hands a callback's reply to its own dispatcher, so a two-way callback never completes.
		[OperationContract(IsOneWay = true)]
		void DeviceStateChanged(string state);
		/// <summary>
		/// Called when a broadcast message has been sent to the clients
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void BroadcastMessage(string message);
	}
}
