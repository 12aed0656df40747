/*
 * Memberless TechnicianMember subtype; here the using directive makes the short base name resolve.
 */
using System;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.User
{
    [Serializable]
    [DataContract]
    public class ArtisticSupervisor : TechnicianMember
    {
    }
}
