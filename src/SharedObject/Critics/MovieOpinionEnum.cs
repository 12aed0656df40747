/*
 * A critic's opinion of a movie: None is 0 and so the default, then Excellent, JustGood or Bad.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
    [DataContract]
    public enum MovieOpinionEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        Excellent,
        [EnumMember]
        JustGood,
        [EnumMember]
        Bad
    }
}
