/*
 * Lists how a user places a movie: wanting to see it, not interested, seen with a verdict,
 * archived, proposed or asking for advice.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public enum ElementLikedMovieType
    {
        /// <summary>
        /// Members are serialized by name, so renaming any of them, AreadySeen included, changes
        /// the stored and exchanged form.
        /// </summary>
        [EnumMember]
        MustToSee,
        [EnumMember]
        ToSeeMaybe,
        [EnumMember]
        NotInterested,
        [EnumMember]
        NotInterestedArchived,
        [EnumMember]
        AreadySeen,
        [EnumMember]
        AlreadySeenAndMyFavorite,
        [EnumMember]
        AlreadySeenAnLoved,
        [EnumMember]
        AlreadySeenAndLiked,
        [EnumMember]
        NotReallyLike,
        [EnumMember]
        SeenAndHated,
        [EnumMember]
        Archived,
        [EnumMember]
        Proposed,
        [EnumMember]
        MustToSeeInTheater,
        [EnumMember]
        AskForAdvice,
    }
}
