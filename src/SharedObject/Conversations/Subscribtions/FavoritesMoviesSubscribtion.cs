/*
 * Keeps two persisted lists of contact strings, Subscribers and Subscriptions, each with its own
 * add, remove and membership check. Adding ignores duplicates, and the methods recreate a list
 * when it is null, which can happen after loading, since the data contract serializer runs no
 * constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;

namespace Common.SharedObject.Conversations.Subscribtions
{
    [DataContract]
    public class FavoritesMoviesSubscribtion
    {
        public FavoritesMoviesSubscribtion()
        {
            Subscribers = new List<string>();
            Subscriptions = new List<string>();
        }
        public void AddSubscriber(string contact)
        {
            if (Subscribers == null) Subscribers = new List<string>();
            // The All check makes adding idempotent: adding the same contact twice leaves one
            // entry, matched by exact ordinal string equality.
            if (Subscribers.All(a => a != contact)) Subscribers.Add(contact);
        }

        public void RemoveSubscriber(string contact)
        {
            Subscribers?.Remove(contact);
        }

        public void AddSubscriptions(string contact)
        {
            if (Subscriptions == null) Subscriptions = new List<string>();
            if (Subscriptions.All(a => a != contact)) Subscriptions.Add(contact);
        }

        public void RemoveSubscriptions(string contact)
        {
            Subscriptions?.Remove(contact);
        }

        public bool AreadySubscribe(string contact)
        {
            // Even though it is only a query, a null list is replaced here by an empty one, so the
            // first call changes state and returns false.
            if (Subscribers != null) return Subscribers.Any(a => a == contact);
            Subscribers = new List<string>();
            return false;
        }

        public bool AreadySubscription(string contact)
        {
            // Same null repair as AreadySubscribe, applied to the Subscriptions list.
            if (Subscriptions != null) return Subscriptions.Any(a => a == contact);
            Subscriptions = new List<string>();
            return false;
        }
        #region Property
        [DataMember]
        public List<string> Subscribers { get; set; }
        [DataMember]
        public List<string> Subscriptions { get; set; }

        #endregion
    }
}
