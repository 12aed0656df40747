/*
 * Keeps the recent conversation items exchanged with one sender, tagged with a provider type. The
 * constructors start with an empty list, and Add keeps it bounded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    [Serializable]
    public class ProviderConversations
    {
        public ProviderConversations()
        {
            Conversations = new List<ConversationItem>();
        }
        public ProviderConversations(string senderId): this()
        {
            SenderId = senderId;
        }
        [DataMember]
        public ProviderConversationType ProviderType { get; set; }

        [DataMember]
        public string SenderId { get; set; }

        [DataMember]
        public List<ConversationItem> Conversations { get; set; }

        public void Add(ConversationItem conversation)
        {
            Conversations.Add(conversation);
            // Adds the item, then re-sorts newest first by CreatedDate and keeps ten. An item
            // older than the ten already held is dropped at once, and the list is replaced by a
            // new instance.
            Conversations = Conversations.OrderByDescending(o => o.CreatedDate).Take(10).ToList();
        }
    }
}
