/*
 * Enumerates the kinds of user action a session can concern: favorites, watch lists, sharing,
 * proposing or inviting contacts to a movie, choosing theater dates, asking advice, contacts'
 * notes, comments and conversations. None comes first and is therefore the default zero value. The
 * data-contract attributes serialize members by name.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Cinemas
{
    [DataContract]
    public enum ElementSessionType
    {

        [EnumMember]
        None,
        [EnumMember]
        AddMovieToFavorite,
        [EnumMember]
        AddMovieToWatch,
        [EnumMember]
        Actor,
        [EnumMember]
        Serie,
        [EnumMember]
        Emission,
        [EnumMember]
        Email,
        [EnumMember]
        ShareMovie,
        [EnumMember]
        ViewFavoritesContactMovies,
        [EnumMember]
        ViewMoviesToWatchByContact,
        [EnumMember]
        ProposeMovie,
        [EnumMember]
        InviteContactToWatchMovie,
        [EnumMember]
        SpecificDateToWatchMovieInTheater,
        [EnumMember]
        ChooseMovieAndSpecificDateToWatchInTheater,
        [EnumMember]
        AskAdviceForMovieAtContact,
        [EnumMember]
        ViewContactsNote,
        [EnumMember]
        CommentMovie,
        [EnumMember]
        UserConversationContact,
        [EnumMember]
        ToAdviseMovie



    }
}
