/*
 * Groups the input movie repository and the user being served into one read-only argument object
 * that the suggestion factories share.
 */
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
	public class MoviesToSuggestArgs
	{
		public MoviesToSuggestArgs(IMoviesRepository movies, IUserSuggestable user)
		{
			InputMovies = movies;
			User = user;
		}

		public IMoviesRepository InputMovies { get; }

		public IUserSuggestable User { get; }
	}
}
