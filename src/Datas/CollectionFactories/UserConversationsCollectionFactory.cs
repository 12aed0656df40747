/*
 * Stores one UserConversations document per user and attaches provider conversations to it.
 * AddUserConversation finds the user by the provider's sender id. It either builds, completes and
 * inserts a new user, or completes the existing user again and appends to it. Then it writes the
 * whole document back by Id. Lookups by email, name, id and page run through the LINQ queryable,
 * and some of them first load the entire collection and filter in memory. Writes block on the
 * driver task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.SharedObject.Conversations;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories
{
    public class UserConversationsCollectionFactory : CollectionFactory<UserConversations>
    {
        public UserConversationsCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }
        /// <summary>
        /// A sender id shared by two users of the same provider makes SingleOrDefault throw, and
        /// None returns null without querying.
        /// </summary>
        public UserConversations GetUserWithConversations(string senderId , ProviderConversationType type)
        {
            switch (type)
            {
                case ProviderConversationType.Facebook:
                    return GetCollectionQuery().SingleOrDefault(a => a.FacebookConversations.SenderId == senderId);
                case ProviderConversationType.MicrosoftEmulator:
                    return GetCollectionQuery().SingleOrDefault(a => a.MicrosoftEmulatorConversations.SenderId == senderId);
                case ProviderConversationType.Skype:
                    return GetCollectionQuery().SingleOrDefault(a => a.SkypeConversations.SenderId == senderId);
                case ProviderConversationType.None:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            return null;
        }

        private void AddNewUserWithConversations(string senderId, ProviderConversationType type , ConversationItem conversation)
        {
            // The user is built from the sender id and type and completed before its first
            // conversation is added, so the inserted document already has its Name and Photo.
            var userModel = new UserConversations(senderId,type);
            CompleteInformations(userModel, type);
            userModel.AddConversation(type, conversation);
            Add(userModel);
           
        }

        public void UpdateUserWithConversations(UserConversations conversations)
        {
            // The stored document is replaced wholesale by this in-memory copy, matched on Id.
            var filter = Builders<UserConversations>.Filter.Eq(s => s.Id, conversations.Id);
            var task = Db.GetCollection<UserConversations>(CollectionName).ReplaceOneAsync(filter, conversations);
            task.Wait();
        }

        /// <summary>
        /// Nothing inside is awaited, so all the work runs synchronously, and the returned task is
        /// already complete when the method returns.
        /// </summary>
        public async Task AddUserConversation(string senderId , ProviderConversationType type , ConversationItem conversation)
        {
            var userConversation = GetUserWithConversations(senderId, type);
            if (userConversation == null)
                AddNewUserWithConversations(senderId, type , conversation);
            else
            {
                // Existing users are completed again on every conversation. For Facebook this
                // fetches the profile each time, and for the emulator it picks a new random name.
                CompleteInformations(userConversation , type);
                userConversation.AddConversation(type, conversation);
                UpdateUserWithConversations(userConversation);
            }
        }

        private void CompleteInformations(UserConversations user , ProviderConversationType type)
        {
            var completor = new UserConversationCompletor(user ,type);
            completor.Complete();
        }

        public List<ConversationItem> GetPreviousConversations(string senderId , ProviderConversationType type , int offset)
        {
            var userModel = GetUserWithConversations(senderId, type);
            // An unknown user yields null rather than an empty list.
            var conversations = userModel?.GetConversations(type);
            // Here offset is a count: with 8 conversations and offset 5, the 5 most recent come
            // back, newest first.
            return conversations?.OrderByDescending(o => o.CreatedDate).Take(offset).ToList();
        }

        public void SetLocation(string senderid, ProviderConversationType type, UserLocation location)
        {
            var userConversation = GetUserWithConversations(senderid, type);
            // An unknown sender is ignored without error.
            if (userConversation == null) return;
            userConversation.UserLocation = location;
            UpdateUserWithConversations(userConversation);
        }

        public void ActivateEmail(string id)
        {
            var userConversation = GetCollectionQuery().SingleOrDefault(a => a.Id == id);
            if(userConversation== null) return;
            // A found user must already have an Email object, or this line throws a
            // NullReferenceException.
            userConversation.Email.EmailIsActivated = true;
            UpdateUserWithConversations(userConversation);
        }


        public List<UserConversations> GetUsersAsContact(List<string> userids)
        {
            // All users are loaded and then filtered in memory. Results follow collection order,
            // and repeated ids in userids do not repeat users.
            return GetCollectionQuery().ToList().Where(a => userids.Any(b => b == a.Id)).ToList();
        }

        public bool UserExistByEmail(string email)
        {
            // Users without an Email object never match.
            return GetCollectionQuery().Any(a => a.Email != null && a.Email.Email == email);
        }
        public UserConversations GetUserByEmail(string  email)
        {
            // This throws if two users share the email.
            return GetCollectionQuery().SingleOrDefault(a => a.Email != null && a.Email.Email == email);
        }
        public List<UserConversations> GetUsersByEmails(List<string> emails)
        {
            // Only users that have an Email object and whose address is in the list are returned.
            return GetCollectionQuery().Where(a => a.Email != null && emails.Contains(a.Email.Email)).ToList();
        }
        public List<UserConversations> GetUserByNames(string term)
        {
            // The term is lowercased before matching, and the whole collection is loaded to test
            // HasThisName in memory; a null term throws.
            return GetCollectionQuery().ToList().Where(a => a.HasThisName(term.ToLower())).ToList();
        }

        public UserConversations GetUserByUserId(string userid)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.Id == userid);
        }

        public List<UserConversations> GetUsers(int start , int offset)
        {
            // Users are sorted by Name ascending, and then start users are skipped and offset
            // users taken, so start 0 with offset 20 gives the first page of 20.
            return GetCollectionQuery().OrderBy(a => a.Name).Skip(start).Take(offset).ToList();
        }

    
    }
}
