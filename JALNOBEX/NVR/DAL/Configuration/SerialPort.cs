/*
 * Row for one serial port of a device, with its line settings stored as long values; the PTZ nodes
 * that use it are listed in PTZNode, which starts empty in the constructor.
 */
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class SerialPort
    {
        public SerialPort()
        {
            this.PTZNode = new HashSet<PTZNode>();
        }
    
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public string PortName { get; set; }
        public long DataBits { get; set; }
        public long StopBits { get; set; }
        public long Parity { get; set; }
        public long BaudRate { get; set; }
    
        public virtual ICollection<PTZNode> PTZNode { get; set; }
        public virtual Device Device { get; set; }
    }
}
