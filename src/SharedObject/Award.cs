/*
 * Defines the serializable award model. An abstract Award carries the award name and edition
 * number. AwardForPerson collects AwardItem entries, each pointing to a FilmBase with a status and
 * a value. AwardForFilm collects AwardForFilmItem entries, each pointing to a PersonBase. Both
 * award constructors start Items as an empty list, so items can be added straight away.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public abstract class Award : Data
    {
        [DataMember]
        public string Name
        {
            get; set;
        }

        [DataMember]
        public int EditionNumber
        {
            get; set;
        }
    }

    [Serializable]
    [DataContract]
    public class AwardForPerson : Award
    {
        #region

        public AwardForPerson()
        {
            Items = new List<AwardItem>();
        }

        #endregion

        #region DataMember

        [DataMember]
        public List<AwardItem> Items
        {
            get;set;
        }
        #endregion
    }

    [DataContract]
    public class AwardForFilm : Award
    {
        #region

        public AwardForFilm()
        {
            Items = new List<AwardForFilmItem>();
        }

        #endregion

        #region DataMember

        [DataMember]
        public List<AwardForFilmItem> Items
        {
            get; set;
        }
        #endregion
    }

    [DataContract]
    public class AwardForFilmItem
    {
        public AwardForFilmItem()
        {

        }
        #region DataMember

        /// <summary>
        /// Holds a PersonBase despite the property name, so a film award item refers to a person.
        /// </summary>
        [DataMember]
        public PersonBases.PersonBase Film
        {
            get;
            set;
        }

        [DataMember]
        public AwardType Status
        {
            get;
            set;
        }

        [DataMember]
        public string Value
        {
            get;
            set;
        }
        #endregion
    }


    [Serializable]
    [DataContract]
    public class AwardItem : Data
    {
        public AwardItem()
        {
        }
        /// <summary>
        /// Refers to a film, unlike AwardForFilmItem, whose matching property holds a person.
        /// </summary>
        [DataMember]
        public FilmBase Film
        {
            get;
            set;
        }

        [DataMember]
        public AwardType Status
        {
            get;
            set;
        }

        [DataMember]
        public string Value
        {
            get;
            set;

        }

        
    }
}
