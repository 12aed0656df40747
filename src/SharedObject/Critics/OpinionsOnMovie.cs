/*
 * Serializable group of counted sentences for one opinion level, with a percentage figure; Items
 * starts as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
    [Serializable]
    [DataContract]
    public class OpinionsOnMovie
    {
        public OpinionsOnMovie()
        {
            Items = new List<OpinionsOnMovieItem>();
        }

        [DataMember]
        public MovieOpinionEnum Type { get; set; }

        /// <summary>
        /// Can exceed 100 when commentators write several sentences.
        /// </summary>
        [DataMember]
        public double Poucentage { get; set; }

        [DataMember]
        public List<OpinionsOnMovieItem> Items { get; set; }
    }
}
