/*
 * Rating choices Monumental, Excellent, ItGoes, Bad and Mediocre, serialized by name as data
 * contract members.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public enum NoteOptionsChoiceType
    {
        [EnumMember]
        Monumental,
        [EnumMember]
        Excellent,
        [EnumMember]
        ItGoes,
        [EnumMember]
        Bad,
        [EnumMember]
        Mediocre
    }
}
