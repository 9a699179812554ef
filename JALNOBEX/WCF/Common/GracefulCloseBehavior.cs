using System;
using System.Collections.Concurrent;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;

namespace JALNOBEX.WCF.Common
{
    /// <summary>
    /// Client endpoint behavior for Mono, whose channel Close aborts the requests still waiting
    /// for their reply, where .NET lets them finish first: Close waits, up to the binding's send
    /// time-out, until the requests sent from other threads are answered. Under Mono a request
    /// runs on the thread that sends it (see TaskOperationsBehavior), so each is kept under its
    /// thread; a request that failed without a reply stays kept until that thread sends again.
    /// </summary>
    public class GracefulCloseBehavior : IEndpointBehavior, IClientMessageInspector
    {
        private readonly ConcurrentDictionary<int, bool> waiting = new ConcurrentDictionary<int, bool>();
        private TimeSpan timeout;
        private int closingHooked;

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            this.timeout = endpoint.Binding.SendTimeout;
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
            if (Interlocked.Exchange(ref this.closingHooked, 1) == 0)
            {
                channel.Closing += (sender, e) => SpinWait.SpinUntil(
                    () => this.waiting.Keys.All(id => id == Thread.CurrentThread.ManagedThreadId), this.timeout);
            }
            this.waiting[Thread.CurrentThread.ManagedThreadId] = true;
            return Thread.CurrentThread.ManagedThreadId;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            this.waiting.TryRemove((int)correlationState, out _);
        }
    }
}
