/*
 * Names the conversation provider; None is declared last, so its numeric value is 3 rather than 0.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public enum ProviderConversationType
    {
        [EnumMember]
        Facebook,
        [EnumMember]
        Skype,
        [EnumMember]
        MicrosoftEmulator,
        [EnumMember]
        None
   }
}
