/*
 * Serializable Data subtype for a question: an element, a query text, a popularity count and a
 * position.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Questions
{
    [DataContract]
    public class Question : Data
    {
        [DataMember]
        public string Element { get; set; }

        [DataMember]
        public string Query { get; set; }

        [DataMember]
        public long Popularity { get; set; }

        [DataMember]
        public long Position { get; set; }
    }
}
