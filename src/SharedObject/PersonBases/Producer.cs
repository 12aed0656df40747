/*
 * PersonBase subtype tagged with IGetListable and adding no members.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
    [Serializable]
    [DataContract]
    public class Producer : PersonBase, IGetListable
    {
    }
}
