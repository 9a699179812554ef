// Stand-in for an ONVIF camera (a device these machines lack): XML namespaces, request reading
// helpers and the SOAP fault the handlers throw.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace OnvifCamera
{
    /// <summary>The namespaces of the ONVIF services, schema, errors, WS-Security and WS-Discovery.</summary>
    static class Ns
    {
        public static readonly XNamespace S = "http://www.w3.org/2003/05/soap-envelope";
        public static readonly XNamespace Tds = "http://www.onvif.org/ver10/device/wsdl";
        public static readonly XNamespace Trt = "http://www.onvif.org/ver10/media/wsdl";
        public static readonly XNamespace Tr2 = "http://www.onvif.org/ver20/media/wsdl";
        public static readonly XNamespace Tptz = "http://www.onvif.org/ver20/ptz/wsdl";
        public static readonly XNamespace Timg = "http://www.onvif.org/ver20/imaging/wsdl";
        public static readonly XNamespace Tmd = "http://www.onvif.org/ver10/deviceIO/wsdl";
        public static readonly XNamespace Tev = "http://www.onvif.org/ver10/events/wsdl";
        public static readonly XNamespace Tt = "http://www.onvif.org/ver10/schema";
        public static readonly XNamespace Ter = "http://www.onvif.org/ver10/error";
        public static readonly XNamespace Tns1 = "http://www.onvif.org/ver10/topics";
        public static readonly XNamespace Dn = "http://www.onvif.org/ver10/network/wsdl";
        public static readonly XNamespace Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        public static readonly XNamespace Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        public static readonly XNamespace Wsa = "http://www.w3.org/2005/08/addressing";
        public static readonly XNamespace Wsnt = "http://docs.oasis-open.org/wsn/b-2";
        public static readonly XNamespace Wstop = "http://docs.oasis-open.org/wsn/t-1";
        public static readonly XNamespace Xs = "http://www.w3.org/2001/XMLSchema";
        // WS-Discovery (April 2005) and the WS-Addressing version it uses.
        public static readonly XNamespace D = "http://schemas.xmlsoap.org/ws/2005/04/discovery";
        public static readonly XNamespace A = "http://schemas.xmlsoap.org/ws/2004/08/addressing";

        static readonly (string Prefix, XNamespace Ns)[] prefixes =
        {
            ("s", S), ("tds", Tds), ("trt", Trt), ("tr2", Tr2), ("tptz", Tptz), ("timg", Timg), ("tmd", Tmd),
            ("tev", Tev), ("tt", Tt), ("ter", Ter), ("tns1", Tns1), ("wsa", Wsa), ("wsnt", Wsnt),
            ("wstop", Wstop), ("xs", Xs),
        };

        /// <summary>xmlns declarations for the envelope, so fault codes such as "ter:NotAuthorized" resolve.</summary>
        public static IEnumerable<XAttribute> Declarations() =>
            prefixes.Select(p => new XAttribute(XNamespace.Xmlns + p.Prefix, p.Ns.NamespaceName));

        /// <summary>"tds:GetUsers" style label for the console lines.</summary>
        public static string Label(XName name)
        {
            var p = prefixes.FirstOrDefault(x => x.Ns == name.Namespace).Prefix;
            return p == null ? name.ToString() : p + ":" + name.LocalName;
        }
    }

    /// <summary>
    /// Reads request values by local name, so a client's prefixes and the namespace of a request's
    /// child elements do not matter.
    /// </summary>
    static class Req
    {
        public static XElement Child(this XElement e, string local) =>
            e?.Elements().FirstOrDefault(c => c.Name.LocalName == local);

        public static IEnumerable<XElement> Children(this XElement e, string local) =>
            e == null ? Enumerable.Empty<XElement>() : e.Elements().Where(c => c.Name.LocalName == local);

        public static string Text(this XElement e, string local) => e.Child(local)?.Value.Trim();

        public static string Attr(this XElement e, string local) =>
            e?.Attributes().FirstOrDefault(a => a.Name.LocalName == local)?.Value.Trim();

        public static string Required(this XElement e, string local)
        {
            var v = e.Text(local);
            if (string.IsNullOrEmpty(v))
                throw SoapFault.InvalidArg("InvalidArgs", $"{local} is missing");
            return v;
        }

        public static float? Float(this XElement e, string local) => ParseFloat(e.Text(local), local);

        public static float? ParseFloat(string v, string what)
        {
            if (string.IsNullOrEmpty(v)) return null;
            if (float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) return f;
            throw SoapFault.InvalidArg("InvalidArgs", $"{what} is not a number: {v}");
        }

        public static int? Int(this XElement e, string local)
        {
            var v = e.Text(local);
            if (string.IsNullOrEmpty(v)) return null;
            if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) return i;
            throw SoapFault.InvalidArg("InvalidArgs", $"{local} is not an integer: {v}");
        }

        public static bool? Bool(this XElement e, string local)
        {
            var v = e.Text(local);
            if (string.IsNullOrEmpty(v)) return null;
            try { return XmlConvert.ToBoolean(v); }
            catch (FormatException) { throw SoapFault.InvalidArg("InvalidArgs", $"{local} is not a boolean: {v}"); }
        }

        public static TimeSpan? Duration(this XElement e, string local)
        {
            var v = e.Text(local);
            if (string.IsNullOrEmpty(v)) return null;
            try { return XmlConvert.ToTimeSpan(v); }
            catch (FormatException) { throw SoapFault.InvalidArg("InvalidArgs", $"{local} is not a duration: {v}"); }
        }
    }

    /// <summary>A SOAP 1.2 fault with ONVIF subcodes; Sender faults go out as HTTP 400, Receiver faults as 500.</summary>
    class SoapFault : Exception
    {
        public bool Sender { get; }
        public XName[] Subcodes { get; }
        /// <summary>Why, for the console line only; the fault's reason text stays the plain one.</summary>
        public string Why { get; }

        public SoapFault(bool sender, string reason, string why, params XName[] subcodes) : base(reason)
        {
            Sender = sender;
            Subcodes = subcodes;
            Why = why;
        }

        /// <summary>The ONVIF "not authorized" fault: Code Sender, Subcode ter:NotAuthorized.</summary>
        public static SoapFault NotAuthorized(string why) =>
            new SoapFault(true, "Sender not Authorized", why, Ns.Ter + "NotAuthorized");

        /// <summary>env:Sender / ter:InvalidArgVal / ter:&lt;sub&gt;.</summary>
        public static SoapFault InvalidArg(string sub, string why) =>
            new SoapFault(true, "Invalid argument: " + why, why, Ns.Ter + "InvalidArgVal", Ns.Ter + sub);

        /// <summary>env:Sender / ter:OperationProhibited / ter:&lt;sub&gt;.</summary>
        public static SoapFault Prohibited(string sub, string why) =>
            new SoapFault(true, "Operation prohibited: " + why, why, Ns.Ter + "OperationProhibited", Ns.Ter + sub);

        /// <summary>env:Receiver / ter:Action / ter:&lt;sub&gt;.</summary>
        public static SoapFault ActionFailed(string sub, string why) =>
            new SoapFault(false, "Action failed: " + why, why, Ns.Ter + "Action", Ns.Ter + sub);

        /// <summary>env:Receiver / ter:ActionNotSupported.</summary>
        public static SoapFault NotSupported(string why) =>
            new SoapFault(false, "Optional Action Not Implemented", why, Ns.Ter + "ActionNotSupported");
    }
}
