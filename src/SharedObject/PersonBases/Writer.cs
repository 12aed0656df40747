/*
 * Adds nothing to PersonBase beyond implementing IGetListable.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
    [Serializable]
    [DataContract]
    public class Writer : PersonBase, IGetListable
    {
    }
}
