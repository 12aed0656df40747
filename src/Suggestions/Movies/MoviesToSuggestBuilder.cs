/*
 * Turns a repository of chosen movies into a stored MoviesToSuggest record for a user. Build adds
 * each link as not yet suggested, and Persist then writes the record to MongoDB.
 */
using System.Linq;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
	public class MoviesToSuggestBuilder
	{
		private readonly IMoviesRepository _outputMovies;
		private readonly IUserSuggestable _user;
		private readonly MoviesToSuggest _movies;

		public MoviesToSuggestBuilder(IMoviesRepository outputMovies, IUserSuggestable user, IMoviesToSuggest movies)
		{
			_outputMovies = outputMovies;
			_user = user;
			_movies = new MoviesToSuggest
			{
				Id = movies?.Id,
				UserId = _user.Id
			};
		}

		public void Build()
		{
			_outputMovies.Items.ForEach(item =>
			{
				_movies.Items.Add(new MoviesToSuggestItem
				{
					Link = item.Link,
					Suggested = false
				});
			});
		}

		public void Persist()
		{
			// Nothing is written when Build added no links.
			if (_movies != null && _movies.Items.Any())
			{
				_movies.LockCompile();
				MongoContext.Instance.MoviesToSuggest.Update(_movies);
			}
		}
	}
}
