/*
 * Data-contract enum telling whether an award entry is appointed or won.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public enum AwardType
    {
        [EnumMember]
        appointed,
        [EnumMember]
        won
    }
}
