// The service contract of Services.svc. Its namespace and the bare SOAP actions are the ones the clients
// (015 ElledorMessage, 036 CommandServer) post.
namespace Elledor.Web.CommandServer
{
    using System.ServiceModel;

    [ServiceContract(Namespace = "urn:example-vendor:services")]
    public interface IServices
    {
        [OperationContract(Action = "Send", ReplyAction = "*")]
        ElledorMessageOutput Send(ElledorMessageInput inputMsg);

        [OperationContract(Action = "Receive", ReplyAction = "*")]
        ElledorMessageOutput Receive(ElledorMessageInput inputMsg);

        [OperationContract(Action = "Notify", ReplyAction = "*")]
        ElledorMessageOutput Notify(ElledorMessageInput inputMsg);
    }
}
