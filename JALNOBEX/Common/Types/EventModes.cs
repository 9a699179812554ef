namespace JALNOBEX.Common.Types
{
    using System.Runtime.Serialization;


    /// <summary>
    /// Every member is an EnumMember so that WCF can serialize it. The IfAvailable modes name a
    /// fallback in their titles.
    /// </summary>
    [DataContract]
    public enum EventModes
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        BaseNotification = 1,

        [EnumMember]
        PullPoint = 2,

        [EnumMember]
        BaseNotificationIfAvailable = 3,

        [EnumMember]
        PullPointIfAvailable = 4,

        /// <summary>
        /// Names the gateway and the ONVIF event provider use; not part of the data contract.
        /// </summary>
        Subscribe = BaseNotification,
        Pull = PullPoint,
        AutoSwitch = BaseNotificationIfAvailable,
        AutoSwitchPull = PullPointIfAvailable,

        /// <summary>
        /// The device sends no events; its state is polled (I/O boxes).
        /// </summary>
        [EnumMember]
        HEARTBEAT = 5
    }
}
