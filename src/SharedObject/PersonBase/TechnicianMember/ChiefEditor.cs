/*
 * Adds no members; full qualification avoids clashing with the enclosing TechnicianMember
 * namespace.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBase.TechnicianMember
{
    [Serializable]
    [DataContract]
    public class ChiefEditor : Common.SharedObject.PersonBases.TechnicianMember
    {
    }
}
