/*
 * Models movie contributions from a named provider. The provider holds a set of categories, and
 * each category holds a list of movie items. Categories compare and hash by Name, so the
 * provider's HashSet keeps at most one category for each name. Movie items also compare by Name
 * only, so two items for the same title with different years are equal.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class ContributionMoviesCategory: IEquatable<ContributionMoviesCategory>
    {
        /// <summary>
        /// Starts both lists empty so that movies and extra names can be added at once.
        /// </summary>
        public ContributionMoviesCategory()
        {
            Movies = new List<ContributionMoviesItem>();
            ExtraNames = new List<string>();
        }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<string> ExtraNames { get; set; }

        [DataMember]
        public string Searcheable { get; set; }

        [DataMember]
        public List<ContributionMoviesItem> Movies { get; set; }

        /// <summary>
        /// Only Name takes part in the comparison. Id, ExtraNames, Searcheable and Movies are
        /// ignored.
        /// </summary>
        public bool Equals(ContributionMoviesCategory other)
        {
            if (other == null) return false;
            if (Object.ReferenceEquals(this, other)) return true;

            return Name.Equals(other.Name);
        }

        /// <summary>
        /// Hashes the Name, as Equals compares it, so the provider's set keeps one category a name.
        /// </summary>
        public override int GetHashCode()
        {
            return Name?.GetHashCode() ?? 0;
        }
    }

    [Serializable]
    [DataContract]
    public class ContributionMoviesProvider : Data
    {
        public ContributionMoviesProvider()
        {
            // Starts with an empty set that relies on the category's Equals and GetHashCode to
            // reject a second category with the same name.
            Categories = new HashSet<ContributionMoviesCategory>();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime UpdateDate { get; set; }

        [DataMember]
        public HashSet<ContributionMoviesCategory> Categories { get; set; }
    }

    [Serializable]
    [DataContract]
    public class ContributionMoviesItem : IEquatable<ContributionMoviesItem>
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Year { get; set; }

        /// <summary>
        /// Compares by Name alone, so Year plays no part in equality.
        /// </summary>
        public bool Equals(ContributionMoviesItem other)
        {
            if (other == null) return false;
            if (Object.ReferenceEquals(this, other)) return true;

            return Name.Equals(other.Name);
        }
    }
}
