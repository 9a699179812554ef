namespace JALNOBEX.Onvif.Contract.Events.docs.oasisopen.org.wsrf.r2 {
    using JALNOBEX.Onvif.Contract.Events.docs.oasisopen.org.wsrf.bf2;

    /// <summary>
    /// wsrf-r:ResourceUnknownFault detail: the addressed resource does not exist.
    /// </summary>
    public class ResourceUnknownFaultType : BaseFaultType {
    }
}
