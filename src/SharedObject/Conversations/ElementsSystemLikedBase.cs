/*
 * Base state for a liked-element collection: when it was last updated and the last element asked
 * about, both read by subclass re-ask checks.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class ElementsSystemLikedBase
    {
        [DataMember]
        public DateTime UpdateDate { get; set; }
         [DataMember]
        public string LastAskedElement { get; set; }
    }
}
