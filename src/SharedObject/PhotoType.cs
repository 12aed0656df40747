/*
 * Data-contract enum distinguishing a poster from an image.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    [Flags]
    public enum PhotoType
    {
        [EnumMember]
        poster,
        [EnumMember]
        image

    }
}
