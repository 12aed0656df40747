/*
 * Suggests movies featuring the user's favorite actors. With no favorites, OutPutMovies keeps its
 * earlier value, which is null on a new instance.
 */
using System.Linq;

namespace Common.Suggestions.Movies.Compiler
{
    public class MoviesByFavoritesActorToSuggestCompiler : MoviesToSuggestCompiler
    {
        public MoviesByFavoritesActorToSuggestCompiler(MoviesToSuggestArgs args) : base(args) { }
        public override MoviesToSuggestCompiler Compute()
        {
            var roles = Args.User.GetFavoritesActors();
            if(roles.Any())
            OutPutMovies = Args.InputMovies.GetFavoritesMoviesByActors(roles);
            return base.Compute();
        }

    }
}
