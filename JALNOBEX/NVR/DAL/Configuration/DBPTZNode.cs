using System;
using System.Collections.Generic;
using System.IO.Ports;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Configuration
{
    using System.Linq;

    using AutoMapper;

    using JALNOBEX.Common;
    using JALNOBEX.DAL.Common;
    using JALNOBEX.NVR.DAL.Configuration.Caching;

    using ONVIFPTZNode = JALNOBEX.NVR.Types.PTZNode;

    /// <summary>
    /// PTZ data object mapping the PTZNode type onto the database.
    /// </summary>
    public class DBPTZNode : DB, IDBBaseDeviceComponent<ONVIFPTZNode>
    {
        #region Properties

        /// <summary>
        /// A unique id for this node in the database.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The node token on the device. Unique for this device.
        /// </summary>
        public string NodeToken { get; set; }
        
        /// <summary>
        /// The ID of the protocol used for communication with this PTZ node.
        /// </summary>
        public string ProtocolId { get; set; }

        /// <summary>
        /// The Serial Port slot to which this PTZ device is connected.
        /// </summary>
        public int SerialSlotAddress { get; set; }

        #endregion

        #region Profile cache

        /// <summary>
        /// The profile cache.
        /// </summary>
        private ProfileCache profileCache
        {
            get { return TenantLocator.Resolve<ProfileCache>(); }
        }

        #endregion
        
        #region Constructor and destructor

        /// <summary>
        /// Create the DBPTZNode
        /// </summary>
        static DBPTZNode()
        {
            // AutoMapper classes
            CreateMapping();
        }

        #region AutoMapper configuration

        /// <summary>
        /// Create the mappings for AutoMapper
        /// </summary>
        private static void CreateMapping()
        {
            // Serial settings.
            Mapper.CreateMap<SerialSettings, SerialPort>()
                .ForMember(dest => dest.Parity, opt => opt.MapFrom<long>(src => (long)src.Parity))
                .ForMember(dest => dest.StopBits, opt => opt.MapFrom<long>(src => (long)src.StopBits));
            // These reverse mappings cast the stored long values back to the Parity and StopBits
            // enums; a stored number with no matching member comes back as an unnamed enum value.
            Mapper.CreateMap<SerialPort, SerialSettings>()
                .ForMember(dest => dest.Parity, opt => opt.MapFrom<Parity>(src => (Parity)src.Parity))
                .ForMember(dest => dest.StopBits, opt => opt.MapFrom<StopBits>(src => (StopBits)src.StopBits));
            // PTZ management.
            Mapper.CreateMap<ONVIFPTZNode, PTZNode>()
                .ForMember(dest => dest.Token, opt => opt.MapFrom<string>(src => src.Token))
                .ForMember(dest => dest.SerialSlotAddress, opt => opt.MapFrom<long?>(src => (long)src.SerialSlotAddress))
                .ForMember(dest => dest.SerialPortId, opt => opt.MapFrom<string>(src => src.SerialPortId.HasValue ? src.SerialPortId.Value.ToString() : null));
            // SerialPortId is stored as text and parsed back into a Guid here, so a stored value
            // that is not a Guid string makes this mapping throw.
            Mapper.CreateMap<PTZNode, ONVIFPTZNode>()
                .ForMember(dest => dest.Token, opt => opt.MapFrom<string>(src => src.Token))
                .ForMember(dest => dest.SerialSlotAddress, opt => opt.MapFrom<int?>(src => (int?)src.SerialSlotAddress))
                .ForMember(dest => dest.SerialPortId, opt => opt.MapFrom<Guid?>(src => src.SerialPortId == null ? (Guid?)null : Guid.Parse(src.SerialPortId)));
        }
        #endregion

        #endregion
        
        #region PTZ configuration 

        /// <summary>
        ///  Create a new PTZ node configuration in the database.
        /// </summary>
        /// <param name="profileId">The profile this PTZ node should belong to.</param>
        /// <param name="nodeConfiguration">The node configuration to save in the database.</param>
        /// <returns>The Id used for new node configuration.</returns>
        public Guid CreatePTZNode(Guid profileId, ONVIFPTZNode nodeConfiguration)
        {
            using (var sql = NvrDatabaseContext.Get())
            {
                var context = sql.Entities;
                // Profile, PTZNode and SerialPort ids are stored as strings, so each Guid is
                // turned to text before it is compared inside the query.
                var PId = profileId.ToString();
                var profiles = context.Profile.Where(profile => profile.Id == PId);
                
                // An unknown profileId gives an empty sequence, so no node is saved without
                // profile links.
                if (!profiles.Any())
                {
                    throw new ArgumentException("CreatePTZNode: Profile Not Found!");
                }

                // Create configuration.
                var configuration = Mapper.Map<PTZNode>(nodeConfiguration);
                // SetId gives the record its Id before it is linked and saved; the Guid.Parse on
                // return expects that Id to be a Guid string.
                SetId(configuration, nodeConfiguration);

                // Add profile relations.
                foreach (var profile in profiles)
                {
                    // The new node is reachable from the context only through these profile links,
                    // so SaveChanges stores it only if at least one profile matched.
                    configuration.Profile.Add(profile);
                }

                // Save changes.
                context.SaveChanges();

                // Update all the profiles in the cache
                foreach (var profile in profiles)
                {
                    // The cache is resolved through TenantLocator on every access, so the reload
                    // reaches the cache of the current tenant.
                    profileCache.ReloadProfile(Guid.Parse(profile.Id));
                }

                return Guid.Parse(configuration.Id);
            }
        }


        /// <summary>
        ///  Set the PTZNode configuration in the database. An entry must be present in the PTZConfiguration table before execution.
        /// </summary>
        /// <param name="ptzNode">PTZNode to be created in the database.</param>
        /// <param name="deviceId">Of which device is this component</param>
        /// <param name="configToken">Token for profile configuration</param>
        /// <returns>The Node Id</returns>
        public Guid SetPTZNode(ONVIFPTZNode ptzNode, Guid deviceId, string configToken = null)
        {
            using (var sql = NvrDatabaseContext.Get())
            {
                var context = sql.Entities;

                var node = Mapper.Map<PTZNode>(ptzNode);
                SetId(node, ptzNode);
                // The device Guid is stored as text, which is the form DeletePTZNodeByDevice,
                // FindPTZNodeId and GetAllPTZNodes compare against.
                node.DeviceId = deviceId.ToString();
                node.ConfigToken = configToken;

                // A node saved with no protocol is recorded as ONVIF, so later reads always find a
                // protocol name.
                if (string.IsNullOrEmpty(node.Protocol))
                {
                    node.Protocol = ProviderIdentifier.Onvif.ToString();
                }

                // updateNsave is given the table name "PTZNode", so the same call can update an
                // existing row or add a new one under the Id set above.
                context.updateNsave("PTZNode", node);

                return Guid.Parse(node.Id);
            }
        }

        /// <summary>
        /// Delete PTZ node by Id.
        /// </summary>
        /// <param name="NodeId">The Id of the PTZ Node. Is the same as PTZConfiguration.Id.</param>
        public void DeletePTZNode(Guid NodeId)
        {
            using (var sql = NvrDatabaseContext.Get())
            {
                var context = sql.Entities;
                var nodeId = NodeId.ToString();
                var ptzNode = context.PTZNode.Where(ptz => ptz.Id == nodeId).FirstOrDefault();
                if (ptzNode != null)
                {
                    // The links to profiles are cleared first so that no profile still points at
                    // the node once it is deleted.
                    ptzNode.Profile.Clear();
                    context.DeleteObject(ptzNode);
                    context.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete PTZ node by device component Id.
        /// </summary>
        /// <param name="DeviceId">The deviceId of the PTZ Node.</param>
        public void DeletePTZNodeByDevice(Guid DeviceId)
        {
            using (var sql = NvrDatabaseContext.Get())
            {
                var context = sql.Entities;
                var deviceId = DeviceId.ToString();
                // All nodes of the device are removed; their profile links are not cleared here.
                var ptzNodes = context.PTZNode.Where(ptz => ptz.DeviceId == deviceId).ToList();
                if (ptzNodes.Any())
                {
                    foreach (var ptzNode in ptzNodes)
                    {
                        context.DeleteObject(ptzNode);
                    }
                    context.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Get the configuration of the PTZ node.
        /// </summary>
        /// <param name="NodeId">The unique Id of the PTZ node.</param>
        /// <returns>The node configuration.</returns>
        public PTZConfiguration GetPTZNode(Guid NodeId)
        {
            PTZConfiguration result = null;

            using (var sql = NvrDatabaseContext.Get())
            {
                var context = sql.Entities;
                var nodeId = NodeId.ToString();
                // No match returns null, so callers must check for null before using the result.
                var ptzNode = context.PTZNode.Where(ptz => ptz.Id == nodeId).FirstOrDefault();
                if (ptzNode != null)
                {
                    result = CreatePTZConfiguration(ptzNode);
                }
            }

            return result;
        }

        /// <summary>
        /// Create PTZ configuration from a database object.
        /// </summary>
        /// <param name="node">A node with all sub-objects loaded.</param>
        /// <returns>Non-null configuration object.</returns>
        private PTZConfiguration CreatePTZConfiguration(PTZNode node)
        {
            var ptz = new PTZConfiguration
            {
                ConfigToken = node.ConfigToken,
                NodeConfig = Mapper.Map<ONVIFPTZNode>(node),
                SerialConfig = node.SerialPort == null ? null : new SerialConfiguration
                {
                    DeviceId = node.SerialPort.DeviceId == null ? (Guid?)null : Guid.Parse(node.SerialPort.DeviceId),
                    Id = Guid.Parse(node.SerialPort.Id),
                    SerialSettings = Mapper.Map<SerialSettings>(node.SerialPort)
                }
            };
            return ptz;
        }

        /// <summary>
        /// Get configuration for all PTZ nodes.
        /// </summary>
        /// <returns>Non-null configurations.</returns>
        public IEnumerable<PTZConfiguration> GetAllPTZNodes()
        {
            return this.GetAllPTZNodes(Guid.Empty);
        }

        /// <summary>
        /// Get configuration for all PTZ nodes from the given camera.
        /// </summary>
        /// <returns>Non-null configurations.</returns>
        public PTZConfiguration[] GetAllPTZNodes(Guid deviceId)
        {
            List<PTZConfiguration> confs = new List<PTZConfiguration>();

            using (var sql = NvrDatabaseContext.Get())
            {
                var context = sql.Entities;

                IQueryable<PTZNode> ptzNodes;
                // Guid.Empty means no filter: every node in the table is returned, not only those
                // of an empty device id.
                if (deviceId == Guid.Empty)
                {
                    ptzNodes = context.PTZNode;    
                }
                else
                {
                    var DId = deviceId.ToString();
                    ptzNodes = context.PTZNode.Where(ptz => ptz.DeviceId == DId);
                }

                // The configurations are built inside the using block, because they read related
                // serial port data through the open context.
                foreach (var ptz in ptzNodes)
                {
                    confs.Add(CreatePTZConfiguration(ptz));
                }
            }

            return confs.ToArray();
        }

        #endregion

        #region Serial port configuration

        /// <summary>
        /// Set the serial port configuration in the database.
        /// </summary>
        /// <param name="serialPortConfiguration">The serial port configuration.</param>
        /// <returns>The ID of the (new) serial port.</returns>
        public Guid SetSerialPort(SerialConfiguration serialPortConfiguration)
        {
            using (var sql = NvrDatabaseContext.Get())
            {
                var context = sql.Entities;

                var serialPort = Mapper.Map<SerialPort>(serialPortConfiguration.SerialSettings);
                // The caller's Id is kept, so saving an existing Id updates that row instead of
                // adding a new one.
                serialPort.Id = serialPortConfiguration.Id.ToString();
                serialPort.DeviceId = serialPortConfiguration.DeviceId.HasValue ? serialPortConfiguration.DeviceId.Value.ToString() : null;
                context.updateNsave("SerialPort", serialPort);

                return Guid.Parse(serialPort.Id);
            }
        }

        /// <summary>
        /// Get configuration for all serial ports in the database.
        /// </summary>
        /// <returns>Serial port configurations.</returns>
        public IEnumerable<SerialConfiguration> GetAllSerialPorts()
        {
            var result = new List<SerialConfiguration>();

            using (var sql = NvrDatabaseContext.Get())
            {
                foreach (var ser in sql.Entities.SerialPort)
                {
                    result.Add(new SerialConfiguration
                    {
                        Id = Guid.Parse(ser.Id),
                        SerialSettings = Mapper.Map<SerialSettings>(ser),
                        DeviceId = ser.DeviceId == null ? (Guid?)null : Guid.Parse(ser.DeviceId)
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Get configuration for serial port.
        /// </summary>
        /// <param name="serialId">The serial port id.</param>
        /// <returns>Non-null configuration, or null if none were found.</returns>
        public SerialConfiguration GetSerialPort(Guid serialId)
        {
            SerialConfiguration result = null;

            using (var sql = NvrDatabaseContext.Get())
            {
                var context = sql.Entities;
                var serId = serialId.ToString();

                var ser = context.SerialPort.Where(s => s.Id == serId).FirstOrDefault();
                if (ser != null)
                {
                    result = new SerialConfiguration
                    {
                        Id = Guid.Parse(ser.Id),
                        SerialSettings = Mapper.Map<SerialSettings>(ser),
                        DeviceId = ser.DeviceId == null ? (Guid?)null : Guid.Parse(ser.DeviceId)
                    };
                }
            }

            return result;
        }

        /// <summary>
        /// Delete a serial port from the database.
        /// </summary>
        /// <param name="serialId">The Id of the serial port.</param>
        public void DeleteSerialPort(Guid serialId)
        {
            using (var sql = NvrDatabaseContext.Get())
            {
                var context = sql.Entities;
                var serId = serialId.ToString();
                var ser = context.SerialPort.Where(s => s.Id == serId).FirstOrDefault();
                if (ser != null)
                {
                    // Nodes attached to this port are removed together with it so that no node is
                    // left pointing at a deleted port.
                    if (ser.PTZNode != null && ser.PTZNode.Any())
                    {
                        // Remove PTZ nodes from database which are devices on this serial port.
                        context.PTZNode.RemoveRange(ser.PTZNode);
                    }

                    context.DeleteObject(ser);
                    context.SaveChanges();
                }
            }
        }
        #endregion

        #region IDBBaseDeviceComponent<PTZNode> Members

        /// <summary>
        /// Check if a ptz service for this device exist
        /// </summary>
        /// <param name="token">service uri path</param>
        /// <param name="deviceId">The Device Id</param>
        /// <param name="tenantId">Logical system scope (tenant)</param>
        /// <returns>Id of ptz if found, otherwise null.</returns>
        public Guid? FindPTZNodeId(string token, Guid deviceId, Guid tenantId)
        {

            using (var sql = NvrDatabaseContext.Get())
            {
                var context = sql.Entities;

                // An empty token never matches, so null is returned without running a query.
                if (!string.IsNullOrEmpty(token))
                {
                    var devId = deviceId.ToString();
                    var res = context.PTZNode.Where(vs => vs.DeviceId == devId && vs.Token == token);

                    // Count() and First() each run a query, so if rows change between the two
                    // calls the result can differ.
                    if (res.Count() == 0)
                    {
                        return null;
                    }

                    return Guid.Parse(res.First().Id);
                }
            }

            return null;
        }

        /// <summary>
        /// Set the device component
        /// </summary>
        /// <param name="deviceComponent">The object to set.</param>
        /// <param name="deviceId">The Device Id</param>
        /// <param name="isSynced">True if in sync with firmware backend.</param>
        /// <returns>The Id of the stored component.</returns>
        public Guid? SetDeviceComponent(ONVIFPTZNode deviceComponent, Guid deviceId, bool isSynced)
        {
            // isSynced is not stored for PTZ nodes, and the config token is left null.
            return this.SetPTZNode(deviceComponent, deviceId, null);
        }
        
        /// <summary>
        /// Get a configuration. Not supported for PTZ nodes.
        /// </summary>
        /// <param name="configId">The Id of the configuration.</param>
        public ONVIFPTZNode GetConfig(Guid configId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Update the state of the configuration regarding sync-state. Not supported for PTZ nodes.
        /// </summary>
        /// <param name="configId">The configuration Id.</param>
        /// <param name="IsSynced">Is the configuration in sync with the backend.</param>
        public void SetConfigSyncState(Guid configId, bool IsSynced)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Only the config token of an existing node is updated, found by device and node token; a
        /// missing field or an unknown node returns null and nothing is saved.
        /// </summary>
        public Guid? SetPTZConfiguration(PTZConfiguration conf, Guid deviceId)
        {
            if (conf == null || string.IsNullOrEmpty(conf.ConfigToken) || conf.NodeConfig == null || string.IsNullOrEmpty(conf.NodeConfig.Token))
                return null;

            using (var sql = JALNOBEX.NVR.DAL.Configuration.NvrDatabaseContext.Get())
            {
                var context = sql.Entities;

                var did = deviceId.ToString();
                // Both the device and the node token must match, because a node token is unique
                // only within one device.
                var ptznodes = context.PTZNode.Where(vs => vs.DeviceId == did && vs.Token == conf.NodeConfig.Token);
                if (!ptznodes.Any())
                    return null;

                var ptznode = ptznodes.First();
                ptznode.ConfigToken = conf.ConfigToken;
                context.updateNsave("PTZNode", ptznode);

                return Guid.Parse(ptznode.Id);
            }
        } 
    }
}
