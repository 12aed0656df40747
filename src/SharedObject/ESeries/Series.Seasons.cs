/*
 * Adds creators, status, format, seasons and channels to the Series partial class and makes series
 * sortable by name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.ESeries
{
    public partial class Series : Film, IComparable
    {
        [DataMember]
        public List<Creator> Creators { get; set; }

        [DataMember]
        public FilmStatus Status { get; set; }

        [DataMember]
        public string Format { get; set; }

        [DataMember]
        public List<Season> Seasons { get; set; }

        [DataMember]
        public List<Channel> Channels { get; set; }

        /// <summary>
        /// Compares the inherited Name ordinally and case-sensitively. Null sorts first, and "Zoo"
        /// precedes "apple" because 'Z' (90) is below 'a' (97). Any non-Series argument throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;

            var otherSeries = obj as Series;
            if (otherSeries != null)
                return string.Compare(Name, otherSeries.Name, StringComparison.Ordinal);
            throw new Exception($"Exception occur when object try cast to {GetType()}.");
        }
    }
}
