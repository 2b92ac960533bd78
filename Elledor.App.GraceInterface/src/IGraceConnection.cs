using System.Linq;
using System.ServiceModel;

namespace Elledor.App.GraceInterface {
	/// <summary>
	/// Represents the interface from client to server
	/// </summary>
	[ServiceContract(CallbackContract = typeof(ICallbacks))]
	public interface IGraceConnection {
		/// <summary>
		/// To be called initially by a client
		/// </summary>
		[OperationContract]
		void Init();

		/// <summary>
		/// Called periodically so the service knows the client is still alive
		/// </summary>
		[OperationContract]
		void KeepAlive();

		/// <summary>
		/// Sends a message over the wire
		/// </summary>
		[OperationContract]
		void Send(string message);
	}
}
