/*
 * Bundles the input for a mail test: the email server settings to try and one message to send with
 * them. MailMessage is a plain holder of sender, recipients, subject and body, and both classes
 * serialize through data contracts and WebApiConverter.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/MailMessageTest")]
    [JsonConverter(typeof(WebApiConverter))]
    public class MailMessageTest
    {
        [DataMember]
        [HelpInfo("The Email server settings to test.")]
        public GeneralData.EmailServerSettings EmailServerSettings { get; set; }

        [DataMember]
        [HelpInfo("The mail message to send as a test.")]
        public MailMessage MailMessage { get; set; }
    }

    /// <summary>
    /// Shares its name with System.Net.Mail.MailMessage, so files importing that namespace must
    /// qualify it.
    /// </summary>
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/MailMessage")]
    [JsonConverter(typeof(WebApiConverter))]
    public class MailMessage
    {
        [DataMember]
        [HelpInfo("The from address for this e-mail message.")]
        public string From { get; set; }

        /// <summary>
        /// An array, so each recipient address travels as its own entry rather than one joined
        /// string.
        /// </summary>
        [DataMember]
        [HelpInfo("The address collection that contains the recipients of this e-mail message.")]
        public string[] To { get; set; }

        [DataMember]
        [HelpInfo("The message subject.")]
        public string Subject { get; set; }

        [DataMember]
        [HelpInfo("The message body.")]
        public string Body { get; set; }
    }
}
