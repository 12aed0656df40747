/*
 * Kinds of film news item; None is last, so its value is 5 and the enum's default value 0 is
 * Shooting.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.ENews
{

    [DataContract]
    public enum NewsType
    {
        [EnumMember]
        Shooting,
        [EnumMember]
        Stars,
        [EnumMember]
        BoxOffice,
        [EnumMember]
        ProgrammTV,
        [EnumMember]
        Unusual,
        [EnumMember]
        None,
    }
}
