/*
 * Fills in a user's Name and Photo for the conversation provider. For Facebook it looks up the
 * profile by the user's sender id. For the emulator it sets a generated name and a fixed picture,
 * and for Skype or None it changes nothing. The user object is changed in place, and saving it is
 * left to the caller.
 */
using System;
using Common.SharedObject.Conversations;
using FacebookHttpLib;

namespace Common.Datas.CollectionFactories
{
    public class UserConversationCompletor
    {
        private readonly UserConversations _user;
        private readonly ProviderConversationType _type;

        public UserConversationCompletor(UserConversations user, ProviderConversationType type)
        {
            _user = user;
            _type = type;
        }

        public void Complete()
        {
            switch (_type)
            {
                case ProviderConversationType.Facebook:
                    var facebookHandler = new FacebookApiHandler();
                    var profile = facebookHandler.GetFacebookProfile(_user.GetSenderId());
                    // The first and last names are joined with a space, so "Ana" and "Ruiz" become
                    // "Ana Ruiz".
                    _user.Name = string.Format("{0} {1}", profile.FirstName, profile.LastName);
                    _user.Photo = profile.ProfilePic;
                    break;
                case ProviderConversationType.MicrosoftEmulator:
                    // Next(1, 100) yields 1 to 99 because the upper bound is exclusive, and each
                    // call picks a new number, so repeated completion can rename the user.
                    _user.Name = string.Format("User {0}", new Random().Next(1, 100));
                    _user.Photo = "http://bot.service.example/Images/profile.photo.png";
                    break;
                case ProviderConversationType.Skype:
                    break;
                case ProviderConversationType.None:
                    break;
                default:
                    // Only values outside the enum's named members reach this branch.
                    throw new ArgumentOutOfRangeException(nameof(_type), _type, null);
            }
        }
    }
}
