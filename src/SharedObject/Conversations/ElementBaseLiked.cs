/*
 * Data-contract base for liked items, holding an integer degree, a pattern string and a free
 * comment that the element, criterion and role likes inherit.
 */
using System;
using Common.SharedObject.Deserializers;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class ElementBaseLiked : IAddableToUserElements
    {
        [DataMember]
        public int Degree { get; set; }

        [DataMember]
        public string Pattern { get; set; }

        [DataMember]
        public string Comment { get; set; }
    }
}
