/*
 * PersonBase subtype marked IGetListable; it adds no members of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
    [Serializable]
    [DataContract]
    public class Creator : PersonBase, IGetListable
    {
    }
}
