using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using JALNOBEX.Common.Types;

namespace JALNOBEX.WCF.Common.UsernameToken
{
    /// <summary>
    /// Client endpoint behavior that adds a WS-Security UsernameToken header (password digest,
    /// created at the device's clock) to every request through a client message inspector, so
    /// the token goes on the wire without WCF message security.
    /// </summary>
    public class UsernameClientCredentials : IEndpointBehavior, IClientMessageInspector
    {
        private readonly UsernameInfo usernameInfo;
        private readonly bool includeTimestamp;

        public UsernameClientCredentials(UsernameInfo usernameInfo)
            : this(usernameInfo, false)
        {
        }

        public UsernameClientCredentials(UsernameInfo usernameInfo, bool includeTimestamp)
        {
            this.usernameInfo = usernameInfo;
            this.includeTimestamp = includeTimestamp;
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(this);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            request.Headers.Add(new UsernameTokenHeader(this.usernameInfo.Username, this.usernameInfo.Password,
                DateTime.UtcNow + this.usernameInfo.TimeDelta, this.includeTimestamp));
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }
    }
}
