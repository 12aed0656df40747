/*
 * Serializable contract for one note value, how many voters gave it, and that count as a
 * percentage.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
    [Serializable]
    [DataContract]
    public class CriticNote
    {
        [DataMember]
        public int Note { get; set; }

        [DataMember]
        public int VotersCount { get; set; }

        [DataMember]
        public double VotersCountPourcent { get; set; }
    }
}
