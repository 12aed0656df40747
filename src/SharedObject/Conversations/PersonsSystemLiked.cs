/*
 * Collection of liked persons with the shared update and last-asked state; the constructor starts
 * it with an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public class PersonsSystemLiked : ElementsSystemLikedBase
    {
        public PersonsSystemLiked() { Elements = new List<PersonLiked>(); }
        [DataMember]
        public List<PersonLiked> Elements { get; set; }
    }
}
