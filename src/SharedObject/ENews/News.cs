/*
 * Serializable news item with text fields, a provider and a type, image and social lists, and
 * linked people and films. IsValidated decides whether the item is usable. GetImage and GetLink
 * override members of its Data base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evrifen.Service.Utilities;

namespace Common.SharedObject.ENews
{
    [DataContract]
    public class News : Data, IRssParserModel
    {
        /// <summary>
        /// Facebook is the only list left null here.
        /// </summary>
        public News()
        {
            Images = new List<string>();
            Persons = new List<PersonBases.PersonBase>();
            Series = new List<FilmBase>();
            Movies = new List<FilmBase>();
            Instagrams = new List<string>();
            Twitters = new List<string>();
        }

        [DataMember]
        public NewsType Type { get; set; }

        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Content { get; set; }

        [DataMember]
        public string DisqusLink { get; set; }

        [DataMember]
        public List<string> Images { get; set; }

        [DataMember]
        public List<PersonBases.PersonBase> Persons { get; set; }

        [DataMember]
        public List<FilmBase> Series { get; set; }

        [DataMember]
        public List<FilmBase> Movies { get; set; }

        [DataMember]
        public NewsProviderType Provider { get; set; }

        [DataMember]
        public List<string> Instagrams { get; set; }

        [DataMember]
        public List<string> Twitters { get; set; }

        [DataMember]
        public List<string> Facebook { get; set; }

        /// <summary>
        /// Does not chain to the parameterless constructor, so Series, Movies, Instagrams, Twitters
        /// and Facebook stay null; Images and Persons are whatever the caller passed.
        /// </summary>
        public News(string link, string title, string content, List<string> images, DateTime date,
            List<PersonBases.PersonBase> persons)
        {
            Link = link;
            Title = title;
            Images = images;
            Date = date;
            Content = content;
            Persons = persons;
        }

        /// <summary>
        /// Requires non-empty Link, Title and Content and at least one image; Description, Date and
        /// the other lists are not checked.
        /// </summary>
        public bool IsValidated()
        {
            return !Link.IsNullOrEmpty() && !Title.IsNullOrEmpty() && !Content.IsNullOrEmpty() && Images != null &&
                   Images.Any();
        }

        /// <summary>
        /// Falls back to a fixed placeholder image URL when there are no images; otherwise returns
        /// the first entry, which may itself be null or empty.
        /// </summary>
        public override string GetImage()
        {
            return Images == null || !Images.Any()
                ? "http://bot.service.example/Images/no-photo.png"
                : Images.FirstOrDefault();
        }

        public override string GetLink()
        {
            return Link;
        }
    }
}
