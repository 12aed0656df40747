/*
 * Data-contract enum naming four cinema listing groups: all, always showing, releases of the week,
 * and next.
 */
using System.Runtime.Serialization;

namespace Common
{
  [DataContract]
  public  enum CinemaPersistType
    {
        [EnumMember]
        CinemaAll,
        [EnumMember]
        CinemaAlwaysShowing,
        [EnumMember]
        CinemaReleasesOfTheWeek,
        [EnumMember]
        CinemaNext
    }
}
