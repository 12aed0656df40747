/*
 * Tells whether a system liked element is a category or a tag for movies.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    [System.Serializable()]
    public enum ElementSystemLikedType
    {
         [EnumMember]
        Category,
        [EnumMember]
        TagForMovies,
    }
}
