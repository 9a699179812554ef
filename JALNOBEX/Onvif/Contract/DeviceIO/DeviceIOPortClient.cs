/*
 * Sends device I/O requests to a remote service through a Windows Communication Foundation client
 * proxy. DeviceIOPortClient derives from ClientBase over AsyncDeviceIOPortContract, and each
 * public method forwards its arguments unchanged to base.Channel, returning the channel's task to
 * the caller. No method keeps state of its own. The endpoint, binding and channel lifetime all
 * belong to ClientBase, so the constructor chosen decides where and how every later call is sent.
 */
using System.Threading.Tasks;
using System.ServiceModel;
using System.ServiceModel.Channels;
using JALNOBEX.Onvif.Contract;

namespace JALNOBEX.Onvif.Contract.DeviceIO
{
    /// <summary>
    /// The class is both the ClientBase owner of the channel and an AsyncDeviceIOPortContract
    /// itself, so callers can hold it through the interface type. Nothing is awaited or wrapped
    /// here: completion, results and faults all arrive through the returned tasks.
    /// </summary>
    public class DeviceIOPortClient : System.ServiceModel.ClientBase<JALNOBEX.Onvif.Contract.DeviceIO.AsyncDeviceIOPortContract>, JALNOBEX.Onvif.Contract.DeviceIO.AsyncDeviceIOPortContract
    {
        /// <summary>
        /// The parameterless form leaves ClientBase to find the endpoint and binding for the
        /// contract in the application's configuration.
        /// </summary>
        public DeviceIOPortClient()
        {
        }

        /// <summary>
        /// Picks the configured endpoint entry with this name. Its address and binding come from
        /// configuration.
        /// </summary>
        public DeviceIOPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        /// <summary>
        /// Uses the named endpoint configuration but replaces its address with the given string,
        /// which ClientBase turns into an endpoint address.
        /// </summary>
        public DeviceIOPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Same as the string-address form, but takes a ready EndpointAddress.
        /// </summary>
        public DeviceIOPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Builds the client entirely in code from the given binding and address, with no
        /// configuration lookup.
        /// </summary>
        public DeviceIOPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Returns the device I/O Capabilities object. Its counts default to 0 and
        /// DigitalInputOptions to false when the reply omits those attributes.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.DeviceIO.Capabilities> GetServiceCapabilities()
        {
            // base.Channel is the typed proxy that ClientBase creates for the contract. Each
            // method in this class makes the same single call on it.
            return base.Channel.GetServiceCapabilities();
        }

