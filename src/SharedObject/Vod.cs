/*
 * Serializable holder for a single link string, with no other members.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class Vod
    {
        [DataMember]
        public string Link { get; set; }
    }
}
