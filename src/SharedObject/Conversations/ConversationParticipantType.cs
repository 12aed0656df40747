/*
 * Kinds of conversation participant: a Facebook user, the cinema bot, the Microsoft emulator bot,
 * or Skype.
 */
using System.Runtime.Serialization;


namespace Common.SharedObject.Conversations
{
    [DataContract]
    public enum ConversationParticipantType
    {
        [EnumMember]
        FacebookUser,
        [EnumMember]
        CineBot,
        [EnumMember]
        MicrosoftEmulatorBot,
        [EnumMember]
        Skype


    }
}
