/*
 * Memberless PersonBase subtype that also implements IGetListable.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
    [Serializable]
    [DataContract]
    public class Director : PersonBase, IGetListable
    {
    }
}
