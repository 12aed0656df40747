/*
 * Exercises the user-conversation store: messages are filed per user id and channel, and users are
 * then looked up, located, updated, email-activated and paged. The Facebook test answers profile
 * requests from a local HttpListener. The stub FacebookApiHandler reads
 * {facebook-graph-url}/{senderId}, so that setting must point under the listener's prefix. xUnit
 * builds a new instance for every test, so the constructor's Store.Clear gives each test an empty
 * store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Common.Datas;
using Common.SharedObject.Conversations;
using Xunit;

namespace Common.Tests
{
    public class ConversationsTests
    {
        public ConversationsTests()
        {
            Store.Clear();
        }

        /// <summary>
        /// Every message goes from a Facebook user to the bot. minutesAgo sets CreatedDate, so the
        /// tests can check newest-first order.
        /// </summary>
        static ConversationItem Message(string text, int minutesAgo) =>
            new ConversationItem { Message = text, CreatedDate = DateTime.Now.AddMinutes(-minutesAgo), From = ConversationParticipantType.FacebookUser, To = ConversationParticipantType.CineBot };

        [Fact]
        public async Task Conversations_AreStoredPerChannelAndUsersFound()
        {
            var factory = MongoContext.Instance.UserConversationFactory;
            await factory.AddUserConversation("e1", ProviderConversationType.MicrosoftEmulator, Message("bonjour", 3));
            await factory.AddUserConversation("e1", ProviderConversationType.MicrosoftEmulator, Message("un film ?", 2));
            await factory.AddUserConversation("e1", ProviderConversationType.MicrosoftEmulator, Message("merci", 1));
            await factory.AddUserConversation("s1", ProviderConversationType.Skype, Message("salut", 1));

            // Four messages on two channels make two users, because later messages to the same id
            // and channel join the same user.
            Assert.Equal(2, factory.GetItems().Count);
            var emulator = factory.GetUserWithConversations("e1", ProviderConversationType.MicrosoftEmulator);
            // A user with no known profile gets a name that starts with "User ".
            Assert.StartsWith("User ", emulator.Name);
            // Results are newest first and cut at the count: "merci" is 1 minute old and "un film
            // ?" is 2 minutes old.
            Assert.Equal(new[] { "merci", "un film ?" }, factory.GetPreviousConversations("e1", ProviderConversationType.MicrosoftEmulator, 2).Select(a => a.Message));
            // An unknown user gives null, not an empty list.
            Assert.Null(factory.GetPreviousConversations("unknown", ProviderConversationType.Skype, 2));
            // Users are keyed by id and channel together, so "e1" with None finds nobody.
            Assert.Null(factory.GetUserWithConversations("e1", ProviderConversationType.None));

            factory.SetLocation("s1", ProviderConversationType.Skype, new UserLocation { Location = new Location { Lat = 48.85, Lng = 2.35 } });
            // Setting a location for an unknown user is expected to pass without an exception.
            factory.SetLocation("unknown", ProviderConversationType.Skype, new UserLocation());
            Assert.Equal(48.85, factory.GetUserWithConversations("s1", ProviderConversationType.Skype).UserLocation.Location.Lat);

            var skype = factory.GetUserWithConversations("s1", ProviderConversationType.Skype);
            skype.Name = "Marie Curie";
            skype.Email.Email = "marie@mail.example";
            factory.UpdateUserWithConversations(skype);
            emulator.Email.Email = "pierre@mail.example";
            factory.UpdateUserWithConversations(emulator);
            factory.ActivateEmail(skype.Id);
            factory.ActivateEmail("000000000000000000000000");

            // Only an activated address counts as set up; pierre's address was saved but never
            // activated.
            Assert.True(factory.GetUserByUserId(skype.Id).EmailIsSetup());
            Assert.False(factory.GetUserByUserId(emulator.Id).EmailIsSetup());
            Assert.True(factory.UserExistByEmail("marie@mail.example"));
            Assert.False(factory.UserExistByEmail("nobody@mail.example"));
            Assert.Equal(skype.Id, factory.GetUserByEmail("marie@mail.example").Id);
            Assert.Equal(2, factory.GetUsersByEmails(new List<string> { "marie@mail.example", "pierre@mail.example" }).Count);
            // Name lookup matches part of a name and ignores case. "CURIE" finds "Marie Curie",
            // and "USER" finds the emulator user, which still has its default name.
            Assert.Equal(skype.Id, factory.GetUserByNames("CURIE").Single().Id);
            Assert.Equal(emulator.Id, factory.GetUserByNames("USER").Single().Id);
            Assert.Equal(new[] { skype.Id }, factory.GetUsersAsContact(new List<string> { skype.Id, "unknown" }).Select(a => a.Id));
            Assert.Equal(new[] { skype.Id, emulator.Id }, factory.GetUsers(0, 2).Select(a => a.Id));
            // (1, 5) skips one of the two users and returns the other, so the first argument is a
            // skip count.
            Assert.Single(factory.GetUsers(1, 5));
        }

        [Fact]
        public async Task FacebookUser_GetsTheNameAndPhotoOfTheirProfile()
        {
            using var graph = new HttpListener();
            // The listener answers every path under this prefix. The last URL segment is the
            // sender id, which is echoed back in the profile.
            graph.Prefixes.Add("http://127.0.0.1:27100/graph/");
            graph.Start();
            var requests = 0;
            _ = Task.Run(async () =>
            {
                while (graph.IsListening)
                {
                    var context = await graph.GetContextAsync();
                    requests++;
                    var id = context.Request.Url.Segments.Last();
                    var body = Encoding.UTF8.GetBytes($"{{\"first_name\":\"Jeanne\",\"last_name\":\"Moreau {id}\",\"profile_pic\":\"http://pics.example/{id}.jpg\"}}");
                    context.Response.ContentType = "application/json";
                    await context.Response.OutputStream.WriteAsync(body);
                    context.Response.Close();
                }
            });

            var factory = MongoContext.Instance.UserConversationFactory;
            await factory.AddUserConversation("fb1", ProviderConversationType.Facebook, Message("bonjour", 2));
            await factory.AddUserConversation("fb1", ProviderConversationType.Facebook, Message("un film ?", 1));

            var user = factory.GetItems().Single();
            Assert.Equal("Jeanne Moreau fb1", user.Name);
            Assert.Equal("http://pics.example/fb1.jpg", user.Photo);
            Assert.Equal(2, user.FacebookConversations.Conversations.Count);
            // Two messages make two profile requests, so the profile is fetched for each message
            // and not only the first.
            Assert.Equal(2, requests);
            graph.Stop();
        }
    }
}
