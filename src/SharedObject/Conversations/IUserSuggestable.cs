/*
 * Contract for a user that movies can be suggested to: it exposes liked movies, tags, categories
 * and favorite actors, and checks past suggestions by link.
 */
using System.Collections.Generic;
using Common.SharedObject.Cinemas;

namespace Common.SharedObject.Conversations
{
    public interface IUserSuggestable
    {
        string Id { get; set; }
        bool HasMovies();

        string GetLastMovieLink();

        bool AreadySuggested(string link);

        IElementsSystemLiked GetTagsLiked();

        IElementsSystemLiked GetCategoriesLiked();

        IList<IMovieLikable> GetMovies(ElementLikedMovieType type);
        
        IList<IMovieLikable> GetMovies();

        IEnumerable<IActorLiked> GetFavoritesActors();
    }
}
