/*
 * Shared base for the per-codec packet helpers. Load forwards to the codec's LoadInternal, and
 * subclasses do the frame assembly. AppendDataToFrame returns false by default, which means the
 * packet carried no side data to add.
 */
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    abstract class BaseEncodingHelper : IEncodingHelper
    {
        protected ILogger _log = new NullLog();
        public ILogger log { private get { return _log; } set { _log = value; } }

        protected abstract void LoadInternal(Packet packet, ControlSessionInfo sessionInfo);
        public void Load(Packet packet, ControlSessionInfo sessionInfo)
        {
            LoadInternal(packet, sessionInfo);
        }
        public abstract bool AppendPacketToFrame(Packet packet, ref Frame frame, bool isFirstPacketInFrame, ref ControlSessionInfo sessionInfo);

        public virtual bool AppendDataToFrame(Packet packet, ref Frame frame)
        {
            return false;
        }
    }
}
