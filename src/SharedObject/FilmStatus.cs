/*
 * Flag values for a film's production stage; 1 and 2 occupy separate bits, so they combine to 3.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    [Flags]
    public enum FilmStatus
    {
        [EnumMember]
        InProduction = 1,
        [EnumMember]
        ProductionCompleted = 2
    }
}
