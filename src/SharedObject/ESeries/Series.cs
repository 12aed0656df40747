using System;
using System.Collections.Generic;
using MongoDB.Bson.Serialization.Attributes;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.ESeries {
    /// <summary>
    /// Unknown fields in stored documents are ignored on load instead of failing.
    /// </summary>
    [Serializable]
    [BsonIgnoreExtraElements]
    [DataContract(Namespace = "")]
    public class Series :CommonEntity {
        public Series()
        {
            // DateTime.MinValue marks both dates as not yet known.
            Start = nextDayHour = DateTime.MinValue;
            // Lists start empty so callers can iterate or add without null checks.
            Seasons = new List<Season>();
            Producers = new List<Producer>();
            Directors = new List<Director>();
            Actors = new List<Actor>();
            Creators = new List<Creator>();
            // Nationality and Photo start empty, so GetImage returns "" rather than null for a new
            // series.
            Nationality = string.Empty;
            Contributions = new List<Contribution>();
            Photo = string.Empty;

        }
        #region DataMember

        [DataMember]
        public DateTime Start
        {
            get; set;
        }

        [DataMember]
        public List<Season> Seasons
        {
            get; set;
        }

        [DataMember]
        public List<Producer> Producers
        {
            get; set;
        }

        [DataMember]
        public List<Director> Directors
        {
            get; set;
        }

        [DataMember]
        public List<Actor> Actors
        {
            get; set;
        }

        [DataMember]
        public List<Creator> Creators
        {
            get; set;
        }

        [DataMember]
        public List<Contribution> Contributions
        {
            get; set;
        }

        [DataMember]
        public string Photo
        {
            get; set;
        }

        #endregion

        /// <summary>
        /// Stored and serialized under this lowercase name.
        /// </summary>
        [DataMember]
        public DateTime nextDayHour
        {
            get; set;
        }

        [DataMember]
        public string Nationality
        {
            get; set;
        }

        #region Method
        public override string GetImage()
        {
            return this.Photo;
        }

        public override string GetLink()
        {
            return this.Link;
        }

        #endregion
    }

}
