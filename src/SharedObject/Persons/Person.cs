/*
 * Serializable person profile with identity, birth details, awards, ratings, filmography, and
 * collections of photos, videos, Dvd and Vod entries. BsonIgnoreExtraElements makes the MongoDB
 * driver skip stored fields that have no matching property instead of failing. GetImage picks the
 * picture to show, preferring the main photo and falling back to the promotional set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.Filmographies;
using Evrifen.Service.Utilities;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Persons
{
    [Serializable]
    [BsonIgnoreExtraElements]
    [DataContract]
    public class Person : CommonEntity
    {
        /// <summary>
        /// Every collection starts empty, so GetImage can read PromotionalPhotos without a null
        /// check after normal construction.
        /// </summary>
        public Person()
        {
            Crafts = new List<string>();
            Awards = new List<AwardForPerson>();
            Filmography = new List<FilmographyItem>();
            BestMovies = new List<FilmBase>();
            MoviePhotos = new HashSet<Photo>();
            PromotionalPhotos = new HashSet<Photo>();
            SeriesPhotos = new HashSet<Photo>();
            InterviewVideos = new HashSet<Video>();
            ReportsVideos = new HashSet<Video>();
            SeriesVideos = new HashSet<Video>();
            EmissionVideos = new HashSet<Video>();
            MoviesVideos = new HashSet<Video>();
            Dvds = new HashSet<Dvd>();
            Vods = new HashSet<Vod>();
        }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public string Photo { get; set; }

        [DataMember]
        public List<string> Crafts { get; set; }

        [DataMember]
        public string Nationality { get; set; }

        /// <summary>
        /// Birth and BirthChaine are stored separately; nothing here derives one from the other.
        /// </summary>
        [DataMember]
        public DateTime Birth { get; set; }

        [DataMember]
        public string BirthChaine { get; set; }

        [DataMember]
        public string BirthLocation { get; set; }

        [DataMember]
        public List<AwardForPerson> Awards { get; set; }

        [DataMember]
        public string Biography { get; set; }

        [DataMember]
        public double Note { get; set; }

        [DataMember]
        public int NoteNumber { get; set; }

        [DataMember]
        public List<FilmographyItem> Filmography { get; set; }

        [DataMember]
        public List<FilmBase> BestMovies { get; set; }

        [DataMember]
        public HashSet<Photo> MoviePhotos { get; set; }

        [DataMember]
        public HashSet<Photo> PromotionalPhotos { get; set; }

        [DataMember]
        public HashSet<Photo> SeriesPhotos { get; set; }

        [DataMember]
        public HashSet<Video> InterviewVideos { get; set; }

        [DataMember]
        public HashSet<Video> EmissionVideos { get; set; }

        [DataMember]
        public HashSet<Video> MoviesVideos { get; set; }

        [DataMember]
        public HashSet<Video> ReportsVideos { get; set; }

        [DataMember]
        public HashSet<Video> SeriesVideos { get; set; }

        [DataMember]
        public HashSet<Dvd> Dvds { get; set; }

        [DataMember]
        public HashSet<Vod> Vods { get; set; }

        /// <summary>
        /// Returns Photo when it has text; otherwise returns the Image of the first promotional
        /// photo, or string.Empty when that set is empty.
        /// </summary>
        public override string GetImage()
        {
            if (!Photo.IsNullOrEmpty())
                return Photo;
            // HashSet enumeration order is not guaranteed, so with several promotional photos,
            // which one comes first is not fixed.
            var first = PromotionalPhotos.FirstOrDefault();
            return first != null ? first.Image : string.Empty;
        }
    }
}
