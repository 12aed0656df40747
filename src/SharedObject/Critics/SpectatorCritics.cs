/*
 * Serializable container pairing a list of notes, initialised empty, with grouped comment
 * opinions, which stay null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
    [Serializable]
    [DataContract]
    public class SpectatorCritics
    {
        public SpectatorCritics()
        {
            Notes = new List<CriticNote>();
        }

        [DataMember]
        public List<CriticNote> Notes { get; set; }

        [DataMember]
        public CriticsFromComments CriticsFromComments { get; set; }
    }
}
