/*
 * Categories of projected movie lists; None is the last member, value 3, not the default zero.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public enum MovieProjectedType
    {

        [EnumMember]
        ThisWeek,
        [EnumMember]
        AlwaysProjected,
        [EnumMember]
        MostConsulted,
        [EnumMember]
        None
    }
}
