/*
 * A WCF client for the event service extension contract: each constructor passes its endpoint
 * settings to ClientBase, and the one operation forwards to the channel that ClientBase builds
 * from those settings.
 */
using System.Threading.Tasks;
using JALNOBEX.Common.Events;

namespace JALNOBEX.Onvif.Contract.Events
{
    #pragma warning disable 1591

    public class EventClientEx : System.ServiceModel.ClientBase<IEventServiceExtension>, IEventServiceExtension
    {
        public EventClientEx()
        {
        }

        public EventClientEx(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public EventClientEx(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public EventClientEx(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Binding and address come from code here, so no configuration file entry is needed.
        /// </summary>
        public EventClientEx(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        public Task<SourcesEventTypes[]> GetSourcesEventOptionsAsync()
        {
            // No error handling is added here, so a fault from the device reaches the caller
            // through this call or its task.
            return Channel.GetSourcesEventOptionsAsync();
        }
    }

    #pragma warning restore 1591
}
