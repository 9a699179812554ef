/*
 * Exposes the ONVIF PTZ operations, namely node and configuration queries, presets and home
 * position, absolute, relative and continuous moves, stop, status and preset tours, through a WCF
 * ClientBase built from a caller-given binding and address. Serialization, transport and SOAP
 * faults are all left to the channel and surface when the returned task is awaited, since no
 * method adds handling of its own. Some operations take request and response wrapper objects while
 * others take flat parameters, following the shapes that AsyncPTZContract declares.
 */
namespace JALNOBEX.Onvif.Contract.PTZ {
    using System.ServiceModel;
    
    
    /// <summary>
    /// Thin WCF proxy for the PTZ service: every member forwards to the channel from ClientBase
    /// and returns that channel's task unchanged.
    /// </summary>
    public class PTZClient : System.ServiceModel.ClientBase<AsyncPTZContract>, AsyncPTZContract {
        
        /// <summary>
        /// Binding and address are supplied by the caller, so no client configuration section is
        /// read.
        /// </summary>
        public PTZClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// The returned Capabilities has Specified flags that tell whether each attribute was
        /// present in the reply.
        /// </summary>
        public System.Threading.Tasks.Task<Capabilities> GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }
        
        /// <summary>
        /// Takes and returns wrapper objects rather than flat values because the contract declares
        /// it so; unwrap the response to reach the nodes.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetNodesResponse> GetNodes(JALNOBEX.Onvif.Contract.Types.GetNodesRequest request) {
            return base.Channel.GetNodes(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.PTZNode> GetNode(string NodeToken) {
            return base.Channel.GetNode(NodeToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.PTZConfiguration> GetConfiguration(string PTZConfigurationToken) {
            return base.Channel.GetConfiguration(PTZConfigurationToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetConfigurationsResponse> GetConfigurations(JALNOBEX.Onvif.Contract.Types.GetConfigurationsRequest request) {
            return base.Channel.GetConfigurations(request);
        }
        
        /// <summary>
        /// ForcePersistence is passed through unchanged; under ONVIF it asks the device to keep the
        /// change across reboots.
        /// </summary>
        public System.Threading.Tasks.Task SetConfiguration(JALNOBEX.Onvif.Contract.Types.PTZConfiguration PTZConfiguration, bool ForcePersistence) {
            return base.Channel.SetConfiguration(PTZConfiguration, ForcePersistence);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.PTZConfigurationOptions> GetConfigurationOptions(string ConfigurationToken) {
            return base.Channel.GetConfigurationOptions(ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task<string> SendAuxiliaryCommand(string ProfileToken, string AuxiliaryData) {
            return base.Channel.SendAuxiliaryCommand(ProfileToken, AuxiliaryData);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetPresetsResponse1> GetPresets(JALNOBEX.Onvif.Contract.Types.GetPresetsRequest1 request) {
            return base.Channel.GetPresets(request);
        }
        
        /// <summary>
        /// Returns a response wrapper; under ONVIF it carries the token of the created or updated
        /// preset.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.SetPresetResponse> SetPreset(JALNOBEX.Onvif.Contract.Types.SetPresetRequest request) {
            return base.Channel.SetPreset(request);
        }
        
        public System.Threading.Tasks.Task RemovePreset(string ProfileToken, string PresetToken) {
            return base.Channel.RemovePreset(ProfileToken, PresetToken);
        }
        
        /// <summary>
        /// Speed is forwarded as given; under ONVIF an omitted speed means the device's default
        /// speed.
        /// </summary>
        public System.Threading.Tasks.Task GotoPreset(string ProfileToken, string PresetToken, JALNOBEX.Onvif.Contract.Types.PTZSpeed Speed) {
            return base.Channel.GotoPreset(ProfileToken, PresetToken, Speed);
        }
        
        public System.Threading.Tasks.Task GotoHomePosition(string ProfileToken, JALNOBEX.Onvif.Contract.Types.PTZSpeed Speed) {
            return base.Channel.GotoHomePosition(ProfileToken, Speed);
        }
        
        public System.Threading.Tasks.Task SetHomePosition(string ProfileToken) {
            return base.Channel.SetHomePosition(ProfileToken);
        }
        
        /// <summary>
        /// Under ONVIF a continuous move keeps going until Stop is called or the request's timeout
        /// runs out, so pair it with Stop.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.ContinuousMoveResponse> ContinuousMove(JALNOBEX.Onvif.Contract.Types.ContinuousMoveRequest request) {
            return base.Channel.ContinuousMove(request);
        }
        
        /// <summary>
        /// Translation is an offset from the current position, whereas AbsoluteMove takes a target
        /// Position.
        /// </summary>
        public System.Threading.Tasks.Task RelativeMove(string ProfileToken, JALNOBEX.Onvif.Contract.Types.PTZVector Translation, JALNOBEX.Onvif.Contract.Types.PTZSpeed Speed) {
            return base.Channel.RelativeMove(ProfileToken, Translation, Speed);
        }
        
        /// <summary>
        /// The move calls return plain Tasks with no result, so this is the way to read position
        /// and move state afterwards.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.PTZStatus> GetStatus(string ProfileToken) {
            return base.Channel.GetStatus(ProfileToken);
        }
        
        public System.Threading.Tasks.Task AbsoluteMove(string ProfileToken, JALNOBEX.Onvif.Contract.Types.PTZVector Position, JALNOBEX.Onvif.Contract.Types.PTZSpeed Speed) {
            return base.Channel.AbsoluteMove(ProfileToken, Position, Speed);
        }
        
        /// <summary>
        /// PanTilt and Zoom choose which axes to halt; under ONVIF, true stops that axis.
        /// </summary>
        public System.Threading.Tasks.Task Stop(string ProfileToken, bool PanTilt, bool Zoom) {
            return base.Channel.Stop(ProfileToken, PanTilt, Zoom);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetPresetToursResponse> GetPresetTours(JALNOBEX.Onvif.Contract.Types.GetPresetToursRequest request) {
            return base.Channel.GetPresetTours(request);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.PresetTour> GetPresetTour(string ProfileToken, string PresetTourToken) {
            return base.Channel.GetPresetTour(ProfileToken, PresetTourToken);
        }
        
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.PTZPresetTourOptions> GetPresetTourOptions(string ProfileToken, string PresetTourToken) {
            return base.Channel.GetPresetTourOptions(ProfileToken, PresetTourToken);
        }
        
        /// <summary>
        /// Returns the token of the new tour, which ModifyPresetTour then fills and
        /// OperatePresetTour runs.
        /// </summary>
        public System.Threading.Tasks.Task<string> CreatePresetTour(string ProfileToken) {
            return base.Channel.CreatePresetTour(ProfileToken);
        }
        
        public System.Threading.Tasks.Task ModifyPresetTour(string ProfileToken, JALNOBEX.Onvif.Contract.Types.PresetTour PresetTour) {
            return base.Channel.ModifyPresetTour(ProfileToken, PresetTour);
        }
        
        /// <summary>
        /// Operation selects start, stop or pause for the tour named by PresetTourToken.
        /// </summary>
        public System.Threading.Tasks.Task OperatePresetTour(string ProfileToken, string PresetTourToken, JALNOBEX.Onvif.Contract.Types.PTZPresetTourOperation Operation) {
            return base.Channel.OperatePresetTour(ProfileToken, PresetTourToken, Operation);
        }
        
        public System.Threading.Tasks.Task RemovePresetTour(string ProfileToken, string PresetTourToken) {
            return base.Channel.RemovePresetTour(ProfileToken, PresetTourToken);
        }
        
        /// <summary>
        /// Capabilities.GetCompatibleConfigurations tells whether the device supports this call.
        /// </summary>
        public System.Threading.Tasks.Task<JALNOBEX.Onvif.Contract.Types.GetCompatibleConfigurationsResponse> GetCompatibleConfigurations(JALNOBEX.Onvif.Contract.Types.GetCompatibleConfigurationsRequest request) {
            return base.Channel.GetCompatibleConfigurations(request);
        }
    }
}
