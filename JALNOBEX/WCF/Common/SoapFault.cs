using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Xml.Linq;
using JALNOBEX.Common.Errors;

namespace JALNOBEX.WCF.Common
{
    /// <summary>
    /// A SOAP 1.2 fault read from a reply body: its code, subcodes (ONVIF ter: codes such as
    /// NotAuthorized), reason, and the error code its innermost known subcode maps to.
    /// </summary>
    public class SoapFault
    {
        private static readonly XNamespace SoapEnvelope = "http://www.w3.org/2003/05/soap-envelope";

        /// <summary>
        /// Local name of the fault code value, such as "Sender" or "Receiver".
        /// </summary>
        public string Code { get; private set; }

        /// <summary>
        /// Local names of the subcode values, outermost first.
        /// </summary>
        public IList<string> SubCodes { get; private set; }

        public string Reason { get; private set; }

        /// <summary>
        /// The ErrorCodes value named by the innermost subcode that names one, or 0.
        /// </summary>
        public int ErrorCode { get; private set; }

        /// <summary>
        /// Reads the fault from the body of the response held by webException; null when there is
        /// no response or it holds no SOAP fault.
        /// </summary>
        public static SoapFault Parse(WebException webException)
        {
            var response = webException?.Response;
            return response == null ? null : Parse(ResponseBodies.GetValue(response, ReadBody));
        }

        /// <summary>
        /// Response bodies already read, since a response stream can be read only once.
        /// </summary>
        private static readonly ConditionalWeakTable<WebResponse, string> ResponseBodies = new ConditionalWeakTable<WebResponse, string>();

        private static string ReadBody(WebResponse response)
        {
            try
            {
                var stream = response.GetResponseStream();
                if (stream == null)
                {
                    return null;
                }
                if (stream.CanSeek)
                {
                    stream.Position = 0;
                }
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the fault from a SOAP envelope (or a bare Fault element); null when it holds none.
        /// </summary>
        public static SoapFault Parse(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
            {
                return null;
            }
            XElement root;
            try
            {
                root = XElement.Parse(xml);
            }
            catch (System.Xml.XmlException)
            {
                return null;
            }
            var fault = root.Name == SoapEnvelope + "Fault" ? root : root.Descendants(SoapEnvelope + "Fault").FirstOrDefault();
            if (fault == null)
            {
                return null;
            }

            var result = new SoapFault { SubCodes = new List<string>() };
            var code = fault.Element(SoapEnvelope + "Code");
            result.Code = LocalName(code?.Element(SoapEnvelope + "Value"));
            for (var subcode = code?.Element(SoapEnvelope + "Subcode"); subcode != null; subcode = subcode.Element(SoapEnvelope + "Subcode"))
            {
                result.SubCodes.Add(LocalName(subcode.Element(SoapEnvelope + "Value")));
            }
            result.Reason = fault.Element(SoapEnvelope + "Reason")?.Elements(SoapEnvelope + "Text").Select(t => t.Value.Trim()).FirstOrDefault();

            var errorCode = result.SubCodes.Reverse().Select(ToErrorCode).FirstOrDefault(c => c != null);
            result.ErrorCode = errorCode.HasValue ? (int)errorCode.Value : 0;
            return result;
        }

        /// <summary>
        /// The ErrorCodes member named like the subcode (ONVIF ter: codes share their names), or null.
        /// </summary>
        public static ErrorCodes? ToErrorCode(string subCode)
        {
            ErrorCodes code;
            if (!string.IsNullOrEmpty(subCode) && Enum.TryParse(subCode, false, out code) && Enum.IsDefined(typeof(ErrorCodes), code))
            {
                return code;
            }
            return null;
        }

        /// <summary>
        /// Local name of the innermost subcode of a fault code, or null when it has none.
        /// </summary>
        public static string InnermostSubCode(FaultCode code)
        {
            string name = null;
            for (var subCode = code?.SubCode; subCode != null; subCode = subCode.SubCode)
            {
                name = subCode.Name;
            }
            return name;
        }

        private static string LocalName(XElement value)
        {
            if (value == null)
            {
                return null;
            }
            var text = value.Value.Trim();
            var colon = text.IndexOf(':');
            return colon < 0 ? text : text.Substring(colon + 1);
        }
    }
}
