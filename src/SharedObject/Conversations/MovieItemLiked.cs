/*
 * One rated criterion of a movie, adding an evaluation type to the base degree, pattern and
 * comment.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public class MovieItemLiked: ElementBaseLiked
    {
        [DataMember]
        public EvaluateElementType Type { get; set; }
    }
}
