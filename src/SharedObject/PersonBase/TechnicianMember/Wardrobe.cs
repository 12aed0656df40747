/*
 * Empty subtype whose base is fully qualified, as the namespace is also named TechnicianMember.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBase.TechnicianMember
{
    [Serializable]
    [DataContract]
    public class Wardrobe : Common.SharedObject.PersonBases.TechnicianMember
    {
    }
}
