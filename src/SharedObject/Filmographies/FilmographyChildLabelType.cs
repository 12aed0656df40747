/*
 * Tells whether a filmography entry's label is a job or a role.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Filmographies
{
    [DataContract]
    public enum FilmographyChildLabelType
    {
        [EnumMember]
        Job,
        [EnumMember]
        Role
    }
}
