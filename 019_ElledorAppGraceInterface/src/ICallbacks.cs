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
		[OperationContract]
		void DeviceStateChanged(string state);
		/// <summary>
		/// Called when a broadcast message has been sent to the clients
		/// </summary>
		[OperationContract]
		void BroadcastMessage(string message);
	}
}
