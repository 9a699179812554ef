/*
 * Authentication modes that OnvifHelper maps to transport and message settings.
 */
using JALNOBEX.Onvif.Contract.Events;
using System.ServiceModel;

namespace JALNOBEX.Onvif.WCF
{
    public enum SecurityKind
    {
        None,
        Transport,
        Message,
        MessageWithRequestTimestamp
    }
}
