/*
 * Serializable record of one conversation message: its type, creation time, the sending and
 * receiving participant kinds, the text, and an untyped payload.
 */
using System;
using System.Runtime.Serialization;


namespace Common.SharedObject.Conversations
{
    [DataContract]
    [Serializable]
    public class ConversationItem
    {
        [DataMember]
        public ConversationType Type { get; set; }

        /// <summary>
        /// ProviderConversations.Add sorts items by this value and keeps only the ten newest.
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public ConversationParticipantType From { get; set; }

        [DataMember]
        public ConversationParticipantType To { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public Object UserInfo { get; set; }
    }
}