        /// <summary>
        /// Like most methods here, this takes one request object and returns one response object,
        /// both of which the proxy serializes whole.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetRelayOutputOptionsResponse> GetRelayOutputOptions(JALNOBEX.Onvif.Contract.Types.GetRelayOutputOptionsRequest request)
        {
            return base.Channel.GetRelayOutputOptions(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioSourcesResponse> GetAudioSources(JALNOBEX.Onvif.Contract.Types.GetAudioSourcesRequest request)
        {
            return base.Channel.GetAudioSources(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioOutputsResponse> GetAudioOutputs(JALNOBEX.Onvif.Contract.Types.GetAudioOutputsRequest request)
        {
            return base.Channel.GetAudioOutputs(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoSourcesResponse> GetVideoSources(JALNOBEX.Onvif.Contract.Types.GetVideoSourcesRequest request)
        {
            return base.Channel.GetVideoSources(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoOutputsResponse> GetVideoOutputs(JALNOBEX.Onvif.Contract.Types.GetVideoOutputsRequest request)
        {
            return base.Channel.GetVideoOutputs(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoSourceConfigurationResponse> GetVideoSourceConfiguration(JALNOBEX.Onvif.Contract.Types.GetVideoSourceConfigurationRequest request)
        {
            return base.Channel.GetVideoSourceConfiguration(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoOutputConfigurationResponse> GetVideoOutputConfiguration(JALNOBEX.Onvif.Contract.Types.GetVideoOutputConfigurationRequest request)
        {
            return base.Channel.GetVideoOutputConfiguration(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioSourceConfigurationResponse> GetAudioSourceConfiguration(JALNOBEX.Onvif.Contract.Types.GetAudioSourceConfigurationRequest request)
        {
            return base.Channel.GetAudioSourceConfiguration(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioOutputConfigurationResponse> GetAudioOutputConfiguration(JALNOBEX.Onvif.Contract.Types.GetAudioOutputConfigurationRequest request)
        {
            return base.Channel.GetAudioOutputConfiguration(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetVideoSourceConfigurationResponse> SetVideoSourceConfiguration(JALNOBEX.Onvif.Contract.Types.SetVideoSourceConfigurationRequest request)
        {
            return base.Channel.SetVideoSourceConfiguration(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetVideoOutputConfigurationResponse> SetVideoOutputConfiguration(JALNOBEX.Onvif.Contract.Types.SetVideoOutputConfigurationRequest request)
        {
            return base.Channel.SetVideoOutputConfiguration(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetAudioSourceConfigurationResponse> SetAudioSourceConfiguration(JALNOBEX.Onvif.Contract.Types.SetAudioSourceConfigurationRequest request)
        {
            return base.Channel.SetAudioSourceConfiguration(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetAudioOutputConfigurationResponse> SetAudioOutputConfiguration(JALNOBEX.Onvif.Contract.Types.SetAudioOutputConfigurationRequest request)
        {
            return base.Channel.SetAudioOutputConfiguration(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoSourceConfigurationOptionsResponse> GetVideoSourceConfigurationOptions(JALNOBEX.Onvif.Contract.Types.GetVideoSourceConfigurationOptionsRequest request)
        {
            return base.Channel.GetVideoSourceConfigurationOptions(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetVideoOutputConfigurationOptionsResponse> GetVideoOutputConfigurationOptions(JALNOBEX.Onvif.Contract.Types.GetVideoOutputConfigurationOptionsRequest request)
        {
            return base.Channel.GetVideoOutputConfigurationOptions(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioSourceConfigurationOptionsResponse> GetAudioSourceConfigurationOptions(JALNOBEX.Onvif.Contract.Types.GetAudioSourceConfigurationOptionsRequest request)
        {
            return base.Channel.GetAudioSourceConfigurationOptions(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetAudioOutputConfigurationOptionsResponse> GetAudioOutputConfigurationOptions(JALNOBEX.Onvif.Contract.Types.GetAudioOutputConfigurationOptionsRequest request)
        {
            return base.Channel.GetAudioOutputConfigurationOptions(request);
        }

        /// <summary>
        /// The Request1 and Response1 types are used as they stand. Changing them means keeping
        /// this method and the contract signature the same.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetRelayOutputsResponse1> GetRelayOutputs(JALNOBEX.Onvif.Contract.Types.GetRelayOutputsRequest1 request)
        {
            return base.Channel.GetRelayOutputs(request);
        }

        /// <summary>
        /// Returns a plain Task with no result, so callers learn only whether the call finished or
        /// faulted.
        /// </summary>
        public System.Threading.Tasks.Task SetRelayOutputSettings(JALNOBEX.Onvif.Contract.Types.RelayOutput RelayOutput)
        {
            return base.Channel.SetRelayOutputSettings(RelayOutput);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetRelayOutputStateResponse> SetRelayOutputState(JALNOBEX.Onvif.Contract.Types.SetRelayOutputStateRequest request)
        {
            return base.Channel.SetRelayOutputState(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetDigitalInputsResponse> GetDigitalInputs(JALNOBEX.Onvif.Contract.Types.GetDigitalInputsRequest request)
        {
            return base.Channel.GetDigitalInputs(request);
        }

        /// <summary>
        /// Takes a bare token string instead of a request object. The string goes to the channel
        /// unchanged.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.DigitalInputConfigurationInputOptions> GetDigitalInputConfigurationOptions(string Token)
        {
            return base.Channel.GetDigitalInputConfigurationOptions(Token);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetDigitalInputConfigurationsResponse> SetDigitalInputConfigurations(JALNOBEX.Onvif.Contract.Types.SetDigitalInputConfigurationsRequest request)
        {
            return base.Channel.SetDigitalInputConfigurations(request);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetSerialPortsResponse> GetSerialPorts(JALNOBEX.Onvif.Contract.Types.GetSerialPortsRequest request)
        {
            return base.Channel.GetSerialPorts(request);
        }

        /// <summary>
        /// Takes the serial port token directly and gets back a SerialPortConfiguration rather than
        /// a response wrapper.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SerialPortConfiguration> GetSerialPortConfiguration(string SerialPortToken)
        {
            return base.Channel.GetSerialPortConfiguration(SerialPortToken);
        }

        /// <summary>
        /// Passes both the configuration and the ForcePersistance flag straight through. The
        /// returned Task carries no value.
        /// </summary>
        public System.Threading.Tasks.Task SetSerialPortConfiguration(JALNOBEX.Onvif.Contract.Types.SerialPortConfiguration SerialPortConfiguration, bool ForcePersistance)
        {
            return base.Channel.SetSerialPortConfiguration(SerialPortConfiguration, ForcePersistance);
        }

        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SerialPortConfigurationOptions> GetSerialPortConfigurationOptions(string SerialPortToken)
        {
            return base.Channel.GetSerialPortConfigurationOptions(SerialPortToken);
        }

        /// <summary>
        /// Forwards the request object whole, and the response comes back as the task's result.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SendReceiveSerialCommandResponse> SendReceiveSerialCommand(JALNOBEX.Onvif.Contract.Types.SendReceiveSerialCommandRequest request)
        {
            return base.Channel.SendReceiveSerialCommand(request);
        }
    }
} 
