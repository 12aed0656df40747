/*
 * Serializable base for people, exposing full name, link and photo through the Data overrides and
 * comparing people by full name. The KnownType attributes let DataContractSerializer accept
 * Creator, Writer, Producer, Director and Actor instances where PersonBase is declared.
 */
using System;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;

namespace Common.SharedObject.PersonBases
{
    [Serializable]
    [DataContract]
    [KnownType(typeof (Creator))]
    [KnownType(typeof (Writer))]
    [KnownType(typeof (Producer))]
    [KnownType(typeof (Director))]
    [KnownType(typeof (Actor))]
    public class PersonBase : Data, IEquatable<PersonBase>, ILinkable
    {
        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string Photo { get; set; }

        [DataMember]
        public string Link { get; set; }

        public override string GetName()
        {
            return FullName;
        }

        public override string GetLink()
        {
            return Link;
        }

        public override string GetImage()
        {
            return Photo;
        }

        /// <summary>
        /// Two people are equal when they are the same object or their FullName strings match
        /// exactly, case included; FirstName, LastName, Photo and Link are ignored.
        /// </summary>
        public bool Equals(PersonBase other)
        {
            if (other == null)
                return false;

            return ReferenceEquals(this, other) || string.Equals(FullName, other.FullName);
        }
    }
}
