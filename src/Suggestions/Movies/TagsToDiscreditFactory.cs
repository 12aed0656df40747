/*
 * Works out the tags to exclude from suggestions. These are the tags of the user's last movie,
 * plus each tag found in more than five of the movies the user marked not interested, unless the
 * user likes that tag at degree 5, 4 or 3. Tags stays empty when the user has no movies or the
 * last movie is not in the input.
 */
using Evrifen.Service.Utilities;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
	public class TagsToDiscreditFactory
	{
		private readonly MoviesToSuggestArgs _args;

		public IEnumerable<string> Tags { get; private set; }

		private TagsToDiscreditFactory()
		{
			Tags = new List<string>();
		}

		public TagsToDiscreditFactory(MoviesToSuggestArgs args) : this()
		{
			_args = args;
		}

		public void Build()
		{
			if (!_args.User.HasMovies() || !_args.InputMovies.HasMovie(_args.User.GetLastMovieLink()))
				return;

			var movieSuggestable = _args.InputMovies.GetMovie(_args.User.GetLastMovieLink());
			var notInterestingUserMovies = _args.User.GetMovies(ElementLikedMovieType.NotInterested);

			var moviesRejectedByUser =
				_args.InputMovies.GetMovies(
					a => notInterestingUserMovies.Any(b => b.GetLink() == a));
			var tags = moviesRejectedByUser.GetTagsGroupedByMovies();

			var interestingTagsByMovies = _args.User.GetTagsLiked().GetElements(Utility.ConvertToList<int>("5,4,3", ','));
			var topMostTagsRejectedByUser =
				tags.Where(a => interestingTagsByMovies.All(b => b != a.Key))
					.ToDictionary(x => x.Key, x => x.Value);
			var topKeys =
				topMostTagsRejectedByUser.Where(a => a.Value > 5)
					.Select(a => a.Key);
			// Union drops duplicates and is only evaluated when Tags is enumerated.
			Tags = movieSuggestable.GetTags().Union(topKeys);
		}
	}
}
