/*
 * Memberless TechnicianMember subtype; the base is fully qualified because this namespace ends in
 * TechnicianMember.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBase.TechnicianMember
{
    [Serializable]
    [DataContract]
    public class ArtisticDirector : Common.SharedObject.PersonBases.TechnicianMember
    {
    }
}
