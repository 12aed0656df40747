/*
 * Aspects a movie evaluation can rate: general, scenario, action effect, special effects, actor
 * games, comedy, thriller, animation and horror; General is the default zero value.
 */
using System.Runtime.Serialization;
namespace Common.SharedObject
{
    [DataContract]
    public enum EvaluateElementType
    {

        [EnumMember]
        General,
        [EnumMember]
        Scenario,
        [EnumMember]
        ActionEffect,
        [EnumMember]
        SpecialEffects,
        [EnumMember]
        ActorGames,
        [EnumMember]
        Comedy,
        [EnumMember]
        Thriller,
        [EnumMember]
        Animation,
        [EnumMember]
        Horror
    }
}
