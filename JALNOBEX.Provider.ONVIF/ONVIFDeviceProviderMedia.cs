/*
 * Implements the provider's device, network, user, media, IO, event, imaging, analytics, rule,
 * recording-storage, search and PTZ operations. Most methods wrap one service call in a wcfClient
 * dispatch helper, capture the response in a local through the lambda, and convert the contract
 * types to common types. Media calls are delegated to mediaClientProxy, whose concrete type
 * SwitchToVersion chooses. Support flags in Services gate the imaging, event, PTZ and
 * digital-input paths. Everything here relies on Initialize having set wcfClient, Services and
 * connectionData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Net;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Extensions.Onvif;
using JALNOBEX.Onvif.Contract.Analytics;
using JALNOBEX.Onvif.Contract.Device;
using JALNOBEX.Onvif.Contract.DeviceIO;
using JALNOBEX.Onvif.Contract.Imaging;
using JALNOBEX.Onvif.Contract.PTZ;
using JALNOBEX.Onvif.Contract.Rule;
using JALNOBEX.Onvif.Contract.Search;
using JALNOBEX.Onvif.Contract.Types;
using AudioDecoderConfiguration = JALNOBEX.NVR.Types.AudioDecoderConfiguration;
using AudioDecoderConfigurationOptions = JALNOBEX.NVR.Types.AudioDecoderConfigurationOptions;
using AudioEncoderConfiguration = JALNOBEX.NVR.Types.AudioEncoderConfiguration;
using AudioEncoderConfigurationOptions = JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOptions;
using AudioOutput = JALNOBEX.NVR.Types.AudioOutput;
using AudioOutputConfiguration = JALNOBEX.NVR.Types.AudioOutputConfiguration;
using AudioOutputConfigurationOptions = JALNOBEX.NVR.Types.AudioOutputConfigurationOptions;
using AudioSource = JALNOBEX.NVR.Types.AudioSource;
using AudioSourceConfiguration = JALNOBEX.NVR.Types.AudioSourceConfiguration;
using AudioSourceConfigurationOptions = JALNOBEX.NVR.Types.AudioSourceConfigurationOptions;
using ContinuousFocus = JALNOBEX.Onvif.Contract.Types.ContinuousFocus;
using DateTime = System.DateTime;
using MediaCapabilities = JALNOBEX.NVR.Types.MediaCapabilities;
using MediaUri = JALNOBEX.NVR.Types.MediaUri;
using PTZCapabilities = JALNOBEX.NVR.Types.PTZCapabilities;
using Profile = JALNOBEX.NVR.Types.Profile;
using VideoEncoderConfiguration = JALNOBEX.NVR.Types.VideoEncoderConfiguration;
using VideoEncoderConfigurationOptions = JALNOBEX.Common.Types.Options.VideoEncoderConfigurationOptions;
using VideoSource = JALNOBEX.NVR.Types.VideoSource;
using VideoSourceConfiguration = JALNOBEX.Common.Types.VideoSourceConfiguration;
using VideoSourceConfigurationOptions = JALNOBEX.Common.Types.VideoSourceConfigurationOptions;
using JALNOBEX.Provider.ONVIF.Device;
using JALNOBEX.WCF.Common;
using DigitalInput = JALNOBEX.NVR.Types.DigitalInput;
using PTZConfiguration = JALNOBEX.NVR.Types.PTZConfiguration;
using PTZConfigurationOptions = JALNOBEX.NVR.Types.PTZConfigurationOptions;
using PTZNode = JALNOBEX.NVR.Types.PTZNode;
using User = JALNOBEX.Onvif.Contract.Types.User;
using UserLevel = JALNOBEX.Onvif.Contract.Types.UserLevel;

namespace JALNOBEX.Provider.ONVIF
{
	partial class ONVIFDeviceProvider : IDeviceProvider
	{
		#region Device Service

		public async Task<DeviceInfo> GetDeviceInformationAsync()
		{
			DeviceInfo devInfo = null;
			// Both device calls share one dispatch. If GetNetworkInterfaces throws, the whole
			// method fails, even though the device information was already read.
			await wcfClient.DeviceDispatchAsync(async dispatcher =>
			{
				var info = await dispatcher.GetDeviceInformation(new GetDeviceInformationRequest());
				// The user comes from the stored connection credentials, not from the device
				// response.
				devInfo = new DeviceInfo()
				{
					Firmware = info.FirmwareVersion,
					ModelName = info.Model,
					VendorName = info.Manufacturer,
					User = new JALNOBEX.Common.Types.User() { Name = connectionData.Username, Password = connectionData.Password },
					SerialNumber = info.SerialNumber,
				};
				// Host and port are parsed from the client's URI prefix. A prefix with no explicit
				// port gets the scheme default, for example 80 for http.
				UriBuilder u = new UriBuilder(wcfClient.uriPrefix);
				devInfo.Host = u.Host;
				devInfo.Port = u.Port;
				var netInterface = await dispatcher.GetNetworkInterfaces();
				// Only the first interface's hardware address is used. MacAddress stays unset when
				// the device reports no interfaces.
				if (netInterface?.NetworkInterfaces != null && netInterface.NetworkInterfaces.Length > 0)
					devInfo.MacAddress = netInterface.NetworkInterfaces[0]?.Info?.HwAddress;
				
			}, "GetDeviceInformation");
			return devInfo;
		}

		#endregion

		#region Network

		public async Task<DeviceNetworkInterface[]> GetNetworkInterfacesAsync()
		{
			GetNetworkInterfacesResponse netInterfaces = null;
			List<DeviceNetworkInterface> retInterfaces = new List<DeviceNetworkInterface>();
			DNSInformation dns = null;
			// A GetDNS failure is rethrown as a new Exception carrying its message, so the whole
			// call fails. Hostname and gateway failures below are only logged and leave empty
			// values.
			await wcfClient.DeviceDispatchAsync(async (dispatcher) =>
			{
				netInterfaces = await dispatcher.GetNetworkInterfaces();
				try
				{
					dns = await dispatcher.GetDNS();
				}
				catch (Exception ex)
				{
					throw new Exception(string.Format("ONVIFDeviceProvider - GetNetworkInterfacesAsync, Error to get GetDNSAsync the DNS will be empty\n\rex:{0} ", ex.Message));
				}
			}, "GetNetworkInterfacesAsync");

			// Stays empty when the hostname query fails or returns nothing.
			string hostName = string.Empty;
			try
			{
				hostName = await GetHostnameAsync();
			}
			catch (Exception ex)
			{
				log.Write(LogLevel.Warning, "ONVIFDeviceProvider - GetNetworkInterfacesAsync, Error to get Hostname the host name will be empty\n\rex:{0} ", ex.Message);
			}

			// Stays null on failure, which leaves DefaultGateways null on every interface.
			NetworkGateway defaultGateway = null;
			try
			{
				defaultGateway = await GetNetworkDefaultGatewaysAsync();
			}
			catch (Exception ex)
			{
				log.Write(LogLevel.Warning, "ONVIFDeviceProvider - GetNetworkInterfacesAsync, Error to get DefaultGateways the DefaultGateways will be empty\n\rex:{0} ", ex.Message);
			}

			if (netInterfaces?.NetworkInterfaces != null)
			{
				foreach (var netInterface in netInterfaces.NetworkInterfaces)
				{
					// Hostname, DNS and gateways are device-wide answers, so each interface gets
					// the same values.
					DeviceNetworkInterface deviceNetworkInterface = netInterface.ToCommon();
					deviceNetworkInterface.HostName = hostName;

					if (dns != null)
					{
						if (deviceNetworkInterface.IPv6 != null)
						{
							// DHCP counts as the source if any DHCP entry has an address for this
							// family, and addresses are then taken from the DHCP list, otherwise
							// from the manual list. For example, if DHCP gives only an IPv4 server
							// and the manual list has an IPv6 one, IPv4 reads from DHCP and IPv6
							// from manual. The device's own FromDHCP flag is not consulted here.
							deviceNetworkInterface.IPv6.DnsFromDhcp = dns.DNSFromDHCP?.Any(x => !string.IsNullOrEmpty(x.IPv6Address)) ?? false;
							deviceNetworkInterface.IPv6.DNSAddresses = !deviceNetworkInterface.IPv6.DnsFromDhcp ? dns.DNSManual?.Where(x => !string.IsNullOrEmpty(x.IPv6Address)).Select(x => x.IPv6Address).ToArray() : dns.DNSFromDHCP?.Where(x => !string.IsNullOrEmpty(x.IPv6Address)).Select(x => x.IPv6Address).ToArray();
						}
						if (deviceNetworkInterface.IPv4 != null)
						{
							deviceNetworkInterface.IPv4.DnsFromDhcp = dns.DNSFromDHCP?.Any(x => !string.IsNullOrEmpty(x.IPv4Address)) ?? false;
							deviceNetworkInterface.IPv4.DNSAddresses = !deviceNetworkInterface.IPv4.DnsFromDhcp ? dns.DNSManual?.Where(x => !string.IsNullOrEmpty(x.IPv4Address)).Select(x => x.IPv4Address).ToArray() : dns.DNSFromDHCP?.Where(x => !string.IsNullOrEmpty(x.IPv4Address)).Select(x => x.IPv4Address).ToArray();
						}
					}

					if (deviceNetworkInterface.IPv6 != null)
						deviceNetworkInterface.IPv6.DefaultGateways = defaultGateway?.IPv6Address;
					
					if (deviceNetworkInterface.IPv4 != null)
						deviceNetworkInterface.IPv4.DefaultGateways = defaultGateway?.IPv4Address;
					

					retInterfaces.Add(deviceNetworkInterface);
				}
			}

			// Returns an empty array, not null, when the device reports no interfaces.
			return retInterfaces.ToArray();
		}

		public async Task<Relay[]> GetRelayOutputsAsync()
		{
			GetRelayOutputsResponse res = null;
			await wcfClient.DeviceDispatchAsync(async (dispatcher) =>
			{
				res = await dispatcher.GetRelayOutputs();
			}, "GetRelayOutputsAsync");
			// Returns null, not an empty array, when the device sends nothing.
			if (res == null || res.RelayOutputs == null)
				return null;
			return ArrayUtils.ParallelConvert<RelayOutput, Relay>(res.RelayOutputs, DigitalIOExtension.RelayToCommon);
		}

		public async Task<string[]> GetScopes()
		{
			GetScopesResponse res = null;
			await wcfClient.DeviceDispatchAsync(async (dispatcher) =>
			{
				res = await dispatcher.GetScopes();
			}, "GetScopes");

			// Only the ScopeItem strings are returned, in device order. The result is null when
			// there is no response.
			return res?.Scopes.Select(s => s.ScopeItem).ToArray();
		}

		public async Task SetRelayOutputSettingsAsync(string token, IOSettings properties)
		{
			// Delay becomes ISO duration text. Any idle state other than Open maps to closed, and
			// any mode other than Monostable maps to Bistable.
			RelayOutputSettings settings = new RelayOutputSettings()
			{
				DelayTime = Common.Utilities.TimeSpanConvertor.ToISOTimeFormat(properties.Delay),
				IdleState = properties.IdleState == IOIdleState.Open ? RelayIdleState.open : RelayIdleState.closed,
				Mode = properties.Mode == DigitalIOMode.Monostable ? RelayMode.Monostable : RelayMode.Bistable,
			};
			await wcfClient.DeviceDispatchAsync(async (dispatcher) =>
			{
				await dispatcher.SetRelayOutputSettings(token, settings);
			}, "SetRelayOutputSettingsAsync");
		}
		#endregion

		#region NTP
		public async Task<string[]> GetNTPAsync()
		{
			NTPInformation ntpInfo = null;

			await wcfClient.DeviceDispatchAsync(async (dispatcher) =>
			{
				ntpInfo = await dispatcher.GetNTP();
			}, "GetNTPAsync");

			// Only manually configured NTP servers are reported, never DHCP-provided ones.
			if (ntpInfo?.NTPManual == null)
				return null;

			// Each host yields the address field that matches its Type. Hosts of any other type
			// map to null and are dropped.
			return ntpInfo.NTPManual.Select(host => new { host = host, hostName = (host.Type == NetworkHostType.DNS) ? host.DNSname : (host.Type == NetworkHostType.IPv4) ? host.IPv4Address : host.Type == NetworkHostType.IPv6 ? host.IPv6Address : null })
				.Where(e => e.hostName != null).Select(e => e.hostName).ToArray();

		}
		#endregion

		#region Misc
		public async Task SetNTPAsync(string[] ntpServerHostNames)
		{
			// Uri.CheckHostName classifies each entry. "ntp1" becomes a DNS host and "::1" an IPv6
			// host, while names classed Basic or Unknown are silently dropped.
			NetworkHost[] ntpHosts = ntpServerHostNames.Select(hostName => new { hostName = hostName, hostType = Uri.CheckHostName(hostName) })
				.Select(e =>
				{
					return new
					{
						e,
						host = e.hostType == UriHostNameType.Dns ?
						new NetworkHost() { DNSname = e.hostName, Type = NetworkHostType.DNS }
						: e.hostType == UriHostNameType.IPv4 ? new NetworkHost() { IPv4Address = e.hostName, Type = NetworkHostType.IPv4 }
						: e.hostType == UriHostNameType.IPv6 ? new NetworkHost() { IPv6Address = e.hostName, Type = NetworkHostType.IPv6 }
						: null
					};
				}).Where(e => e.host != null)
				.Select(e => e.host).ToArray();
			await wcfClient.DeviceDispatchAsync(async (dispatcher) =>
			{
				// False is passed as the from-DHCP flag, so the device is told to use the manual
				// list built above.
				await dispatcher.SetNTP(false, ntpHosts);
			}, "SetNTPAsync");
		}
		#endregion

		#region Reboot
		public async Task SystemRebootAsync()
		{
			await wcfClient.DeviceDispatchAsync(async (dispatcher) =>
			{
				await dispatcher.SystemReboot();
			}, "SystemRebootAsync");
		}
		#endregion

		#region SetNetworkInterface
		public async Task<bool> SetNetworkInterfaceExtAsync(DeviceNetworkInterface networkInterface)
		{
			bool rebootNeeded = false;
			// The steps run in this order: DNS, then default gateway, then the interface itself.
			// Only a DNS failure is tolerated; a gateway failure stops the call before the
			// interface is changed.
			await wcfClient.DeviceDispatchAsync(async (DeviceClient dispatcher) =>
			{

				// Preserve the input order and not cutting the input        
				bool setDNSFromDHCP = (networkInterface.IPv6?.DnsFromDhcp ?? false) || (networkInterface.IPv4?.DnsFromDhcp ?? false);
				IPAddress[] ipAddressArray1 = networkInterface.IPv6?.DNSAddresses?.Select(x => new IPAddress() { IPv6Address = x, Type = IPType.IPv6 }).ToArray();
				IPAddress[] ipAddressArray2 = networkInterface.IPv4?.DNSAddresses?.Select(x => new IPAddress() { IPv4Address = x, Type = IPType.IPv4 }).ToArray();

				// IPv4 servers are placed before IPv6 servers. An empty list is sent as null
				// rather than as an empty array.
				List<IPAddress> manualDns = new List<IPAddress>();
				if (ipAddressArray2 != null)
					manualDns.AddRange(ipAddressArray2);
				if (ipAddressArray1 != null)
					manualDns.AddRange(ipAddressArray1);

				try
				{
					await dispatcher.SetDNS(setDNSFromDHCP, null, manualDns.Any() ? manualDns.ToArray() : null);
				}
				catch (Exception e)
				{
					log.Warn($"DeviceClient - SetNetworkInterfaceExtAsync, SetDNS Error {connectionData.EndPoint} {e.Message}");
				}

				await dispatcher.SetNetworkDefaultGateway(networkInterface.IPv4?.DefaultGateways, networkInterface.IPv6?.DefaultGateways);

				var networkInterfaceSetConfiguration = networkInterface.ToOnvif();
				// The device's answer to SetNetworkInterfaces is the reboot-needed flag returned
				// to the caller.
				rebootNeeded = await dispatcher.SetNetworkInterfaces(networkInterface.NetworkInterfaceId, networkInterfaceSetConfiguration);
			}, "SetDeviceNetworkInterfacesAsync");
			return rebootNeeded;
		}

		internal async Task<string[]> GetDNSAsync()
		{
			List<string> dnsAddresses = new List<string>();

			DNSInformation dnsInfo = null;
			await wcfClient.DeviceDispatchAsync(async (dispatcher) =>
			{
				dnsInfo = await dispatcher.GetDNS();
			}, "GetDNSAsync");
			if (dnsInfo == null)
				return null;
			// Picks the DHCP or manual list according to the device's FromDHCP flag, and takes
			// only each entry's IPv4Address.
			IPAddress[] addres = dnsInfo.FromDHCP ? dnsInfo.DNSFromDHCP : dnsInfo.DNSManual;
			if (addres == null)
				return null;
			foreach (IPAddress address in addres)
				dnsAddresses.Add(address.IPv4Address);

			return dnsAddresses.ToArray();
		}

		internal async Task<string> GetHostnameAsync()
		{
			string hostName = string.Empty;
			HostnameInformation hostNameInfo = null;

			await wcfClient.DeviceDispatchAsync(async (dispatcher) =>
			{
				hostNameInfo = await dispatcher.GetHostname();
			}, "GetHostnameAsync");

			// Returns an empty string, not null, when the device sends no hostname information.
			if (hostNameInfo != null)
				hostName = hostNameInfo.Name;

			return hostName;
		}

		internal async Task<NetworkGateway> GetNetworkDefaultGatewaysAsync()
		{
			NetworkGateway dnsInfo = null;
			
			await wcfClient.DeviceDispatchAsync(async (dispatcher) =>
			{
				dnsInfo = await dispatcher.GetNetworkDefaultGateway();
			}, "GetNetworkDefaultGatewayAsync");

			// Null when the device returns no gateway data. GetNetworkInterfacesAsync treats that
			// as no gateways.
			return dnsInfo;
		}
		#endregion

		public async Task SetRelayOutputStateAsync(string relayToken, DigitalIOState digitalIOState)
		{
			await wcfClient.DeviceDispatchAsync(async (DeviceClient dispatcher) =>
			{
				// InActive maps to inactive and every other state maps to active.
				await dispatcher.SetRelayOutputState(relayToken, digitalIOState == DigitalIOState.InActive ? RelayLogicalState.inactive : RelayLogicalState.active);

			}, "SetRelayOutputStateAsync");
		}



		#region Device Users
		public async Task<JALNOBEX.Common.Types.User[]> GetUsersAsync()
		{
			GetUsersResponse res = null;
			await wcfClient.DeviceDispatchAsync(async (dispatcher) =>
			{
				res = await dispatcher.GetUsers();
			}, "GetUsers");
			// Null when either the response or its user list is missing.
			return res?.User?.ParallelConvert<Onvif.Contract.Types.User, JALNOBEX.Common.Types.User>(u => u.ToCommonType());
		}

		public Task DeleteUser(string userName)
		{
			return wcfClient.DeviceDispatchAsync(async (dispatcher) =>
			{
				// The single name is wrapped in a one-element array for the batch delete call.
				await dispatcher.DeleteUsers(new string[] { userName });
			}, "DeleteUser");
		}

		public async Task SetUserPassword(string username, string newPassword)
		{
			await wcfClient.DeviceDispatchAsync(async (dispatcher) =>
			{
				// Administrator is sent as the user level together with the new password.
				User[] users = new User[] { new User() { Username = username, Password = newPassword, UserLevel = UserLevel.Administrator } };
				await dispatcher.SetUser(users);
			}, "SetUserPassword");
		}

		public Task CreateDeviceUser(JALNOBEX.Common.Types.User user)
		{
			return wcfClient.DeviceDispatchAsync(async (dispatcher) =>
			{
				User[] users = new User[] { new User() { Username = user.Name, Password = user.Password,
					UserLevel = UserLevelToOnvif(user.Level) }
				};
				await dispatcher.CreateUsers(users);
			}, "CreateDeviceUser");
		}
		#endregion

		public Task SendAuxiliaryCommand(string profileToken, string command)
		{
			// Not async, so the NotSupported exception is thrown directly to the caller instead of
			// coming back as a faulted Task.
			if(auxCommandProxy == null)
				throw new OperationFaultException(string.Format("AuxCommand is not supported, Host {0}.", connectionData.EndPoint), ErrorCodes.NotSupported);

			return auxCommandProxy.SendAuxiliaryCommand(profileToken, command);
		}
		public Task<AuxCommandOptions> GetAuxiliaryCommands(string nodeToken)
		{
			if (auxCommandProxy == null)
				throw new OperationFaultException(string.Format("AuxCommand is not supported, Host {0}.", connectionData.EndPoint), ErrorCodes.NotSupported);
			return auxCommandProxy.GetAuxiliaryCommands(nodeToken);
		}

		private UserLevel UserLevelToOnvif(JALNOBEX.Common.Types.UserLevel level)
		{
			// Both administrator variants map to Administrator, LocalOperator to Extended and
			// Unknown to Anonymous. Any other value throws ArgumentOutOfRangeException.
			switch (level)
			{
				case JALNOBEX.Common.Types.UserLevel.Administrator: return UserLevel.Administrator;
				case JALNOBEX.Common.Types.UserLevel.LocalOperator: return UserLevel.Extended;
				case JALNOBEX.Common.Types.UserLevel.LocalSuperAdministrator: return UserLevel.Administrator;
				case JALNOBEX.Common.Types.UserLevel.Unknown: return UserLevel.Anonymous;
				case JALNOBEX.Common.Types.UserLevel.Operator: return UserLevel.Operator;
				case JALNOBEX.Common.Types.UserLevel.User: return UserLevel.User;
				default:
					throw new ArgumentOutOfRangeException("level");
			}
		}

		// Media
		public Task SetSynchronizationPoint(string profileToken)
		{
			// The proxy is read into a local once, so the null check and the call use the same
			// instance even if SwitchToVersion replaces the field in between.
			var p = mediaClientProxy;
			if (p != null)
				return p.SetSynchronizationPoint(profileToken);
			return null;
		}

		public Task<Profile> GetProfile(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.GetProfile(profileToken);

			return null;
		}

		public virtual Task<Profile[]> GetProfiles(string devToken)
		{
			var p = mediaClientProxy;
			if (p != null)
			{
				// devToken is not passed on; the proxy receives null.
				return p.GetProfiles(null);
			}
			return null;
		}

		public async Task<Profile> CreateProfile(string name, string token)
		{
			var p = mediaClientProxy;
			if (p == null)
				return null;

			var profile = await p.CreateProfile(name, token);
			// A profile with an empty token is turned into an error naming the endpoint host and
			// port. A null profile is passed through unchanged.
			if (profile != null && string.IsNullOrEmpty(profile.Token))
				throw ErrorException.ProfileEmptyToken(connectionData.EndPoint.Host, connectionData.EndPoint.Port);
			return profile;
		}

		public Task DeleteProfile(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.DeleteProfile(profileToken);
			return null;
		}

		public Task<MediaCapabilities> GetMediaCapabilities()
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.GetMediaCapabilities();
			return null;
		}

		public virtual async Task<AudioSource[]> GetAudioSources(string devToken)
		{
			var p = mediaClientProxy;
			if (p == null)
				return new AudioSource[0];

			var a = await p?.GetAudioSourceConfigurations(devToken, null);

			if (a == null)
				return new AudioSource[0];

			// Sources are derived from configurations, with one source per distinct SourceToken.
			// Three configurations with tokens A, A and B give two sources, A and B.
			return a.GroupBy(cfg => cfg.SourceToken)
				.Select(grp => new AudioSource() { Token = grp.First().SourceToken }).ToArray();

		}

		public virtual async Task<VideoSource[]> GetVideoSources(string devToken)
		{
			var p = mediaClientProxy;
			if (p == null)
				return new VideoSource[0];

			var a = await p?.GetVideoSourceConfigurations(devToken, null);
			if (a == null)
				return new VideoSource[0];

			// Same derivation as for audio: each distinct video SourceToken among the
			// configurations becomes one VideoSource.
			return a.GroupBy(cfg => cfg.SourceToken)
				.Select(grp => new VideoSource() { Token = grp.First().SourceToken }).ToArray();

		}

		public async Task<AudioOutput[]> GetAudioOutputs(string devToken)
		{
			var p = mediaClientProxy;
			if (p == null)
				return new AudioOutput[0];

			var a = await p?.GetAudioOutputConfigurations(devToken, null);
			if (a == null)
				return new AudioOutput[0];

			// Outputs are grouped by OutputToken, so configurations sharing an output yield a
			// single AudioOutput.
			return a.GroupBy(cfg => cfg.OutputToken)
				.Select(grp => new AudioOutput() { Token = grp.First().OutputToken }).ToArray();
		}

		public Task<VideoSourceConfiguration[]> GetCompatibleVideoSourceConfigurations(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.GetCompatibleVideoSourceConfigurations(profileToken);
			return null;
		}

		public Task<AudioEncoderConfiguration[]> GetCompatibleAudioEncoderConfigurations(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.GetCompatibleAudioEncoderConfigurations(profileToken);
			return null;
		}

		public Task<AudioSourceConfiguration[]> GetCompatibleAudioSourceConfigurations(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.GetCompatibleAudioSourceConfigurations(profileToken);
			return null;
		}

		public Task<VideoEncoderConfiguration[]> GetCompatibleVideoEncoderConfigurations(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.GetCompatibleVideoEncoderConfigurations(profileToken);
			return null;
		}

		public async Task<VideoSourceCapabilities> GetGuaranteedNumberOfVideoEncoderInstances(string configurationToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return await p.GetGuaranteedNumberOfVideoEncoderInstances(configurationToken);
			// Without a media proxy the result is a default-constructed VideoSourceCapabilities,
			// not null.
			return new VideoSourceCapabilities();
		}

		public virtual Task<VideoSourceConfiguration[]> GetVideoSourceConfigurations(string devToken)
		{
			var p = mediaClientProxy;
			// The device token is passed in the first position and null in the second. The
			// single-configuration getters below call the same method with the configuration token
			// in the second position.
			if (p != null)
				return p.GetVideoSourceConfigurations(devToken, null);

			return null;
		}

		public virtual Task<AudioSourceConfiguration[]> GetAudioSourceConfigurations(string devToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p?.GetAudioSourceConfigurations(devToken, null);
			return null;
		}

		public Task<AudioOutputConfiguration[]> GetAudioOutputConfigurations(string devToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p?.GetAudioOutputConfigurations(devToken, null);

			return null;
		}
		public Task<AudioDecoderConfiguration[]> GetAudioDecoderConfigurations(string devToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.GetAudioDecoderConfigurations(devToken, null);

			return null;
		}

		public virtual Task<AudioEncoderConfiguration[]> GetAudioEncoderConfigurations(string devToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p?.GetAudioEncoderConfigurations(devToken, null);

			return null;
		}

		public virtual Task<VideoEncoderConfiguration[]> GetVideoEncoderConfigurations(string devToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p?.GetVideoEncoderConfigurations(devToken, null);
			return null;
		}


		public Task<AudioEncoderConfigurationOptions> GetAudioEncoderConfigurationOptions(string configurationToken, string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.GetAudioEncoderConfigurationOptions(configurationToken, profileToken);
			return null;
		}
		public Task<AudioDecoderConfigurationOptions> GetAudioDecoderConfigurationOptions(string configurationToken, string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p?.GetAudioDecoderConfigurationOptions(configurationToken, profileToken);
			return null;
		}

		public Task<AudioSourceConfigurationOptions> GetAudioSourceConfigurationOptions(string configurationToken, string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p?.GetAudioSourceConfigurationOptions(configurationToken, profileToken);
			return null;
		}

		public Task<AudioOutputConfigurationOptions> GetAudioOutputConfigurationOptions(string configurationToken, string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p?.GetAudioOutputConfigurationOptions(configurationToken, profileToken);
			return null;
		}



		public virtual async Task<VideoEncoderConfigurationOptions> GetVideoEncoderConfigurationOptions(string configurationToken, string profileToken, System.Version iqMinFirmware = null)
		{
			var p = mediaClientProxy;
			VideoEncoderConfigurationOptions options = null;
			if (p != null)
				options = await p.GetVideoEncoderConfigurationOptions(configurationToken, profileToken);
			// The resolution override applies only to devices flagged IsIQeyeDevice that are given
			// a configuration token. Every other call returns the proxy's options as they are.
			if (!wcfClient.IsIQeyeDevice || string.IsNullOrEmpty(configurationToken))
				return options;
			// Lower-casing makes the check of the two custom 16:9 tokens case-insensitive.
			string configLower = configurationToken.ToLower();
			//auto resolutions..
			if (configLower != "custom_16_9_high" && configLower != "custom_16_9_low")
				return options;

			ModelsData modelsData = VendorInformationFactory.GetModelsData("iqeye");
			System.Version firmwareVersion = await this.GetIQeyeFirmware();

			if (modelsData == null || (iqMinFirmware != null && firmwareVersion >= iqMinFirmware))
				return options;

			// Takes the first model whose Tag appears as a substring of the device's model name.
			Model m = modelsData.Model.FirstOrDefault(x => wcfClient.ModelName.Contains(x.Tag));
			if (m == null)
			{
				log.Warn(string.Format("ONVIFDeviceProvider - GetVideoEncoderConfigurationOptions(IQeye), Error canno't find model:{0} host:{1}", wcfClient.ModelName, wcfClient.EndPoint));
				return options;
			}

			// Only the JPEG entry is changed. Its resolution list is replaced on the options
			// object the proxy returned, with the high set for the "high" token.
			var jpegOptions = options?.Options.FirstOrDefault(i => i.Encoding == VideoEncodingType.JPEG);
			if (jpegOptions == null)
				return options;
			//here we found the custom resoution
			jpegOptions.ResolutionsAvailable = m.GetResolutions(configLower == "custom_16_9_high");
			return options;
		}

		public Task<VideoSourceConfigurationOptions> GetVideoSourceConfigurationOptions(string configurationToken, string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.GetVideoSourceConfigurationOptions(configurationToken, profileToken);
			return null;
		}

		public Task SetVideoEncoderConfiguration(VideoEncoderConfiguration veConf)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.SetVideoEncoderConfiguration(veConf);
			return null;
		}

		public Task SetVideoSourceConfiguration(VideoSourceConfiguration vsConf)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.SetVideoSourceConfiguration(vsConf);
			return null;
		}

		public Task SetAudioSourceConfiguration(AudioSourceConfiguration asConf)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.SetAudioSourceConfiguration(asConf);
			return null;
		}

		public Task SetAudioDecoderConfiguration(AudioDecoderConfiguration adConf)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.SetAudioDecoderConfiguration(adConf);
			return null;
		}

		public Task SetAudioEncoderConfiguration(AudioEncoderConfiguration aeConf)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.SetAudioEncoderConfiguration(aeConf);
			return null;
		}

		public Task SetAudioOutputConfiguration(AudioOutputConfiguration aoConf)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.SetAudioOutputConfiguration(aoConf);
			return null;
		}

		public Task AddAudioEncoderConfiguration(string profileToken, string configurationToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.AddAudioEncoderConfiguration(profileToken, configurationToken);
			return null;
		}

		public Task AddVideoSourceConfiguration(string profileToken, string configurationToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.AddVideoSourceConfiguration(profileToken, configurationToken);
			return null;
		}

		public Task AddAudioSourceConfiguration(string profileToken, string configurationToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.AddAudioSourceConfiguration(profileToken, configurationToken);
			return null;
		}

		public Task AddVideoEncoderConfiguration(string profileToken, string configurationToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.AddVideoEncoderConfiguration(profileToken, configurationToken);
			return null;
		}

		public Task AddAudioOutputConfiguration(string profileToken, string configurationToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.AddAudioOutputConfiguration(profileToken, configurationToken);
			return null;
		}

		public Task AddAudioDecoderConfiguration(string profileToken, string configurationToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.AddAudioDecoderConfiguration(profileToken, configurationToken);
			return null;
		}

		public Task AddPTZConfiguration(string profileToken, string configurationToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.AddPTZConfiguration(profileToken, configurationToken);
			return null;
		}

		public Task RemoveVideoEncoderConfiguration(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.RemoveVideoEncoderConfiguration(profileToken);
			return null;
		}
		public Task RemoveVideoSourceConfiguration(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.RemoveVideoSourceConfiguration(profileToken);
			return null;
		}
		public Task RemoveAudioEncoderConfiguration(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.RemoveAudioEncoderConfiguration(profileToken);
			return null;
		}
		public Task RemoveAudioSourceConfiguration(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.RemoveAudioSourceConfiguration(profileToken);
			return null;
		}
		public Task RemoveAudioOutputConfiguration(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.RemoveAudioOutputConfiguration(profileToken);
			return null;
		}
		public Task RemoveAudioDecoderConfiguration(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.RemoveAudioDecoderConfiguration(profileToken);
			return null;
		}
		public Task RemovePTZConfiguration(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.RemovePTZConfiguration(profileToken);
			return null;
		}

		public async Task<VideoSourceConfiguration> GetVideoSourceConfiguration(string configurationToken)
		{
			var p = mediaClientProxy;
			if (p == null)
				return null;
			VideoSourceConfiguration[] vsc = await p?.GetVideoSourceConfigurations(null, configurationToken);
			// Returns the first configuration matching the token, or null when the device lists
			// none.
			return vsc.Any() ? vsc.First() : null;
		}

		public async Task<AudioSourceConfiguration> GetAudioSourceConfiguration(string configurationToken)
		{
			var p = mediaClientProxy;
			if (p == null)
				return null;
			AudioSourceConfiguration[] asc = await p?.GetAudioSourceConfigurations(null, configurationToken);
			return asc.Any() ? asc.First() : null;
		}

		public async Task<AudioOutputConfiguration> GetAudioOutputConfiguration(string configurationToken)
		{
			var p = mediaClientProxy;
			if (p == null)
				return null;
			AudioOutputConfiguration[] aoc = await p?.GetAudioOutputConfigurations(null, configurationToken);
			return aoc.Any() ? aoc.First() : null;
		}

		public async Task<AudioDecoderConfiguration> GetAudioDecoderConfiguration(string configurationToken)
		{
			var p = mediaClientProxy;
			if (p == null)
				return null;
			AudioDecoderConfiguration[] adc = await p?.GetAudioDecoderConfigurations(null, configurationToken);
			return adc.Any() ? adc.First() : null;
		}

		public async Task<AudioEncoderConfiguration> GetAudioEncoderConfiguration(string configurationToken)
		{
			var p = mediaClientProxy;
			if (p == null)
				return null;
			AudioEncoderConfiguration[] aec = await p?.GetAudioEncoderConfigurations(null, configurationToken);
			return aec.Any() ? aec.First() : null;
		}

		public async Task<VideoEncoderConfiguration> GetVideoEncoderConfiguration(string configurationToken)
		{
			var p = mediaClientProxy;
			if (p == null)
				return null;
			VideoEncoderConfiguration[] vec = await p?.GetVideoEncoderConfigurations(null, configurationToken);
			return vec.Any() ? vec.First() : null;
		}

		public Task<MediaUri> GetSnapshotUri(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.GetSnapshotUri(profileToken);
			return null;
		}

		public Task<StreamingUris> GetStreamUri(string profileToken)
		{
			var p = mediaClientProxy;
			if (p != null)
				return p.GetStreamUri(profileToken);
			return null;
		}

		/// <summary>
		/// Parses a version out of wcfClient.Firmware synchronously and wraps it in a completed
		/// Task.
		/// </summary>
		public Task<System.Version> GetIQeyeFirmware()
		{
			if (string.IsNullOrEmpty(wcfClient?.Firmware))
				return Task.FromResult(new System.Version(0, 0, 0));
			// Parse version string
			System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(wcfClient.Firmware, @"\bv(\d+)\.(\d+)\/(\d+)\((\d+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			// On a match there are five groups, the whole match plus four captures. The captures
			// are joined with dots, so a firmware text such as "V3.5/2(118)" gives version
			// 3.5.2.118.
			if (match.Success && match.Groups.Count > 1)
			{
				string[] sversion = new string[match.Groups.Count - 1];
				for (int t = 1; t < match.Groups.Count; t++)
					sversion[t-1] = match.Groups[t].Value;
				return Task.FromResult(new System.Version(string.Join(".", sversion)));
			}
			//cannot parse...
			return Task.FromResult(new System.Version(0, 0, 0));
		}

		#region Digital IO

#pragma warning disable 1998
		public async Task<DigitalInput[]> GetIODigitalInputsAsync()
		{
			return await GetDigitalInputsAsyncHelper(null);
		}

		/// <summary>
		/// Get Digital inputs
		/// </summary>
		/// <returns></returns>
		public async Task<DigitalInput[]> GetDigitalInputsAsync()
		{
			try
			{
				// The IO service is queried only when it is supported. Any failure is logged at
				// Trace level, and an unsupported service, an error or an empty list all give an
				// empty array.
				if (Services.IsIoSupported)
				{
					DigitalInput[] inputs = await GetIODigitalInputsAsync();
					if (inputs != null && inputs.Any())
						return inputs;
				}
			}
			catch (Exception ex)
			{
				log.Write(LogLevel.Trace, "Try to GetDigitalInputs {0} - Error:{1}\r\nwill try to get DigitalInputs from device", connectionData.EndPoint.Host, ex.Message);
			}
			return new DigitalInput[0];
		}

		public async Task<DigitalInput[]> GetDigitalInputsAsyncHelper(string deviceToken)
		{
			Onvif.Contract.Types.GetDigitalInputsResponse dInputs = null;
			await wcfClient.DeviceIoDispatchAsync(async (DeviceIOPortClient dispatcher) =>
			{
				dInputs = await dispatcher.GetDigitalInputs(new GetDigitalInputsRequest(deviceToken));
			}, "GetIODigitalInputsAsync");
			// Null here when the device reports no inputs. GetDigitalInputsAsync turns that into
			// an empty array.
			if (dInputs?.DigitalInputs == null)
				return null;
			return dInputs.DigitalInputs.ParallelConvert(DigitalIOExtension.ToCommon).ToArray();
		}

		public async Task<MediaCapabilities> GetIOServiceCapabilitiesAsync()
		{
			JALNOBEX.Onvif.Contract.DeviceIO.Capabilities devCap = null;
			await wcfClient.DeviceIoDispatchAsync(async (DeviceIOPortClient dispatcher) =>
			{
				devCap = await dispatcher.GetServiceCapabilities();
			}, "GetIOServiceCapabilitiesAsync");
			if (devCap == null)
				return null;
			// Copies the DeviceIO service's capability fields into a MediaCapabilities object.
			return new MediaCapabilities()
			{
				AudioOutputs = devCap.AudioOutputs,
				AudioSources = devCap.AudioSources,
				DigitalInputs = devCap.DigitalInputs,
				VideoOutputs = devCap.VideoOutputs,
				VideoSources = devCap.VideoSources,
				SerialPorts = devCap.SerialPorts,
				RelayOutputs = devCap.RelayOutputs
			};
		}

		/// <summary>
		/// Retrieve Relay outputs using IO Service
		/// </summary>
		/// <returns></returns>
		public async Task<DigitalIO[]> GetIORelayOutputsAsync()
		{
			// Relay[] is returned as DigitalIO[] through array covariance, so Relay must derive
			// from DigitalIO.
			return await GetRelayOutputsAsyncHelper(null);
		}

		public async Task<Relay[]> GetRelayOutputsAsyncHelper(string deviceToken)
		{
			RelayOutput[] devRelays = null;
			Onvif.Contract.Types.GetRelayOutputsResponse1 res = null;
			await wcfClient.DeviceIoDispatchAsync(async (DeviceIOPortClient dispatcher) =>
			{
				res = await dispatcher.GetRelayOutputs(new GetRelayOutputsRequest1(deviceToken));
			}, "GetRelayOutputsAsync");
			if (res != null)
				devRelays = res.RelayOutputs;
			// devRelays is still null when no response came back, and it is handed to the
			// converter as null.
			return ArrayUtils.ParallelConvert<RelayOutput, Relay>(devRelays, DigitalIOExtension.RelayToCommon);
		}

		public async Task<JALNOBEX.NVR.Types.Options.RelayOutputOptions[]> GetRelayOutputOptionsAsync(string relayToken)
		{
			GetRelayOutputOptionsResponse res = null;
			await wcfClient.DeviceIoDispatchAsync(async (DeviceIOPortClient dispatcher) =>
			{
				res = await dispatcher.GetRelayOutputOptions(new GetRelayOutputOptionsRequest() { RelayOutputToken = relayToken });
			}, "GetRelayOutputOptionsAsync");
			return ArrayUtils.ParallelConvert(res.RelayOutputOptions, RelayOutputOptionsExtension.ToCommonType);
		}

		public async Task<DigitalInputOptions> GetDigitalInputConfigurationOptions(string diToken)
		{
			DigitalInputConfigurationInputOptions res = null;
			await wcfClient.DeviceIoDispatchAsync(async (DeviceIOPortClient dispatcher) =>
			{
				res = await dispatcher.GetDigitalInputConfigurationOptions(diToken);
			}, "GetDigitalInputConfigurationOptions");

			var retVal = new DigitalInputOptions();
			// Any idle state other than closed is reported as Open. Without a response the options
			// object is returned with IdleState unset.
			if (res?.IdleState != null)
			{
				List<IOIdleState> idleStates = new List<IOIdleState>();
				foreach (var d in res.IdleState)
				{
					if (d == DigitalIdleState.closed)
					{
						idleStates.Add(IOIdleState.Closed);
					}
					else
					{
						idleStates.Add(IOIdleState.Open);
					}
				}
				retVal.IdleState = idleStates.ToArray();
			}
			return retVal;
		}

		public Task SetDigitalInputConfigurations(IEnumerable<DigitalInput> digitalInputs)
		{
			// IdleStateSpecified must be true, otherwise the XML serializer leaves IdleState out
			// of the request. Closed maps to closed and anything else to open.
			JALNOBEX.Onvif.Contract.Types.DigitalInput[] intputs = digitalInputs.Select(x => new JALNOBEX.Onvif.Contract.Types.DigitalInput()
			{
				token = x.Token,
				IdleState = x.IdleState == IOIdleState.Closed ? DigitalIdleState.closed : DigitalIdleState.open,
				IdleStateSpecified = true
			}).ToArray();
			return wcfClient.DeviceIoDispatchAsync(async (DeviceIOPortClient dispatcher) =>
			{
				await dispatcher.SetDigitalInputConfigurations(new SetDigitalInputConfigurationsRequest(intputs));
			}, "SetDigitalInputConfigurations");
		}

		internal async Task SetRelayOutputStateAsyncIO(string relayToken, JALNOBEX.Common.Types.DigitalIOState digitalIOState)
		{
			await wcfClient.DeviceIoDispatchAsync(async (DeviceIOPortClient dispatcher) =>
			{
				// IO-service counterpart of SetRelayOutputStateAsync, with the same
				// InActive-to-inactive mapping.
				await dispatcher.SetRelayOutputState(new SetRelayOutputStateRequest()
				{
					RelayOutputToken = relayToken,
					LogicalState = digitalIOState == DigitalIOState.InActive ? RelayLogicalState.inactive : RelayLogicalState.active
				});

			}, "SetRelayOutputStateAsyncIO");
		}

		/// <summary>
		/// Setting Relay properties using IO Service
		/// </summary>
		/// <param name="token"></param>
		/// <param name="properties"></param>
		/// <returns></returns>
		public async Task SetRelayOutputSettingsAsyncIO(string token, IOSettings properties)
		{
			// Uses the same settings mapping as SetRelayOutputSettingsAsync, but wraps it in a
			// RelayOutput carrying the token, as the IO service expects.
			RelayOutput relaySettings = new RelayOutput()
			{
				token = token,
				Properties = new JALNOBEX.Onvif.Contract.Types.RelayOutputSettings()
				{
					DelayTime = Common.Utilities.TimeSpanConvertor.ToISOTimeFormat(properties.Delay),
					IdleState = properties.IdleState == IOIdleState.Open ? RelayIdleState.open : RelayIdleState.closed,
					Mode = properties.Mode == DigitalIOMode.Monostable ? RelayMode.Monostable : RelayMode.Bistable,
				}
			};
			await wcfClient.DeviceIoDispatchAsync(async (DeviceIOPortClient dispatcher) =>
			{
				await dispatcher.SetRelayOutputSettings(relaySettings);
			}, "SetRelayOutputSettingsAsyncIO");
		}
		#endregion

		#region EVENTS

		public string GetEventsUri()
		{
			// Resolves the event service address from Services against the connection endpoint.
			return connectionData.GetEndpointAddress(Services.EventXAddr).ToString();
		}

		public async Task<EventProperties> GetEventPropertiesAsync()
		{
			// Unlike the imaging methods, this one throws when the service is missing instead of
			// returning a default.
			if (!Services.IsEventsSupported)
				throw new NotSupportedException("Event service are not supported");

			EventProperties retVal = null;
			await wcfClient.EventDispatchAsync(async dispatcher =>
			{
				JALNOBEX.Onvif.Contract.Events._GetEventPropertiesResponse props = await dispatcher.GetEventPropertiesAsync();
				// Returns null when the device gives no topic set.
				if (props?.TopicSet != null)
				{
					retVal = new EventProperties();
					retVal.SetTopics(props.TopicSet.Any);
				}
			}, "GetEventProperties");
			return retVal;
		}
		#endregion

		#region Imaging
		public async Task<ImagingSettings> GetImagingSettings(string VideoSourceToken)
		{
			ImagingSettings settings = null;
			// Without imaging support, or when the device returns nothing, the result is null and
			// no call is made.
			if (Services.IsImagingSupported)
				await wcfClient.ImagingDispatchAsync(async dispacher =>
				{
					var imgSettings = await dispacher.GetImagingSettings(VideoSourceToken);
					if (imgSettings != null)
						settings = imgSettings.ToImageCommonType();
				}, "GetImagingSettings");
			return settings;
		}

		public async Task<ImagingOptions> GetImagingOptions(string VideoSourceToken)
		{
			ImagingOptions options = null;
			if (Services.IsImagingSupported)
				await wcfClient.ImagingDispatchAsync(async dispacher =>
				{
					var imgOptions = await dispacher.GetOptions(VideoSourceToken);
					if (imgOptions != null)
						options = imgOptions.ToImageCommonType();
				}, "GetImagingOptions");
			return options;
		}

		public async Task SetImagingSettings(string VideoSourceToken, ImagingSettings imgSettings)
		{
			// Without imaging support the settings are dropped silently.
			if (!Services.IsImagingSupported)
				return;
			var settings = imgSettings.ToImageOnvif();
			await wcfClient.ImagingDispatchAsync(async dispacher =>
			{
				await dispacher.SetImagingSettings(VideoSourceToken, settings, true);
			}, "SetImagingSettings");
		}

		public Task FocusMove(string VideoSourceToken, JALNOBEX.NVR.Types.FocusMove focusMove)
		{
			// Without imaging support the method returns TaskExtension.VoidTaskResult() instead of
			// calling the device.
			if (!Services.IsImagingSupported)
				return TaskExtension.VoidTaskResult();
			// Only the continuous speed is carried over, so focusMove.Continuous must be non-null.
			var onvifMove = new JALNOBEX.Onvif.Contract.Types.FocusMove { Continuous = new ContinuousFocus { Speed = focusMove.Continuous.Speed } };
			return wcfClient.ImagingDispatchAsync(async dispacher =>
			{
				await dispacher.Move(VideoSourceToken, onvifMove);
			}, "FocusMove");
		}

		public Task FocusStop(string VideoSourceToken)
		{
			if (!Services.IsImagingSupported)
				return TaskExtension.VoidTaskResult();
			return wcfClient.ImagingDispatchAsync(async dispacher =>
			{
				await dispacher.Stop(VideoSourceToken);
			}, "FocusStop");
		}
		#endregion

		#region Analytics

		public async Task ModifyAnalyticsModulesAsync(ModifyAnalyticsModulesRequest request)
		{
			// The module definition is fixed in code; only the configuration token comes from the
			// request.
			var analyticsModule = new JALNOBEX.Onvif.Contract.Types.Config[]
			{
				new Config
				{
					Name = "SampleMotionAnalityc",
					Type = new System.Xml.XmlQualifiedName("tanht:RegionMotionEngine"),
					Parameters = new ItemList
					{
						SimpleItem = new ItemListSimpleItem[] { new ItemListSimpleItem { Name = "Enable", Value = "1"},
							new ItemListSimpleItem { Name = "DayNight", Value = "1" }
						}
					}
				}
			};
			await wcfClient.AnalyticsDispatchAsync(async (AnalyticsEnginePortClient dispatcher) =>
			{
				await dispatcher.ModifyAnalyticsModules(new ModifyAnalyticsModulesRequest(request.ConfigurationToken, analyticsModule));
			}, "ModifyAnalyticsModulesAsync");
			
		}
		#endregion

		#region Rules

		public async Task CreateRulesAsync(MotionRule[] rules, string configurationToken)
		{
			await wcfClient.RuleDispatchAsync(async (RuleEnginePortClient dispatcher) =>
			{
				// The rules are converted to contract types and sent in one batch under the given
				// configuration token.
				await dispatcher.CreateRules(new CreateRulesRequest(configurationToken, rules.ToOnvif()));
			}, "CreateRulesAsync");
		}
		#endregion

		#region Recording Storage
		public async Task<RecordingStorageData> GetRecordingStorageAsync()
		{
			RecordingStorageData res = null;
			// Storage calls go through the recording extension dispatch rather than a standard
			// service.
			await wcfClient.RecordingExtDispatchAsync(async dispatcher =>
			{
				res = await dispatcher.GetRecordingStorageAsync();
			}, "GetRecordingStorage");
			return res;
		}

		public async Task SetExpectedRetention(TimeSpan expectedRetention)
		{
			await wcfClient.RecordingExtDispatchAsync(dispacher => dispacher.SetEstimatedRetention(expectedRetention), "SetExpectedRetention");
		}

		public async Task RemoveRecordingStorageAsync(Guid volumeId)
		{
			await wcfClient.RecordingExtDispatchAsync(dispacher => dispacher.RemoveRecordingStorageAsync(volumeId), "RemoveRecordingStorage");
		}

		public async Task AddRecordingStorageAsync(string root, long limitInGB)
		{
			await wcfClient.RecordingExtDispatchAsync(dispacher => dispacher.AddRecordingStorageAsync(root, limitInGB), "AddRecordingStorage");
		}

		public async Task UpdateRecordingStorageAsync(Guid volumeId, long limitInGB)
		{
			await wcfClient.RecordingExtDispatchAsync(dispacher => dispacher.UpdateRecordingStorageAsync(volumeId, limitInGB), "UpdateRecordingStorage");
		}
		#endregion

		#region Search
		public Task<TimeSpan> GetTimeDelta()
		{
			// TestConnection relies on this query as its connectivity check.
			return wcfClient.GetTimeDelta();
		}

		private string GetSearcServicehUri()
		{
			return $"{(connectionData.EndPoint.Secured ? "https" : "http")}://{connectionData.EndPoint.Host}:{connectionData.EndPoint.Port}/onvif/search_service";
		}

		public async Task<string> StartSearch(DateTime? startTime, DateTime? endTime, string minGapPeriod, string sessionTimeOut, string[] sourceTokens)
		{
			var searchRequest = new FindRecordingsRequest()
			{
				KeepAliveTime = sessionTimeOut,
				Scope = new SearchScope()
			};
			// A date filter is added only when both bounds are given, and the DateTime values are
			// formatted with default ToString.
			if (startTime != null && endTime != null)
			{
				searchRequest.Scope.RecordingInformationFilter =
				$"<StartDate>{startTime}</StartDate>{Environment.NewLine}<EndDate>{endTime}</EndDate>";
			}
			if (sourceTokens != null)
			{
				List<SourceReference> sourceRefList = new List<SourceReference>();
				foreach(string token in sourceTokens)
				{
					sourceRefList.Add(new SourceReference() {
						Token = token
					});
				}
				searchRequest.Scope.IncludedSources = sourceRefList.ToArray();
			}
			FindRecordingsResponse searchResponse = null;
			await wcfClient.SearchDispatchAsync(async (SearchPortClient dispacher) =>
			{
				searchResponse = await dispacher.FindRecordings(searchRequest);
			}, "StartSearch");
			// The returned search token is what EndSearch expects.
			return searchResponse.SearchToken;
		}

		public Task EndSearch(string searchToken)
		{
			return wcfClient.SearchDispatchAsync(async (SearchPortClient dispacher) =>
			{
				await dispacher.EndSearch(searchToken);
			}, "EndSearch");
		}
		#endregion

		#region PTZ
		public Task<PTZConfiguration[]> GetPTZConfigurations()
		{
			return GetPTZConfigurationsHelper(null);
		}
		private void Assert_PTZ()
		{
			// Throws synchronously. In the async helpers below this surfaces as a faulted Task.
			if (!Services.IsPtzSupported)
				throw new NotSupportedException("PTZ service is not supported");
		}

		protected async Task<PTZConfiguration[]> GetPTZConfigurationsHelper(string deviceToken)
		{
			Assert_PTZ();
			GetConfigurationsResponse res = null;
			await wcfClient.PtzDispatchAsync(async dispatcher =>
			{
				res = await dispatcher.GetConfigurations(new GetConfigurationsRequest(deviceToken));
			}, "GetPTZConfigurations");
			// Returns an empty array when the device sends no configurations.
			if (res?.PTZConfiguration == null)
				return new PTZConfiguration[0];
			return ArrayUtils.ParallelConvert(res.PTZConfiguration, PTZConfigurationExtension.ToCommonType);
		}

		public async Task<PTZConfigurationOptions> GetPTZConfigurationOptions(string configurationToken)
		{
			Assert_PTZ();
			Onvif.Contract.Types.PTZConfigurationOptions config = null;
			await wcfClient.PtzDispatchAsync(async dispatcher =>
			{
				config = await dispatcher.GetConfigurationOptions(configurationToken);
			}, "GetPTZConfigurationOptions");
			return config.ToCommonType();
		}

		internal async Task<PTZCapabilities> GetPTZServiceCapabilities()
		{
			JALNOBEX.Onvif.Contract.PTZ.Capabilities config = null;
			await wcfClient.PtzDispatchAsync(async dispatcher =>
			{
				config = await dispatcher.GetServiceCapabilities();
			}, "GetServiceCapabilities");
			// Each flag is true only when the device both marks it specified and sets it.
			return new PTZCapabilities()
			{
				EFlip = config.EFlipSpecified && config.EFlip,
				GetCompatibleConfigurations = config.GetCompatibleConfigurationsSpecified && config.GetCompatibleConfigurations,
				Reverse = config.ReverseSpecified && config.Reverse
			};
		}

		public string GetPTZUri()
		{
			Assert_PTZ();
			return connectionData.GetEndpointAddress(Services.PTZXAddr).ToString();
		}

		public Task<PTZNode[]> GetNodes()
		{
			Assert_PTZ();
			return GetNodesHelper(null);
		}

		protected async Task<PTZNode[]> GetNodesHelper(string deviceToken)
		{
			Assert_PTZ();
			GetNodesResponse res = null;
			await wcfClient.PtzDispatchAsync(async dispatcher =>
			{
				res = await dispatcher.GetNodes(new GetNodesRequest(deviceToken));
			}, "GetNodes");
			// Nodes whose conversion yields null are filtered out.
			return ArrayUtils.ParallelConvert(res.PTZNode, node => node.ToCommonType(ProviderIdentifier.Onvif))?.
				Where(x => x != null)?.ToArray();
		}

		public async Task<PTZConfiguration> GetPTZConfiguration(string token)
		{
			Assert_PTZ();
			Onvif.Contract.Types.PTZConfiguration config = null;
			await wcfClient.PtzDispatchAsync(async dispatcher =>
			{
				config = await dispatcher.GetConfiguration(token);
			}, "GetPTZConfiguration");
			return config.ToCommonType();
		}

		public async Task<PTZConfiguration[]> GetCompatiblePTZConfigurations(string profileToken)
		{
			Assert_PTZ();
			GetCompatibleConfigurationsResponse config = null;
			await wcfClient.PtzDispatchAsync(async dispatcher =>
			{
				config = await dispatcher.GetCompatibleConfigurations(new GetCompatibleConfigurationsRequest(profileToken));
			}, "GetPTZConfiguration");
			// Each compatible configuration is converted to its common type.
			return config.PTZConfiguration.ParallelConvert(conf => conf.ToCommonType());
		}
		#endregion
	}
}
