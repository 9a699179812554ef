/*
 * Sends one mail over SMTP. It builds the client from the host, the optional port, the SSL flag
 * and optional credentials. It then copies the sender, recipients, subject and body into a
 * System.Net.Mail message and awaits the send.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types.GeneralData;

namespace JALNOBEX.Common.Net
{
    public static class Email
    {
        public static async Task Send(EmailServerSettings emailServerSettings, Types.MailMessage mailMessage)
        {
            if (emailServerSettings == null)
                throw new ArgumentNullException("emailServerSettings");

            var client = new SmtpClient(emailServerSettings.Host);

            // Without a port, SmtpClient keeps its own default port.
            if (emailServerSettings.Port.HasValue)
                client.Port = emailServerSettings.Port.Value;

            client.EnableSsl = emailServerSettings.Secured;

            if (emailServerSettings.Credentials != null)
                client.Credentials = new NetworkCredential(emailServerSettings.Credentials.Username, emailServerSettings.Credentials.Password);

            var message = new MailMessage();

            message.From = new MailAddress(mailMessage.From);

            mailMessage.To.ForEach(email =>
                message.To.Add(new MailAddress(email))
            );

            message.Subject = mailMessage.Subject;
            message.Body = mailMessage.Body;

            // Address parsing above runs outside this try, so a malformed sender or recipient
            // raises the MailAddress exception itself; only send failures become
            // MailServerUnknownError.
            try
            {
                await client.SendMailAsync(message);
            }
            catch (Exception e)
            {
                throw ErrorException.MailServerUnknownError(e);
            }
        }
    }
}
