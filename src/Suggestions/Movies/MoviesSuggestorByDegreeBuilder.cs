/*
 * Picks movies not yet suggested that match the user's liked categories and tags at one degree,
 * with some tags excluded, and caps their number. The constructor filters out movies already
 * suggested. Compute must run before OutPutMovies is read, because it is null until then.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
	public class MoviesSuggestorByDegreeBuilder
	{
		private IMoviesRepository _inputMovies;
		private IEnumerable<string> _tagsToDiscredit;
		private int _degree;
		private IMoviesRepository _outPutMovies;
		private IUserSuggestable _user;
		private int _moviesCount;

		public IMoviesRepository OutPutMovies => _outPutMovies;

		public MoviesSuggestorByDegreeBuilder(IMoviesRepository movies, IUserSuggestable user, IEnumerable<string> tagsToDiscredit, int degree, int moviesCount)
		{
			_user = user;
			// The predicate reads _user, so _user must be assigned before this line.
			_inputMovies = movies.GetMovies(a => !_user.AreadySuggested(a));
			_tagsToDiscredit = tagsToDiscredit;
			_degree = degree;
			_moviesCount = moviesCount;
		}

		/// <summary>
		/// Output is category matches followed by the tag matches that are not among them, so a
		/// movie matching both appears once. The cap applies only when there are liked tags.
		/// </summary>
		public void Compute()
		{
			var categoriesLoved = _user.GetCategoriesLiked().GetElements(_degree, null);
			if (categoriesLoved.Any())
				_outPutMovies =
					_inputMovies.GetMoviesWithThisCategories(
						categories => categoriesLoved.Any(a => categories.Any(b => b == a)));

			var tagsLoved = _user.GetTagsLiked().GetElements(_degree, _tagsToDiscredit.ToList());
			if (tagsLoved.Any())
			{
				if (_outPutMovies != null)
					_outPutMovies.Items.AddRange(
						_inputMovies.GetMoviesWithThisTags(tags => tagsLoved.Any(a => tags.Any(b => b == a))).Items
							.Where(a => !_outPutMovies.HasMovie(a.Link)).ToList());
				else
					_outPutMovies = _inputMovies.GetMoviesWithThisTags(tags => tagsLoved.Any(a => tags.Any(b => b == a)));
				// Take keeps the first _moviesCount items, so category matches fill the cap before
				// tag matches; for example, 4 category matches, 3 tag matches and a count of 5
				// keep all 4 plus the first tag match.
				_outPutMovies = new MoviesRepository(_outPutMovies.Items.Take(_moviesCount));
			}

			// When nothing is liked at this degree, every unsuggested input movie is returned.
			if (!categoriesLoved.Any() && !tagsLoved.Any())
				_outPutMovies = _inputMovies;
		}
	}
}
