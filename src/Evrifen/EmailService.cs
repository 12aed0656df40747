/*
 * Implements the ASP.NET Identity message service by copying an IdentityMessage into a SendGrid
 * message and delivering it through SendGrid's Web transport. SendAsync awaits the SendGrid path,
 * so a caller that awaits it also waits for delivery.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;
using SendGrid;

namespace Evrifen
{
	public class EmailService : IIdentityMessageService
	{
		public async Task SendAsync(IdentityMessage message)
		{
			await SendWithSendGridAsync(message);
		}

		private async Task SendWithSendGridAsync(IdentityMessage message)
		{
			var myMessage = new SendGridMessage();
			myMessage.AddTo(message.Destination);
			myMessage.From = new MailAddress("noreply@mailer.example", "Evrifen");
			myMessage.Subject = message.Subject;
			myMessage.Text = message.Body;
			// The same body is set as both the plain-text part and the HTML part.
			myMessage.Html = message.Body;

			var credentials = new NetworkCredential("<sendgrid-user>", "<sendgrid-password>");

			// Create a Web transport for sending email.
			var transportWeb = new Web(credentials);

			// Send the email.
			if (transportWeb != null)
			{
				await transportWeb.DeliverAsync(myMessage);
			}
			else
			{
				Trace.TraceError("Failed to create Web transport.");
				await Task.FromResult(0);
			}
		}
	}
}
