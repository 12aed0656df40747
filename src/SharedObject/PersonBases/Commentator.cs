/*
 * PersonBase subtype holding a person's critiques; Critics is not initialised, so it stays null
 * until set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.Critics;

namespace Common.SharedObject.PersonBases
{
    [Serializable]
    [DataContract]
    public class Commentator : PersonBase
    {
        [DataMember]
        public List<EntityCritics> Critics { get; set; }
    }
}
