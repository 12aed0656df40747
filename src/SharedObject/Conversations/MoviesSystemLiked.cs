/*
 * Holds a user's liked movies, the shared ask state, and a counter for the favorite-movies
 * question. Queries filter Elements by degree, or by Pattern compared with an
 * ElementLikedMovieType name, while RemoveElement matches on the movie link. ToRePushAsk combines
 * the counter checks, so re-asking applies once the question has been asked and until it closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreLinq;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class MoviesSystemLiked : ElementsSystemLikedBase, IRelaunchableElement
    {
        public MoviesSystemLiked() { Elements = new List<MovieLiked>(); }
        public MoviesSystemLiked(UserConversations parent):this() { Parent = parent; }
        [IgnoreDataMember]
        public UserConversations Parent { get; set; }
        [DataMember]
        public List<MovieLiked> Elements { get; set; }

        public List<string> GetLinks(int degree = -1)
        {
            // A degree of -1 disables filtering; otherwise the degree is an inclusive minimum, so
            // 3 keeps degrees 3, 4 and above. Each kept element needs Movie set.
            var links= Elements.Where(a => degree == -1 || a.Degree >= degree) ;
            List<string> res = new List<string>();
            if (links.Any())
                res = links.Select(a => a.Movie.Link).ToList();
            return res;
        }

       

        /// <summary>
        /// TakeLast comes from MoreLinq. Every one of the last count films must have the given
        /// type.
        /// </summary>
        public bool HasLastElements(int count, ElementLikedMovieType type)
        {
            // An empty list gives false. If count exceeds the list length, TakeLast returns every
            // item, so all of them must match.
            return Elements.Any() &&
                   Elements.TakeLast(count).All(a => a.Pattern == type.ToString());
        }

        [DataMember]
        public int FavoritesMoviesQuestionCount { get; set; }

        public void IncreaseFavoritesMoviesQuestionCount()
        {
            FavoritesMoviesQuestionCount++;
        }

        public bool FavoritesMoviesQuestionIsClosed()
        {
            // Closes once the counter passes 3, which happens on the fourth increment.
            return FavoritesMoviesQuestionCount > 3;
        }

        public bool FavoritesMoviesQuestionAreadyAsked()
        {
            return FavoritesMoviesQuestionCount > 0;
        }

        public List<MovieLiked> GetFavoritesMovies()
        {
            // Most recently updated favorites come first.
            return Elements.Where(a => a.Pattern == ElementLikedMovieType.AlreadySeenAndMyFavorite.ToString()).OrderByDescending(a => a.UpdatedDate).ToList();
        }

        public List<MovieLiked> GetMoviesToWatch()
        {
            return Elements.Where(a => a.Pattern == ElementLikedMovieType.MustToSee.ToString()).ToList();
        }

        public void RemoveElement(MovieLiked element)
        {
            // Removes every entry that shares the link, so duplicates go together.
            Elements.RemoveAll(a => a.GetLink() == element.GetLink());
        }

        public bool ToRePushAsk()
        {
            // Counts 1 to 3 give true; 0 or anything above 3 gives false.
            return FavoritesMoviesQuestionAreadyAsked() && !FavoritesMoviesQuestionIsClosed();
        }
    }
}
