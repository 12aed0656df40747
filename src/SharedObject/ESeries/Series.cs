/*
 * Partial part of Series that sets the defaults for its collections and dates and supplies its
 * image and link accessors. Both dates start at DateTime.MinValue, which code can treat as "not
 * set". Nationality and Photo start as empty strings, and the collections set here start as empty
 * lists.
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson.Serialization.Attributes;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.ESeries {
    [Serializable]
    [BsonIgnoreExtraElements]
    [DataContract(Namespace = "")]
    public partial class Series {
        public Series()
        {
            // Assigns MinValue to nextDayHour first, then to Start, through the chained
            // assignment.
            Start = nextDayHour = DateTime.MinValue;
            Seasons = new List<Season>();
            Producers = new List<Producer>();
            Directors = new List<Director>();
            Actors = new List<Actor>();
            Creators = new List<Creator>();
            Nationality = string.Empty;
            Contributions = new List<Contribution>();
            Photo = string.Empty;
            Channels = new List<Channel>();
            Photos = new List<Photo>();

        }
        #region DataMember

        [DataMember]
        public DateTime Start
        {
            get; set;
        }

        [DataMember]
        public List<Contribution> Contributions
        {
            get; set;
        }

        #endregion

        [DataMember]
        public DateTime nextDayHour
        {
            get; set;
        }

        #region Method
        /// <summary>
        /// Returns Photo, which the constructor sets to an empty string rather than null.
        /// </summary>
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
