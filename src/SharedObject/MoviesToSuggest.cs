/*
 * Tracks movie suggestions for one user as a list of links, each flagged as suggested or not,
 * along with creation and update dates. ToCompile marks whether the list needs computing.
 * ToCompute reads that flag, and LockCompile clears it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public class MoviesToSuggest : Data, IMoviesToSuggest
    {
        public MoviesToSuggest()
        {
            Items = new List<MoviesToSuggestItem>();
        }

        [DataMember]
        public List<MoviesToSuggestItem> Items { get; set; }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public DateTime CreationDate { get; set; }

        [DataMember]
        public DateTime UpdatedDate { get; set; }

        [DataMember]
        public bool ToCompile { get; set; }

        public bool ToCompute()
        {
            return ToCompile;
        }

        /// <summary>
        /// Sets ToCompile to false, so ToCompute returns false until ToCompile is set to true
        /// again.
        /// </summary>
        public void LockCompile()
        {
            ToCompile = false;
        }
    }

    [DataContract]
    public class MoviesToSuggestItem
    {
        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public bool Suggested { get; set; }
    }
}
