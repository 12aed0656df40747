/*
 * Kinds of filmography credit, numbered 0 to 5 from Director to Participant.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Filmographies
{
    [DataContract]
    [System.Flags]
    public enum FilmographyType
    {
        [EnumMember]
        Director = 0,
        [EnumMember]
        Actor = 1,
        [EnumMember]
        ScriptWriter = 2,
        [EnumMember]
        Producer = 3,
        [EnumMember]
        Music = 4,
        Participant = 5
    }
}
