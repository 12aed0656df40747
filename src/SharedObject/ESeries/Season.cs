/*
 * Serializable season record with ratings, production dates, episodes, and the people, videos,
 * photos, Dvd and Vod entries tied to it. ToString summarises it by name and episode count.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.ESeries
{
    [Serializable]
    [DataContract]
    public class Season
    {
        /// <summary>
        /// All eight lists start empty so callers and ToString can use them at once.
        /// DataContractSerializer does not run constructors, so a list missing from serialized
        /// input stays null.
        /// </summary>
        public Season()
        {
            Episodes = new List<Episode>();
            Videos = new List<Video>();
            Photos = new List<Photo>();
            Actors = new List<Actor>();
            Directors = new List<Director>();
            Producers = new List<Producer>();
            Dvds = new List<Dvd>();
            Vods = new List<Vod>();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public double Note { get; set; }

        [DataMember]
        public long Notants { get; set; }

        [DataMember]
        public int ProductionYear { get; set; }

        [DataMember]
        public DateTime ProductionDate { get; set; }

        [DataMember]
        public List<Episode> Episodes { get; set; }

        [DataMember]
        public int Position { get; set; }

        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public List<Video> Videos { get; set; }

        [DataMember]
        public List<Photo> Photos { get; set; }

        [DataMember]
        public List<Actor> Actors { get; set; }

        [DataMember]
        public List<Director> Directors { get; set; }

        [DataMember]
        public List<Producer> Producers { get; set; }

        [DataMember]
        public List<Dvd> Dvds { get; set; }

        [DataMember]
        public List<Vod> Vods { get; set; }

        /// <summary>
        /// For Name "Season 1" with 10 episodes this gives "Season 1 - 10 episodes"; it throws if
        /// Episodes was set to null.
        /// </summary>
        public override string ToString()
        {
            return $"{Name} - {Episodes.Count} episodes";
        }
    }
}
