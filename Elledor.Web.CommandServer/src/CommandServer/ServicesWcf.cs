/*
 * Exposes three operations, Send, Receive and Notify. Each takes a single string body, hands it to
 * a new MessageHandler and returns that handler's string result in a reply message contract.
 */
namespace Elledor.Web.CommandServer
{
	using Elledor.Web.Common;
    using System.ServiceModel;
    using System.Web.Services;

    /// <summary>
    /// With IsWrapped false, the one body member is the whole SOAP body, with no operation wrapper
    /// element around it.
    /// </summary>
    [MessageContractAttribute(IsWrapped = false)]
    public class ElledorMessageInput
    {
        [MessageBodyMemberAttribute]
        public string input;
    }

    [MessageContractAttribute(IsWrapped = false)]
    public class ElledorMessageOutput
    {
        [MessageBodyMemberAttribute]
        public string output;
    }

    public class ServicesWcf : WebService, IServices
    {
        /// <summary>
        /// A new MessageHandler is created for each call, so no handler state is kept between
        /// requests.
        /// </summary>
        public ElledorMessageOutput Send(ElledorMessageInput inputMsg)
        {
            MessageHandler mh = new MessageHandler();
            ElledorMessageOutput output = new ElledorMessageOutput();
            output.output = mh.SendMessageHandler(inputMsg.input);
            return output;
        }

        public ElledorMessageOutput Receive(ElledorMessageInput inputMsg)
        {
            MessageHandler mh = new MessageHandler();
            ElledorMessageOutput output = new ElledorMessageOutput();
            output.output = mh.ReceiveMessageHandler(inputMsg.input);
            return output;
        }

        public ElledorMessageOutput Notify(ElledorMessageInput inputMsg)
        {
            MessageHandler mh = new MessageHandler();
            ElledorMessageOutput output = new ElledorMessageOutput();
            output.output = mh.NotifyMessageHandler(inputMsg.input);
            return output;
        }
    }
}
