/*
 * Produces the movies to suggest to a user, either by computing them again or by restoring them
 * from the stored list. Build computes them when no stored list exists or the list reports
 * ToCompute. It merges the tag-based and favourite-actor compilers, falls back to the input
 * movies, and persists the result. Otherwise it rebuilds the list from the stored links. In both
 * cases, movies the user already has are then removed.
 */
using System.Linq;
using Common.Datas;
using Common.SharedObject;
using Common.Suggestions.Movies.Compiler;

namespace Common.Suggestions.Movies
{
	public class MoviesToSuggestFactory
	{
		private IMoviesToSuggest _moviesToSuggest;
		private MoviesToSuggestArgs _args;

		public IMoviesRepository OutPutMovies { get; private set; }

		public MoviesToSuggestFactory(MoviesToSuggestArgs args)
		{
			_args = args;
			_moviesToSuggest = MongoContext.Instance.MoviesToSuggest.GetMoviesToSuggest(_args.User.Id);
		}

		public void Build()
		{
			if (_moviesToSuggest == null || _moviesToSuggest.ToCompute())
			{
				// The compilers run only when the list is computed; a stored list is reused below.
				var compiler = MoviesToSuggestCompilerFabric.Instance.Get(MoviesToSuggestCompilerType.ByTags, _args)
					.Compute()
					.Inject(
						MoviesToSuggestCompilerFabric.Instance.Get(MoviesToSuggestCompilerType.ByFavoritesActors, _args)
							.Compute());
				if (compiler.HasOutPutMovies())
					OutPutMovies = compiler.OutPutMovies;

				// When the compilers produce nothing, every input movie is used.
				if (OutPutMovies == null)
					OutPutMovies = _args.InputMovies;
				if (OutPutMovies != null)
					BuildMoviesToSuggest();
			}
			else
			{
				ResetFromDatabase();
			}

			RemoveMoviesAreadySeen();
		}

		private void BuildMoviesToSuggest()
		{
			var builder = new MoviesToSuggestBuilder(OutPutMovies, _args.User, _moviesToSuggest);
			builder.Build();
			builder.Persist();
		}

		private void RemoveMoviesAreadySeen()
		{
			if (OutPutMovies == null) return;

			OutPutMovies.Items.RemoveAll(
				a => _args.User.GetMovies().Any(b => a.Link == b.GetLink()));
		}

		private void ResetFromDatabase()
		{
			// Stored links that match no input movie are skipped, and the stored order is kept.
			OutPutMovies = new MoviesRepository();
			_moviesToSuggest.Items.ForEach(item =>
			{
				var movie = _args.InputMovies.Items.SingleOrDefault(a => a.Link == item.Link);
				if (movie != null)
				{
					OutPutMovies.Items.Add(movie);
				}
			});
		}
	}
}
