/*
 * Kinds of video clip: teaser, trailer, emission or extract, serialized through data-contract
 * attributes.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    [Flags]
    public enum VideoType
    {
        [EnumMember]
        teaser,
        [EnumMember]
        trailer,
        [EnumMember]
        emission,
        [EnumMember]
        extract
    }
}
