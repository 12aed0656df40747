/*
 * Serializable episode record with name, position, production date, duration and link; it is a
 * plain data holder with no behaviour.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.ESeries
{
    [Serializable]
    [DataContract]
    public class Episode
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Position { get; set; }

        [DataMember]
        public DateTime ProductionDate { get; set; }

        [DataMember]
        public int Duration { get; set; }

        [DataMember]
        public string Link { get; set; }
    }
}
