/*
 * Serializes a movie's critic opinions as three groups: excellent, just good and bad.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
    [DataContract]
    public partial class CriticsFromComments
    {
        [DataMember]
        public OpinionsOnMovie ExcellentOpinionsOnMovie { get; set; }

        [DataMember]
        public OpinionsOnMovie JustGoodOpinionsOnMovie { get; set; }

        [DataMember]
        public OpinionsOnMovie BadOpinionsOnMovie { get; set; }

        /// <summary>
        /// True once at least one of the three groups is set, and false only when all three are
        /// null.
        /// </summary>
        public bool IsReady()
        {
            return !(ExcellentOpinionsOnMovie == null && JustGoodOpinionsOnMovie == null) ||
                   BadOpinionsOnMovie != null;
        }
    }
}
