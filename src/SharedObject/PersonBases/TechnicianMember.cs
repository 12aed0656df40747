/*
 * Memberless PersonBase subtype used as the base for several empty role subclasses.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
    [Serializable]
    [DataContract]
    public class TechnicianMember : PersonBase
    {
    }
}
