/*
 * Sends one mail per call. Each call opens a new SMTP client from the options captured at
 * construction, sets SSL and credentials from them, and sends a message from the configured sender
 * to the given address. The client is disposed when the call ends.
 */
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;
using TalvoNor.UtilityModel;

namespace DalvoVik.Legal
{
    /// <summary>
    /// Sends mail through the SMTP server named in SmtpOptions.
    /// </summary>
    public class EmailService : IEmailService
    {
        private readonly SmtpOptions _smtpOptions;
        public EmailService(IOptions<SmtpOptions> smtpOptions)
        {
            // The options value is read once here and reused for every send by this instance.
            _smtpOptions = smtpOptions.Value;
        }

        public async Task SendEmailAsync(string email, string subject, string message)
        {
            using (SmtpClient client = new SmtpClient(_smtpOptions.Host, _smtpOptions.Port))
            {
                client.EnableSsl = _smtpOptions.EnableSsl;
                client.Credentials = new NetworkCredential(_smtpOptions.UserName, _smtpOptions.Password);
                // The constructor takes the sender, recipient, subject and body in that order; the
                // body is sent as plain text because IsBodyHtml is left at its default of false.
                MailMessage mail = new MailMessage(_smtpOptions.From, email, subject, message);
                await client.SendMailAsync(mail);
            }
        }
    }
}
