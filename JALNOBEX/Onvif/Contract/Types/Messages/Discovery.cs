namespace JALNOBEX.Onvif.Contract.Types
{
    /// <summary>
    /// Request of the remote discovery Hello operation: the dn:Hello element (WS-Discovery HelloType) as the whole body.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class HelloRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/network/wsdl", Order=0)]
        public HelloType Hello;

        public HelloRequest()
        {
        }

        public HelloRequest(HelloType Hello)
        {
            this.Hello = Hello;
        }
    }

    /// <summary>
    /// Reply of the remote discovery Hello operation: the dn:HelloResponse element (WS-Discovery ResolveType) as the whole body.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class HelloResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="HelloResponse", Namespace="http://www.onvif.org/ver10/network/wsdl", Order=0)]
        public ResolveType Resolve;

        public HelloResponse()
        {
        }

        public HelloResponse(ResolveType Resolve)
        {
            this.Resolve = Resolve;
        }
    }

    /// <summary>
    /// Request of the remote discovery Bye operation: the dn:Bye element (WS-Discovery ByeType) as the whole body.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ByeRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/network/wsdl", Order=0)]
        public ByeType Bye;

        public ByeRequest()
        {
        }

        public ByeRequest(ByeType Bye)
        {
            this.Bye = Bye;
        }
    }

    /// <summary>
    /// Reply of the remote discovery Bye operation: the dn:ByeResponse element (WS-Discovery ResolveType) as the whole body.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ByeResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ByeResponse", Namespace="http://www.onvif.org/ver10/network/wsdl", Order=0)]
        public ResolveType Resolve;

        public ByeResponse()
        {
        }

        public ByeResponse(ResolveType Resolve)
        {
            this.Resolve = Resolve;
        }
    }

    /// <summary>
    /// Request of the remote discovery Probe operation: the dn:Probe element (WS-Discovery ProbeType) as the whole body.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ProbeRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/network/wsdl", Order=0)]
        public ProbeType Probe;

        public ProbeRequest()
        {
        }

        public ProbeRequest(ProbeType Probe)
        {
            this.Probe = Probe;
        }
    }

    /// <summary>
    /// Reply of the remote discovery Probe operation: the dn:ProbeResponse element (WS-Discovery ProbeMatchesType) as the whole body.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ProbeResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ProbeResponse", Namespace="http://www.onvif.org/ver10/network/wsdl", Order=0)]
        public ProbeMatchesType ProbeMatches;

        public ProbeResponse()
        {
        }

        public ProbeResponse(ProbeMatchesType ProbeMatches)
        {
            this.ProbeMatches = ProbeMatches;
        }
    }
}
