/*
 * Names which source set a movie to remind a user of.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public enum UserMovieToRemindSetterType
    {
        /// <summary>
        /// None is pinned to -1, so the next member, RemindMustToSeeSource, gets 0 and
        /// OnDisplayMovieSource gets 6.
        /// </summary>
        [EnumMember]
        None = -1,
        [EnumMember]
        RemindMustToSeeSource,
        [EnumMember]
        ToWatchReportSource,
        [EnumMember]
        FavoriteMovieSource,
        [EnumMember]
        SharedMovieSource,
        [EnumMember]
        ConsultedMovieSource,
        [EnumMember]
        NotifiedMovieSource,
        [EnumMember]
        OnDisplayMovieSource
    }
}
