// Stand-in for Microsoft.AspNet.Identity (not served): only the message types that
// EmailService and EmailManager use.
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity
{
    public class IdentityMessage
    {
        public string Destination { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }

    public interface IIdentityMessageService
    {
        Task SendAsync(IdentityMessage message);
    }
}
