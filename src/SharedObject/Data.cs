/*
 * Root of the persisted model. It supplies a string Id that MongoDB stores as an ObjectId, plus
 * virtual accessors for name, link and image. Subclasses override these accessors. Any that are
 * not overridden return a fixed placeholder text.
 */
using System;
using System.Runtime.Serialization;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(Film))]
    [KnownType(typeof(Cinemas.Cinema))]
    [KnownType(typeof(ESeries.Series))]
    [KnownType(typeof(Persons.Person))]
    public class Data : ISearchedResult
    {
        /// <summary>
        /// BsonRepresentation keeps the property a string in code while it is stored as an
        /// ObjectId, so a value that is not a valid ObjectId cannot be saved.
        /// </summary>
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        [DataMember]
        public string Id
        {
            get; set;
        }

        /// <summary>
        /// Id is already a string, so this returns the same text.
        /// </summary>
        public string GetIdStr()
        {
            return Id.ToString();
        }

        public virtual string GetName()
        {
            return "*****to definied on override GetName method";
        }

        public virtual string GetLink()
        {
            return "*****to definied on override GetLink method";
        }

        public virtual string GetImage()
        {
            return "*****to definied on override GetImage method";
        }
    }
}
