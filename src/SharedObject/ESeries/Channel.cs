/*
 * Serializable Data subtype describing a channel by its name, link and logo string.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.ESeries
{
    [Serializable]
    [DataContract]
    public class Channel : Data
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public string Logo { get; set; }
    }
}
