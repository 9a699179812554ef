/*
 * Holds the aux-command proxy that Initialize picks for aux-command calls.
 */
using JALNOBEX.NVR.Types;
using JALNOBEX.Provider.ONVIF.Device;

namespace JALNOBEX.Provider.ONVIF
{
	partial class ONVIFDeviceProvider : JALNOBEX.Gateway.Providers.Contract.IDeviceProvider
	{
		private IAuxCommandProxy auxCommandProxy;
	}
}
