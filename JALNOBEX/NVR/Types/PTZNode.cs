namespace JALNOBEX.NVR.Types
{
    using System;

    using JALNOBEX.Common.Types;

    public class PTZNode : IBaseCommonType
    {
        /// <summary>
        /// Gets or sets the unique identifier for every PTZNode.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the device unique identifier.
        /// </summary>
        /// <value>
        /// The device unique identifier.
        /// </value>
        public Guid DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the token of the PTZ Node in the from of a reference. The token holds an unique reference to the node.
        /// </summary>
        /// <value>
        /// 
        /// The token of the PTZ Node, unique reference to the node.
        /// 
        /// </value>
        public string Token { get; set; }

        /// <summary>
        /// Gets or sets one transport protocol supported by the PTZ.
        /// </summary>
        /// <value>
        /// 
        /// The protocol name, e.g. COM, UDP.
        /// 
        /// </value>
        public string Protocol { get; set; }

        /// <summary>
        /// Gets or sets the supported ptz spaces. 
        /// </summary>
        /// <value>
        /// The supported ptz spaces. 
        /// 
        /// </value>
        public PTZSpaces SupportedPTZSpaces { get; set; }

        /// <summary>
        /// Gets or sets the maximum supported number of presets. This value is read-only since
        ///  it is fixed by the capability of the PTZ.
        /// </summary>
        /// <value>
        /// The maximum supported number of presets.
        /// </value>
        public int MaximumNumberOfPresets { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the PTZ provides the HomePosition operation.
        /// </summary>
        /// <value>
        /// 
        /// If the node supports a vendor specific Home function the node should indicate it by the
        /// <code>Extensions/HomeSupported</code> value. In this case the application can use the HomeSupported
        /// element instead of the <code>GotoHomePosition</code> command in cases where it is unknown where the built-in
        /// Home position is.
        /// 
        /// </value>
        public bool HomeSupported { get; set; }

        /// <summary>
        /// Gets or sets names of the auxiliary commands that this node (PTZ unit) supports. 
        /// </summary>
        /// <value>
        /// The auxiliary commands that this node supports.
        /// </value>
        public string[] AuxiliaryCommands { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Home Position is Fixed. If an Auxiliary operation changes
        /// the Home Position, then this flag is false.
        /// </summary>
        /// <value>
        /// 
        /// Indication whether the Home Position is Fixed.
        /// 
        /// </value>
        public bool FixedHomePosition { get; set; }

        /// <summary>
        /// Gets or sets the name of the PTZ Node, it is up to the application whether to make
        /// the name visible to the user. This value is not mandatory.
        /// </summary>
        /// <value>
        /// 
        /// The name of the Node.
        /// 
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of PTZ preset tours that can exist. This value can be 0 if not available.
        /// </summary>
        /// <value>
        /// 
        /// The maximum number of PTZ preset tours that can exist.
        /// 
        /// </value>
        public int? MaximumNumberOfPresetTours { get; set; }

        /// <summary>
        /// Gets or sets the serial address.
        /// </summary>
        /// <value>
        /// The serial address of a PTZ unit.
        /// </value>
        public int SerialSlotAddress { get; set; }

        /// <summary>
        /// Gets or sets the serial port unique identifier.
        /// </summary>
        /// <value>
        /// The PTZ serial port unique identifier.
        /// </value>
        public Guid? SerialPortId { get; set; }
    }
}
