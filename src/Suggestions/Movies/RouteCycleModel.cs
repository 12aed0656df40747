/*
 * A list of route steps, each a tag degree with a movie count, plus the queries that
 * RouteCycleFactory uses to choose the next step.
 */
using System.Collections.Generic;
using System.Linq;

namespace Common.Suggestions.Movies
{
	public class RouteCycleModel
	{
		public int TagDegree { get; set; }
		public int MoviesCount { get; set; }
	}

	public class RouteCycleModels : List<RouteCycleModel>, IRouteCycleModels
	{
		public void Add(int degree, int moviesCount)
		{
			Add(new RouteCycleModel
			{
				TagDegree = degree,
				MoviesCount = moviesCount
			});
		}

		public bool HasElements()
		{
			return this.Any();
		}

		public bool HasDegree(int tagDegree)
		{
			return this.Any(a => a.TagDegree == tagDegree);
		}

		public bool IsMaxDegree(int tagDegree)
		{
			// Max over booleans is true when any step has this degree, and it throws on an empty
			// list.
			return this.Max(a => a.TagDegree == tagDegree);
		}

		int IRouteCycleModels.Count()
		{
			return Count;
		}

		public List<RouteCycleModel> GetElements()
		{
			return this.ToList();
		}

		public bool IsAfterMaxDegree(int degree)
		{
			// Max throws on an empty list; RouteCycleFactory reaches this only after HasElements
			// is true.
			var max = this.Max(a => a.TagDegree);
			return degree < max && !HasDegree(degree);
		}
	}
}
