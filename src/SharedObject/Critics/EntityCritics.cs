/*
 * Serializable record of one critique: target movie link, opinion level, written sentences, a date
 * and a note.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
    [Serializable]
    [DataContract]
    public class EntityCritics
    {
        /// <summary>
        /// Sentences starts empty so it can be iterated without a null check.
        /// </summary>
        public EntityCritics()
        {
            Sentences = new List<string>();
        }

        [DataMember]
        public string MovieLink { get; set; }

        [DataMember]
        public MovieOpinionEnum Opinion { get; set; }

        [DataMember]
        public List<string> Sentences { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public double Note { get; set; }
    }
}
