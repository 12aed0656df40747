/*
 * Contract for a searchable set of suggestable movies; each filter returns another repository, so
 * filters can be chained before reading Items.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
   public interface IMoviesRepository
    {
        /// <summary>
        /// Items has a setter, so callers can replace the whole list at once.
        /// </summary>
        List<IMovieSuggestable> Items { get; set; }

        bool HasMovie(string link);

        IMoviesRepository GetMoviesWithThisCategories(Func<List<string>, bool> predicat);

        IMoviesRepository GetMoviesWithThisTags(Func<List<string>, bool> predicat);

        IMovieSuggestable GetMovie(string url);

        IMoviesRepository GetMovies(Func<string, bool> predicat);

        Dictionary<string, int> GetTagsGroupedByMovies();

        /// <summary>
        /// Takes the actors as a plain sequence, so the result of GetFavoritesActors on a
        /// suggestable user can be passed straight in.
        /// </summary>
        IMoviesRepository GetFavoritesMoviesByActors(IEnumerable<IActorLiked> actors);


        void ReplaceMovie(int index, IMovieSuggestable movieSuggestable);
    }
}
