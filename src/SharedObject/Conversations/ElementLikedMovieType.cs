using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// Members are serialized by name, so renaming one, even to fix its spelling, breaks stored or
    /// exchanged data.
    /// </summary>
    [DataContract]
    public enum ElementLikedMovieType
    {
        [DataMember]
        MustToSee,
        [DataMember]
        ToSeeMaybe,
        [DataMember]
        NotInterested,
        [DataMember]
        NotInterestedArchived,
        [DataMember]
        AreadySeen,
        [DataMember]
        AlreadySeenAndMyFavorite,
        [DataMember]
        AlreadySeenAnLoved,
        [DataMember]
        AlreadySeenAndLiked,
        [DataMember]
        NotReallyLike,
        [DataMember]
        SeenAndHated,
        [DataMember]
        Archived,
        [DataMember]
        Proposed,
        [DataMember]
        MustToSeeInTheater,
        [DataMember]
        AskForAdvice,
    }
}
