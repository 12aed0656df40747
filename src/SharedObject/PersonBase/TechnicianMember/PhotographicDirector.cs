/*
 * Empty TechnicianMember subtype, base fully qualified since the namespace shares that name.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBase.TechnicianMember
{
    [Serializable]
    [DataContract]
    public class PhotographicDirector : Common.SharedObject.PersonBases.TechnicianMember
    {
    }
}
