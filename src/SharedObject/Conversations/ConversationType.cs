/*
 * Conversation kinds; Message is the only member defined.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public enum ConversationType
    {
        [EnumMember]
        Message
    }
}
