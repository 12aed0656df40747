using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Common.SharedObject.Conversations;
using Evrifen;
using Xunit;

namespace Common.Tests
{
    public class EmailsTests
    {
        static readonly string Folder = ConfigurationManager.AppSettings["mail-pickup-directory"];

        public EmailsTests()
        {
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Waits for the one mail sent to this address and returns its headers and body.
        /// </summary>
        static string MailTo(string address)
        {
            // Tries up to 100 times, 100 ms apart (about ten seconds), because the tests do not
            // wait on the send calls and the file may appear later.
            for (var i = 0; i < 100; i++)
            {
                var file = Directory.Exists(Folder)
                    ? Directory.GetFiles(Folder, "*.eml").FirstOrDefault(f => File.ReadAllText(f).Contains($"To: {address}"))
                    : null;
                if (file != null) return File.ReadAllText(file);
                Thread.Sleep(100);
            }
            throw new TimeoutException($"no mail to {address}");
        }

        /// <summary>
        /// The Subject header, its folded lines joined and its UTF-8 encoded words decoded.
        /// </summary>
        static string Subject(string mail)
        {
            // Captures the header line and any continuation lines that start with a space or a
            // tab.
            var header = Regex.Match(mail, @"^Subject: (.*(?:\r?\n[ \t].*)*)", RegexOptions.Multiline).Groups[1].Value;
            var words = Regex.Matches(header, @"=\?utf-8\?B\?(.*?)\?=", RegexOptions.IgnoreCase);
            // Each encoded word is Base64 UTF-8 text. The decoded words are joined without spaces,
            // and a header with no encoded words is returned trimmed.
            return words.Count == 0 ? header.Trim() : string.Concat(words.Select(m => Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value))));
        }

        [Fact]
        public void WelcomeAndExceptionMails_AreSent()
        {
            EmailManager.Instance.SendWelcomeEmail("welcome@mail.example", "Jean <Dupont>");
            EmailManager.Instance.SendException("admin@mail.example", "Une erreur");

            var welcome = MailTo("welcome@mail.example");
            Assert.Contains("From: \"Evrifen\" <noreply@mailer.example>", welcome);
            // The subject keeps the raw name, while the HTML body escapes it as &lt;Dupont&gt;.
            Assert.Equal("Jean <Dupont>, Welcome to Belnevan", Subject(welcome));
            Assert.Contains("Bonjour Jean &lt;Dupont&gt;,", welcome);
            var exception = MailTo("admin@mail.example");
            Assert.Equal("Exception", Subject(exception));
            Assert.Contains("Une erreur", exception);
        }

        [Fact]
        public void ActivationAndInvitationMails_FillTheirTemplates()
        {
            var user = new UserConversations { Id = "42", Name = "Marie", Email = new EmailEntity { Email = "activate@mail.example" } };
            EmailManager.Instance.SendActivateEmailMessage(user);
            EmailManager.Instance.SendInviteEmailMessage(user, "paul.martin@mail.example");

            var activation = MailTo("activate@mail.example");
            // The subject ends with the U+200F character, which the comparison must include.
            Assert.Equal("Marie: Activer votre email\u200F", Subject(activation));
            Assert.Contains("userid=42", activation);
            var invitation = MailTo("paul.martin@mail.example");
            // The invitee is named by the part of the address before '@'.
            Assert.Equal("paul.martin: Marie vous invite à rejoindre Evrifen\u200F", Subject(invitation));
            Assert.Contains("Bonjour paul.martin,", invitation);
            Assert.Contains("Marie (activate@mail.example) vous invite", invitation);
        }
    }
}
