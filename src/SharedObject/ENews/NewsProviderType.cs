/*
 * Names the news providers an item can come from, as data contract members.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.ENews
{
    [DataContract]
    public enum NewsProviderType
    {
        [EnumMember]
        Allocine,
        [EnumMember]
        CommeauCinema
    }
}
