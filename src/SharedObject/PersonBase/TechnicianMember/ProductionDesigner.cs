/*
 * Memberless subtype; the base needs full qualification because the namespace ends in
 * TechnicianMember.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBase.TechnicianMember
{
    [Serializable]
    [DataContract]
    public class ProductionDesigner : Common.SharedObject.PersonBases.TechnicianMember
    {
    }
}
