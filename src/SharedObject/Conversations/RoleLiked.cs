/*
 * A liked role in a movie: the actor as Person and the role name, plus the base degree, pattern
 * and comment.
 */
using System;
using Common.SharedObject.PersonBases;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    [Serializable]
    public class RoleLiked : ElementBaseLiked, IRoleLiked, IActorLiked
    {
        /// <summary>
        /// Read-only alias for Person; only Person itself carries DataMember.
        /// </summary>
        public Actor Actor => Person;

        [DataMember]
        public Actor Person { get; set; }

        [DataMember]
        public string Role { get; set; }
    }
}
