/*
 * A liked person: the PersonBase data plus a degree and a pattern, serialized as a data contract.
 */
using Common.SharedObject.Deserializers;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public class PersonLiked : PersonBases.PersonBase, IAddableToUserElements
    {
        [DataMember]
        public int Degree { get; set; }
        [DataMember]
        public string Pattern { get; set; }

    }
}
