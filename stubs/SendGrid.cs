// Stand-in for the SendGrid service's old web API as EmailService calls it. Each message is
// delivered for real by System.Net.Mail.SmtpClient into the folder named by the app setting
// "mail-pickup-directory", one .eml file a mail.
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;
using System.Threading.Tasks;

namespace SendGrid
{
    public class SendGridMessage
    {
        public List<string> To { get; } = new List<string>();
        public MailAddress From { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Html { get; set; }

        public void AddTo(string address)
        {
            To.Add(address);
        }
    }

    public class Web
    {
        readonly NetworkCredential _credentials;

        public Web(NetworkCredential credentials)
        {
            _credentials = credentials;
        }

        public async Task DeliverAsync(SendGridMessage message)
        {
            // Keeps only Html when it is set, and otherwise Text; SendGrid sends both parts when a
            // message has both.
            var mail = new MailMessage
            {
                From = message.From,
                Subject = message.Subject,
                SubjectEncoding = Encoding.UTF8,
                Body = message.Html ?? message.Text,
                IsBodyHtml = message.Html != null,
                BodyEncoding = Encoding.UTF8,
                BodyTransferEncoding = TransferEncoding.EightBit
            };
            message.To.ForEach(mail.To.Add);
            var pickupDirectory = Directory.CreateDirectory(ConfigurationManager.AppSettings["mail-pickup-directory"]).FullName;
            // A pickup-directory send never uses the credentials, so unlike SendGrid, wrong
            // credentials never fail here.
            using (mail)
            using (var client = new SmtpClient
            {
                DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory,
                PickupDirectoryLocation = pickupDirectory,
                Credentials = _credentials
            })
            {
                await client.SendMailAsync(mail);
            }
        }
    }
}
