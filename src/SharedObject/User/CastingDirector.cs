/*
 * Empty TechnicianMember subtype in the User namespace, adding no members.
 */
using System;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.User
{
    [Serializable]
    [DataContract]
    public class CastingDirector : TechnicianMember
    {
        
    }
}
