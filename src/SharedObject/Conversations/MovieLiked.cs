/*
 * Records one movie a user has liked: the film, liked roles, a status history and the user's own
 * per-criterion ratings, plus the inherited degree and pattern. The constructor fills every list
 * and the rating pack and stamps both dates with the same local time. The note helpers read
 * LocalCritics, and GetLink gives the link that MoviesSystemLiked.RemoveElement matches on.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    [Serializable]
    public class MovieLiked : ElementBaseLiked, IMovieLikable
    {
        public MovieLiked()
        {
            Roles = new List<RoleLiked>();
            StatusHistoricalItems = new List<MovieLikedStatusHistoricalItem>();
            LocalCritics = new MovieLikedEvaluatePack();
            // Both dates receive the value of a single DateTime.Now read, so they start equal.
            CreateDate = UpdatedDate = DateTime.Now;
        }

        [DataMember]
        public List<MovieLikedStatusHistoricalItem> StatusHistoricalItems { get; set; } 

        [DataMember]
        public FilmBase Movie { get; set; }

        [DataMember]
        public List<RoleLiked> Roles { get; set; }

        [DataMember]
        public MovieLikedEvaluatePack LocalCritics { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
        public DateTime UpdatedDate { get; set; }

        public bool IsNoted()
        {
            return LocalCritics != null && LocalCritics.IsNoted();
        }

        /// <summary>
        /// Explicit interface member exposing the concrete FilmBase as IFilmBase.
        /// </summary>
        IFilmBase IMovieLikable.Movie => Movie;

        public string GetLink()
        {
            // Requires Movie to be set, since it is dereferenced directly.
            return Movie.Link;
        }

        public List<RoleLiked> GetRoles()
        {
            return Roles;
        }

        public void Archive()
        {
            // Only overwrites Pattern; no entry is added to StatusHistoricalItems here.
            Pattern = ElementLikedMovieType.Archived.ToString();
        }

        public bool HasLocalNote()
        {
            // Compares against a tiny tolerance rather than testing the double average for exact
            // zero.
            return LocalCritics != null && Math.Abs(LocalCritics.GetGlobalNote()) > 0.0000000001;
        }

        public string GetYourNotePresentation()
        {
            // The cast drops any fraction, so an average of 4 shows as "Votre note : 4/5".
            return !HasLocalNote() ? string.Empty : $"Votre note : {(int)LocalCritics.GetGlobalNote()}/5";
        }
    }
}
