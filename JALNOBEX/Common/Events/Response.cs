/*
 * Abstract base for messages sent to notification clients. Each subclass fixes its Type, and
 * ToString renders the whole object as JSON. The constants hold shared error texts, and each
 * instance resolves the notifications logger in its constructor.
 */
using JALNOBEX.Common.Extentions;
using Newtonsoft.Json;
using JALNOBEX.Log;

namespace JALNOBEX.Common.Events
{
    public abstract class Response
    {
        public const string BAD_MESSAGE_FORMAT = "Message is in an incorrect json format.";
        public const string MESSAGE_TYPE_NOT_SUPPORTED = "Message type is not supported.";
        public const string UNKNOWN_SERVER_ERROR = "Unknown server error.";
        public const string FORCIBLY_CLOSED_REGISTER_TIMEOUT = "The web-socket was forcibly closed by the server. A 'Register' request did not arrive after a period of time.";
        
        public abstract ResponseType Type { get; }
        protected ILogger Logger { get; private set; }

        public Response()
        {
            Logger = TenantLocator.ResolveLog(@"AppServer.Notifications");
        }
        
        public override string ToString()
        {
            return this.ToJson();
        }
    }
}
