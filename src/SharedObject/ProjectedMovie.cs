/*
 * Projected-movie record parsed from RSS: a link and a projection type. It is valid only when both
 * are set.
 */
using System.Runtime.Serialization;
using Evrifen.Service.Utilities;

namespace Common.SharedObject
{
    [DataContract]
    public class ProjectedMovie : Data, IRssParserModel
    {
        [DataMember]
        public string Link
        {
            get; set;
        }

        [DataMember]
        public MovieProjectedType Type
        {
            get; set;
        }

        /// <summary>
        /// Starts with Type None, so IsValidated returns false until a real type is assigned.
        /// </summary>
        public ProjectedMovie()
        {
            Type = MovieProjectedType.None;
        }

        public ProjectedMovie(string link, MovieProjectedType type)
        {
            this.Link = link;
            this.Type = type;
        }

        /// <summary>
        /// Requires a non-empty link and a Type other than None.
        /// </summary>
        public bool IsValidated()
        {
            return !Utility.IsNullOrEmpty(this.Link) &&
                   this.Type != MovieProjectedType.None;
        }
    }
}
