/*
 * Builds account emails (welcome, activation, invitation and exception report) as IdentityMessage
 * objects and passes them to the one EmailService held by a process-wide singleton. Welcome bodies
 * are read from a template file on disk. Activation and invitation bodies are downloaded from
 * template URLs in app settings. In every template the placeholders are then replaced with user
 * values.
 */
using Evrifen.Service.Utilities;
using System.Configuration;
using System.IO;
using System.Net;
using Common.SharedObject.Conversations;
using Microsoft.AspNet.Identity;

namespace Evrifen
{
	public sealed class EmailManager
	{
		private readonly EmailService _emailService;

		/// <summary>
		/// Created once, on first use of the type; the private constructor makes every caller share
		/// this instance and its single EmailService.
		/// </summary>
		public static EmailManager Instance { get; } = new EmailManager();

		private EmailManager()
		{
			_emailService = new EmailService();
		}

		public void SendWelcomeEmail(string email, string username)
		{
			var message = GetWelcomeMessage(email, username);
			_emailService?.SendAsync(message);
		}

		public void SendException(string email, string exception)
		{
			var message = new IdentityMessage
			{
				Destination = email,
				Subject = "Exception",
				Body = exception
			};
			_emailService.SendAsync(message);
		}

		public async void SendActivateEmailMessage(UserConversations user)
		{
			var message = new IdentityMessage
			{
				Destination = user.Email.Email,
				Subject = $"{user.GetName()}: Activer votre email\u200F",
			};

			using (WebClient client = new WebClient())
			{
				// The template is downloaded on every call, and each {userid} occurrence is
				// replaced by user.Id.
				message.Body = client.DownloadString(ConfigurationManager.AppSettings["activate-email-template-url"]).Replace("{userid}", user.Id);
			}

			await _emailService.SendAsync(message);
		}

		private static IdentityMessage GetWelcomeMessage(string email, string username)
		{
			var message = new IdentityMessage
			{
				Destination = email,
				Subject = $"{username}, Welcome to Belnevan"
			};

			// The template is read synchronously from its path on each call. The username
			// is HTML-encoded so markup in a name shows as text.
			string body = File.ReadAllText(ConfigurationManager.AppSettings["welcome-email-template"]).Replace("{username}", WebUtility.HtmlEncode(username));
			message.Body = body;
			return message;
		}

		public async void SendInviteEmailMessage(UserConversations user, string email)
		{
			var message = new IdentityMessage
			{
				Destination = email
			};

			// The subject and the {username} marker use the name derived from the invitee address,
			// while the invite markers use the inviting user's name and email.
			var senderName = Utility.GetUserNameOfEmail(email);
			message.Subject = $"{senderName}: {user.GetName()} vous invite à rejoindre Evrifen\u200F";

			using (WebClient client = new WebClient())
			{
				// Every occurrence of each of the three markers is replaced, and each value is
				// HTML-encoded before it is inserted.
				message.Body = client.DownloadString(ConfigurationManager.AppSettings["invite-email-template-url"])
					.Replace("{invite_username}", WebUtility.HtmlEncode(user.GetName()))
					.Replace("{invite_useremail}", WebUtility.HtmlEncode(user.GetEmail()))
					.Replace("{username}", WebUtility.HtmlEncode(senderName));
			}
			
			await _emailService.SendAsync(message);
		}
		
	}
}
