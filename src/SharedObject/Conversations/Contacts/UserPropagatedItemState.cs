/*
 * Marks a user item as none, received or sent; usable by both data contract and binary
 * serialization.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations.Contacts
{
    [DataContract]
    [System.SerializableAttribute()]
    public enum UserPropagatedItemState
    {
        [EnumMember]
        none,
        [EnumMember]
        received,
        [EnumMember]
        sent
    }
}
