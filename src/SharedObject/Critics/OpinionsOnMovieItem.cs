/*
 * Serializable pair of a sentence and the count of times it was written.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
    [Serializable]
    [DataContract]
    public class OpinionsOnMovieItem
    {
        [DataMember]
        public int NumberOfPerson { get; set; }

        [DataMember]
        public string Sentence { get; set; }
    }
}
