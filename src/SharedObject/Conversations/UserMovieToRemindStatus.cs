/*
 * Statuses of a movie to remind, declared from ReadyToActivate (0) to Closed (6); members
 * serialize by name, so Wacthing and Wacthed must keep their spelling.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations {
    [DataContract]
    public enum UserMovieToRemindStatus {
        [EnumMember]
        ReadyToActivate,
        [EnumMember]
        Activated,
        [EnumMember]
        ReadyToRemind,
        [EnumMember]
        Suggested,
        [EnumMember]
        Wacthing,
        [EnumMember]
        Wacthed,
        [EnumMember]
        Closed,
    }
}
