/*
 * Full film entity built on CommonEntity. It adds a photo, nationality, notes, a synopsis, media,
 * crew lists, categories, tags, awards, local critics and external notes. The constructor
 * initialises every crew and media list, plus Tags, Awards, ExternalNotes and LocalCritics, so the
 * helper methods can enumerate them without null checks. The helpers derive views from these
 * fields: filtered awards, category names, a joined tag phrase and a photo check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson.Serialization.Attributes;
using Evrifen.Service.Utilities;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBase.TechnicianMember;
using Common.SharedObject.PersonBases;
using MoreLinq;

namespace Common.SharedObject
{
    [Serializable]
    [BsonIgnoreExtraElements]
    [DataContract]
    [KnownType(typeof(Cinemas.Cinema))]
    [KnownType(typeof(ESeries.Series))]
    public class Film : CommonEntity
    {
        #region DataMember

        [DataMember]
        public string Photo
        {
            get; set;
        }

        [DataMember]
        public string Nationality
        {
            get; set;
        }

        [DataMember]
        public double PressNote
        {
            get; set;
        }

        [DataMember]
        public double SpectatorNote
        {
            get; set;
        }

        [DataMember]
        public string Synopsis
        {
            get; set;
        }

        [DataMember]
        public List<Photo> Photos
        {
            get; set;
        }

        [DataMember]
        public List<Video> Videos
        {
            get; set;
        }

        [DataMember]
        public List<Director> Directors
        {
            get; set;
        }

        [DataMember]
        public List<Actor> Actors
        {
            get; set;
        }

        [DataMember]
        public List<CategoryBase> Categories
        {
            get; set;
        }

        [DataMember]
        public List<Writer> Writers
        {
            get; set;
        }

        [DataMember]
        public List<Producer> Producers
        {
            get; set;
        }

        [DataMember]
        public List<ArtisticDirector> ArtisticDirectors
        {
            get; set;
        }

        [DataMember]
        public List<User.ArtisticSupervisor> ArtisticSupervisors
        {
            get; set;
        }

        [DataMember]
        public List<User.CastingDirector> CastingDirectors
        {
            get; set;
        }

        [DataMember]
        public List<ChiefEditor> ChiefEditors
        {
            get; set;
        }

        [DataMember]
        public List<PhotographicDirector> PhotographicDirectors
        {
            get; set;
        }

        [DataMember]
        public List<ProductionDesigner> ProductionDesigners
        {
            get; set;
        }

        [DataMember]
        public List<Wardrobe> Wardrobes
        {
            get; set;
        }

        #endregion

        /// <summary>
        /// SpectatorCritics, Photo and the other string fields are left null. Only the collections
        /// and LocalCritics get instances here.
        /// </summary>
        public Film()
        {
            Categories = new List<CategoryBase>();
            Photos = new List<Photo>();
            Videos = new List<Video>();
            Directors = new List<Director>();
            Actors = new List<Actor>();
            Writers = new List<Writer>();
            Producers = new List<Producer>();
            ArtisticDirectors = new List<ArtisticDirector>();
            ArtisticSupervisors = new List<User.ArtisticSupervisor>();
            CastingDirectors = new List<User.CastingDirector>();
            ChiefEditors = new List<ChiefEditor>();
            PhotographicDirectors = new List<PhotographicDirector>();
            ProductionDesigners = new List<ProductionDesigner>();
            Wardrobes = new List<Wardrobe>();
            ExtraNames = new List<string>();
            Tags = new List<string>();
            Awards = new List<AwardForFilm>();
            LocalCritics = new EvaluatePack();
            ExternalNotes = new List<ExternalNote>();

        }

        [DataMember]
        public Critics.SpectatorCritics SpectatorCritics
        {
            get; set;
        }

        [DataMember]
        public List<string> Tags
        {
            get; set;
        }

        [DataMember]
        public List<AwardForFilm> Awards
        {
            get; set;
        }

        [DataMember]
        public EvaluatePack LocalCritics
        {
            get; set;
        }

        [DataMember]
        public List<ExternalNote> ExternalNotes
        {
            get; set;
        }

        #region Method

        /// <summary>
        /// Returns Photo, which stays null unless it is assigned, since the constructor does not
        /// set it.
        /// </summary>
        public override string GetImage()
        {
            return this.Photo;
        }

        /// <summary>
        /// Builds a filtered copy: for each award with at least one item of the given status, a new
        /// AwardForFilm receives only the matching items. The copies carry no Name or
        /// EditionNumber. Two awards, one with items of statuses [type, other] and one with only
        /// [other], yield one award holding one item.
        /// </summary>
        public List<AwardForFilm> GetAward(AwardType type)
        {
            List<AwardForFilm> awards = new List<AwardForFilm>();
            Awards.Where(a => a.Items.Any(b => b.Status == type))
                .ForEach(b =>
                {
                    AwardForFilm award = new AwardForFilm();
                    b.Items.Where(a => a.Status == type).ForEach(c =>
                    {
                        award.Items.Add(c);
                    });
                    awards.Add(award);
                }
                );
            return awards;
        }

        public string GetTagChainNames()
        {
            // Tags ["a", "b"] give "a et b", ["a", "b", "c"] give "'a', 'b' et c" and ["a", "b", "c", "d"]
            // give "'a', 'b', 'c' et d". A single tag is returned bare, and no tags give null.
            return Tags.Count > 1 ? (Tags.Count > 2 ? string.Join(", ", Tags.Take(Tags.Count - 1).Select(a => "'" + a + "'")) : Tags.First()) + " et " + Tags.Last() : Tags.FirstOrDefault();
        }

        public override string GetLink()
        {
            return this.Link;
        }

        /// <summary>
        /// Maps categories to their Name strings and returns a fresh empty list when there are
        /// none.
        /// </summary>
        public List<string> GetCategories()
        {
            return this.Categories.Any() ? this.Categories.Select(a => a.Name).ToList() : new List<string>();
        }

        /// <summary>
        /// Returns the Tags list itself, so changes made by the caller change the film's tags.
        /// </summary>
        public List<string> GetTags()
        {
            return Tags;
        }

        /// <summary>
        /// Uses the IsNullOrEmpty string extension from the utilities namespace on Photo.
        /// </summary>
        public bool HasPromotionalPhoto()
        {
            return !Photo.IsNullOrEmpty();
        }

        #endregion
    }
}
