/*
 * An in-memory list of suggestable movies, looked up by Link. Each filter returns a new repository
 * over the matching items and leaves this list unchanged. Filters take a predicate on the link, on
 * the category list or on the tag list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using MoreLinq;

namespace Common.Suggestions.Movies
{
	public class MoviesRepository : IMoviesRepository
	{
		public List<IMovieSuggestable> Items { get; set; }

		public MoviesRepository()
		{
			Items = new List<IMovieSuggestable>();
		}

		/// <summary>
		/// Copies the sequence into a new list, which also runs the deferred Where queries that the
		/// filters pass in.
		/// </summary>
		public MoviesRepository(IEnumerable<IMovieSuggestable> movies)
		{
			Items = new List<IMovieSuggestable>(movies);
		}

		public bool HasMovie(string link)
		{
			return Items.Any(a => a.Link == link);
		}

		public IMovieSuggestable GetMovie(string url)
		{
			// Returns null when no link matches and throws when two items share the link.
			return Items.SingleOrDefault(a => a.Link == url);
		}


		public IMoviesRepository GetMovies(Func<string, bool> predicat)
		{
			return new MoviesRepository(Items.Where(a => predicat(a.Link)));
		}

		public IMoviesRepository GetMoviesWithThisCategories(Func<List<string>, bool> predicat)
		{
			return new MoviesRepository(Items.Where(a => predicat(a.GetCategories())));
		}

		public IMoviesRepository GetMoviesWithThisTags(Func<List<string>, bool> predicat)
		{
			return new MoviesRepository(Items.Where(a => predicat(a.GetTags())));
		}

		public Dictionary<string, int> GetTagsGroupedByMovies()
		{
			// Counts tag occurrences across all movies; for example, movies tagged [a,b] and [a]
			// give a=2 and b=1.
			var dic = new Dictionary<string, int>();
			Items.ForEach(movie =>
			{
				movie.GetTags().ForEach(tag =>
				{
					if (!dic.ContainsKey(tag))
						dic.Add(tag, 1);
					else
						dic[tag]++;
				});
			});
			return dic;
		}

		public IMoviesRepository GetFavoritesMoviesByActors(IEnumerable<IActorLiked> actors)
		{
			// Keeps movies that pass HasMinSpectatorNote(3) and feature any of the given actors,
			// matched by actor link.
			return
				new MoviesRepository(
					Items.Where(
						movie => movie.HasMinSpectatorNote(3) && actors.Any(actor => movie.HasActor(actor.Actor.Link))).ToList());
		}

		public void ReplaceMovie(int index, IMovieSuggestable movieSuggestable)
		{
			Items[index] = movieSuggestable;
		}
	}
}
