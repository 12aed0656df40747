/*
 * Groups the per-criterion ratings of one movie and derives from them whether a general rating
 * exists and an average score.
 */
using System.Collections.Generic;
using System.Linq;

using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public class MovieLikedEvaluatePack
    {
        public MovieLikedEvaluatePack()
        {
            Elements = new List<MovieItemLiked>();
        }

        [DataMember]
        public List<MovieItemLiked> Elements { get; set; }

        [DataMember]
        public EvaluateElementType Type { get; set; }

        public bool IsNoted()
        {
            // Noted means at least one criterion of type General exists, whatever its degree.
            return Elements.Any(a => a.Type == EvaluateElementType.General);
        }

        public double GetGlobalNote()
        {
            if (Elements == null || !Elements.Any())
                return 0;
            var sum = Elements.Sum(a => a.Degree);
            // Sum and Count are both int, so the division truncates before conversion to double:
            // degrees 3 and 4 give 7 / 2 = 3.
            return sum / Elements.Count;
        }
    }
}
