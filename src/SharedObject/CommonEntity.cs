/*
 * Shared base for named, linked entities, adding alternate names and comment-based critics to
 * Data. The KnownType list lets the data-contract serializer accept Film, Cinema, Series and
 * Person where a CommonEntity is declared. BsonIgnoreExtraElements lets stored documents with
 * fields that have no property still load.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.ESeries;
using MongoDB.Bson.Serialization.Attributes;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [BsonIgnoreExtraElements]
    [DataContract]
    [KnownType(typeof(Film))]
    [KnownType(typeof(Cinemas.Cinema))]
    [KnownType(typeof(Series))]
    [KnownType(typeof(Persons.Person))]
    public class CommonEntity : Data
    {
        [DataMember]
        public string Link
        {
            get; set;
        }

        [DataMember]
        public string Name
        {
            get; set;
        }

        /// <summary>
        /// Starts ExtraNames as an empty list so that callers can append without a null check.
        /// </summary>
        public CommonEntity()
        {
            ExtraNames = new List<string>();
        }

        [DataMember]
        public List<string> ExtraNames
        {
            get; set;
        }

        [DataMember]
        public Critics.CriticsFromComments CriticsFromComments
        {
            get; set;
        }

        public override string GetName()
        {
            // Decodes only "&amp;": "Tom &amp; Jerry" becomes "Tom & Jerry".
            return Name.Replace("&amp;", "&");
        }

        public override string GetLink()
        {
            return this.Link;
        }
    }
}
