using Common.SharedObject.Conversations;
using Xunit;

namespace Common.Tests
{
    public class UserConversationsNameTests
    {
        [Fact]
        public void GetName_FallsBackToTheEmailsUserName()
        {
            var user = new UserConversations { Email = new EmailEntity { Email = "jean.dupont@mail.example" } };
            Assert.Equal("jean.dupont", user.GetName());
            user.Name = "Jean";
            Assert.Equal("Jean", user.GetName());
        }
    }
}
