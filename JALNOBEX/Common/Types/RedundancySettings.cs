using System;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.Common.Types.Versioning;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Defines the redundancy settings.
    /// </summary>
    [Version_3]
    [JsonConverter(typeof(WebApiConverter))]
    public class RedundancySettings
    {
        /// <summary>
        /// Gets or sets the shared.
        /// </summary>
        /// <value>
        /// The shared.
        /// </value>
        public Shared Shared { get; set; }

        /// <summary>
        /// Gets or sets the nodes.
        /// </summary>
        /// <value>
        /// The nodes.
        /// </value>
        public NodeSettings[] Nodes { get; set; }

        /// <summary>
        /// Gets or sets the switch time.
        /// </summary>
        /// <value>
        /// The switch time.
        /// </value>
        public DateTime? SwitchTime { get; set; }

        /// <summary>
        /// Determines wheather the redundancy solution setup is empty.
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // A null node array counts as empty too, so callers need not null-check before asking.
            return Nodes == null || !Nodes.Any();
        }

        /// <summary>
        /// Gets the empty settings.
        /// </summary>
        /// <value>
        /// The empty settings.
        /// </value>
        public static RedundancySettings Empty => new RedundancySettings { Nodes = new NodeSettings[0] };
    }

    /// <summary>
    /// Defines the redundancy settings being sent from the client.
    /// </summary>
    [Version_3]
    [JsonConverter(typeof(WebApiConverter))]
    public class RedundancySettingsFormClient
    {
        /// <summary>
        /// Gets or sets the shared.
        /// </summary>
        /// <value>
        /// The shared.
        /// </value>
        [HelpInfo("IP configuration that will be set on the active Application Server.")]
        public Shared Shared { get; set; }
    }

    /// <summary>
    /// Defines the shared IP configuration of the redundant solution.
    /// </summary>
    [Version_3]
    [DataContract]
    [JsonConverter(typeof(WebApiConverter))]
    public class Shared : IP
    {
        /// <summary>
        /// Gets or sets the default gateway.
        /// </summary>
        /// <value>
        /// The default gateway.
        /// </value>
        [DataMember]
        [HelpInfo("Default gateway IP address to add to the network adapter.")]
        public string DefaultGateway { get; set; }
    }

    /// <summary>
    /// Defines the redundancy settings being sent to the server for configuration.
    /// </summary>
    [Version_3]
    [JsonConverter(typeof(WebApiConverter))]
    public class RedundancySettingsForCreate : RedundancySettingsFormClient
    {
        /// <summary>
        /// Gets or sets the nodes.
        /// </summary>
        /// <value>
        /// The nodes.
        /// </value>
        [HelpInfo("Servers taking part in the redundant solution.")]
        public NodeSettingsForCreate[] Nodes { get; set; }

        /// <summary>
        /// Determines wheather the redundancy solution setup is empty.
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // As in RedundancySettings, null and zero-length node arrays are both treated as
            // empty.
            return Nodes == null || !Nodes.Any();
        }
    }

    /// <summary>
    /// Defines the redundancy settings being sent to the server for reconfiguration.
    /// </summary>
    [Version_3]
    [JsonConverter(typeof(WebApiConverter))]
    public class RedundancySettingsForUpdate : RedundancySettingsFormClient
    {
        /// <summary>
        /// Gets or sets the nodes.
        /// </summary>
        /// <value>
        /// The nodes.
        /// </value>
        [HelpInfo("Servers taking part in the redundant solution.")]
        public NodeSettingsForUpdate[] Nodes { get; set; }

        /// <summary>
        /// Gets or sets the switch time.
        /// </summary>
        /// <value>
        /// The switch time.
        /// </value>
        [HelpInfo("The time the machines switched (the active became passive and vice versa).")]
        [RequestIgnore]
        public DateTime? SwitchTime { get; set; }

        /// <summary>
        /// Determines wheather the redundancy solution setup is empty.
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // Same emptiness rule as the create settings, so a null Nodes never throws here.
            return Nodes == null || !Nodes.Any();
        }
    }

    /// <summary>
    /// A server in the redundant pair as the server reports it back, with its ids and whether it is
    /// the active node.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public class NodeSettings
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the agent system unique id.
        /// </summary>
        /// <value>
        /// The agent system unique id.
        /// </value>
        public Guid AgentSystemUniqueId { get; set; }

        /// <summary>
        /// Gets or sets the application server system unique id.
        /// </summary>
        /// <value>
        /// The application server system unique id.
        /// </value>
        public Guid AppServerSystemUniqueId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the host.
        /// </summary>
        /// <value>
        /// The host.
        /// </value>
        public string Host { get; set; }

        /// <summary>
        /// Gets or sets the mac address.
        /// </summary>
        /// <value>
        /// The mac address.
        /// </value>
        public string MacAddress { get; set; }

        /// <summary>
        /// Gets or sets the name of the adapter.
        /// </summary>
        /// <value>
        /// The name of the adapter.
        /// </value>
        public string AdapterName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="NodeSettings"/> is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if active; otherwise, <c>false</c>.
        /// </value>
        public bool Active { get; set; }
    }

    /// <summary>
    /// Node data a client sends to create a redundant setup; the server assigns ids, so none are
    /// carried here.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public class NodeSettingsForCreate
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [HelpInfo("Server name.")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the host.
        /// </summary>
        /// <value>
        /// The host.
        /// </value>
        [HelpInfo("Server host or IP.")]
        public string Host { get; set; }

        /// <summary>
        /// Gets or sets the mac address.
        /// </summary>
        /// <value>
        /// The mac address.
        /// </value>
        [HelpInfo("Server's network adapter's MAC address on which to setup the \"shared\" IP.")]
        public string MacAddress { get; set; }

        /// <summary>
        /// Gets or sets the name of the adapter.
        /// </summary>
        /// <value>
        /// The name of the adapter.
        /// </value>
        [HelpInfo("Server's network adapter's name.")]
        public string AdapterName { get; set; }
    }

    /// <summary>
    /// Adds the server id so an existing node can be matched on update; Active is marked
    /// RequestIgnore and only read back.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public class NodeSettingsForUpdate : NodeSettingsForCreate
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [HelpInfo("Server ID.")]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="NodeSettingsForUpdate"/> is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if active; otherwise, <c>false</c>.
        /// </value>
        [HelpInfo("Indicates whether this server is the Active one.")]
        [RequestIgnore]
        public bool Active { get; set; }
    }
}
