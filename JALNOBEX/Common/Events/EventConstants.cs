using System;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Common.Events
{
    /// <summary>
    /// Static class that holds common string constants for the event infrastructure.
    /// </summary>
    public static class EventConstants
    {
        /// <summary>
        /// Recording configuration
        /// </summary>
        public const string RecordingConfig = "RecordingConfig";
        /// <summary>
        /// Storage configuration
        /// </summary>
        public const string StorageConfig = "StorageConfig";
        /// <summary>
        /// Device
        /// </summary>
        public const string Device = "Device";
        /// <summary>
        /// Access control
        /// </summary>
        public const string AccessControl = "AccessControl";
        /// <summary>
        /// Event Server
        /// </summary>
        public const string EventServer = "EventServer";
        /// <summary>
        /// NVR Server
        /// </summary>
        public const string NVR = "NVR";
        /// <summary>
        /// Device stream
        /// </summary>
        public const string Stream = "Stream";        
        /// <summary>
        /// Relay
        /// </summary>
        public const string Relay = "Relay";
        /// <summary>
        /// Gateway
        /// </summary>
        public const string InternetGateway = "InternetGateway";
        /// <summary>
        /// Schedule
        /// </summary>
        public const string Schedule = "Schedule";
        /// <summary>
        /// User group
        /// </summary>
        public const string UserGroup = "UserGroup";
        /// <summary>
        /// Authorization role
        /// </summary>
        public const string AuthorizationRole = "AuthorizationRole";
        /// <summary>
        /// User
        /// </summary>
        public const string User = "User";
        /// <summary>
        /// Map
        /// </summary>
        public const string Map = "Map";
        /// <summary>
        /// Mask
        /// </summary>
        public const string Mask = "Mask";
        /// <summary>
        /// Resource group
        /// </summary>
        public const string ResourceGroup = "ResourceGroup";
        /// <summary>
        /// Resource
        /// </summary>
        public const string Resource = "Resource";
        /// <summary>
        /// EntityBag
        /// </summary>
        public const string EntityBag = "EntityBag";
        /// <summary>
        /// Rule
        /// </summary>
        public const string Rule = "Rule";
        /// <summary>
        /// Application Server
        /// </summary>
        public const string ApplicationServer = "ApplicationServer";
        /// <summary>
        /// RAS agent
        /// </summary>
        public const string RasAgent = "RasAgent";
        /// <summary>
        /// RNVR cluster
        /// </summary>
        public const string RNVRCluster = "RNVRCluster";
        /// <summary>
        /// External event listener
        /// </summary>
        public const string ExternalEventListener = "ExternalEventListener";
        /// <summary>
        /// Video analytics server
        /// </summary>
        public const string VideoAnalyticsServer = "VideoAnalyticsServer";
        /// <summary>
        /// Digital input
        /// </summary>
        public const string DigitalInput = "DigitalInput";

        public static string GetSourceConstant(ServerType serverType)
        {
            switch (serverType)
            {
                case ServerType.Device:
                    return Device;
                case ServerType.NVR:
                    return NVR;
                case ServerType.InternetGateway:
                    return InternetGateway;
                case ServerType.AccessControl:
                    return AccessControl;
                case ServerType.EventServer:
                    return EventServer;
                case ServerType.ApplicationServer:
                    return ApplicationServer;
                case ServerType.RasAgent:
                    return RasAgent;
            }
            //There is no Event type for ServerType.RNVR
            throw new ArgumentOutOfRangeException("serverType", serverType, null);
        }
    }
}
