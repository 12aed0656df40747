/*
 * Trailer record parsed from RSS: the entity name, link, date and an attached Video. The
 * four-argument constructor copies the link and title into the Video and adds the photo as its
 * image.
 */
using System;
using System.Runtime.Serialization;
using Evrifen.Service.Utilities;

namespace Common.SharedObject
{
    [DataContract]
    public class Trailer : Data, IRssParserModel
    {
        [DataMember]
        public string EntityName
        {
            get; set;
        }

        [DataMember]
        public string EntityLink
        {
            get; set;
        }

        [DataMember]
        public Video Video
        {
            get; set;
        }

        [DataMember]
        public DateTime Date
        {
            get; set;
        }

        public Trailer()
        {
        }

        /// <summary>
        /// The Video reuses EntityLink and EntityName, so the trailer and its video share the same
        /// link and title.
        /// </summary>
        public Trailer(string link, string title, DateTime date, string photo)
        {
            this.EntityLink = link;
            this.EntityName = title;
            this.Date = date;
            this.Video = new Video
            {
                Link = EntityLink,
                Title = EntityName,
                Image = photo
            };
        }

        /// <summary>
        /// Requires a non-empty name and link and a Date after DateTime.MinValue. A trailer built
        /// with the parameterless constructor keeps the default date and so fails.
        /// </summary>
        public bool IsValidated()
        {
            return !this.EntityName.IsNullOrEmpty() &&
                   !this.EntityLink.IsNullOrEmpty() &&
                   this.Date > DateTime.MinValue;
        }
    }
}
