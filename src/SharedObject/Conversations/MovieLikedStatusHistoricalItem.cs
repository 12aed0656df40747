/*
 * A timestamped entry in a movie's status history, holding a pattern and the local time the entry
 * was created.
 */
using System;

using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public class MovieLikedStatusHistoricalItem
    {
        /// <summary>
        /// The only constructor requires the pattern and stamps Date itself.
        /// </summary>
        public MovieLikedStatusHistoricalItem(string pattern)
        {
            Pattern = pattern;
            Date = DateTime.Now;
        }

        [DataMember]
        public string Pattern { get; set; }

        [DataMember]
        public DateTime Date { get; set; }
    }
}
