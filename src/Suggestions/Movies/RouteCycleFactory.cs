/*
 * Plans a route of tag degrees (5, 4, 3), each with a movie count, until the requested count is
 * used up. Only degrees at which the user has liked tags are kept, and each pass over them adds
 * steps.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
	public class RouteCycleFactory
	{
		private IUserSuggestable _user;
		private int _moviesCount;

		public IRouteCycleModels RouteCycle { get; private set; }

		private List<int> _degrees = new List<int> { 5, 4, 3 };

		private RouteCycleFactory()
		{
			RouteCycle = new RouteCycleModels();
		}

		public RouteCycleFactory(IUserSuggestable user, int moviesCount) : this()
		{
			_user = user;
			_moviesCount = moviesCount;
		}

		public void Build()
		{
			_degrees = _degrees.Where(degree => _user.GetTagsLiked().HasElements(degree)).ToList();
			if (!_degrees.Any()) 
				return;

			while (_moviesCount > 0)
			{
				var step = 0;
				_degrees.ForEach(degree =>
				{
					// For example, with degrees 5 and 4 and a count of 6, the first pass adds
					// (5,3) and (4,1), leaving 2. The second pass adds (5,3) and (4,3), leaving
					// -4, and the loop ends.
					if (!RouteCycle.HasElements() || RouteCycle.IsMaxDegree(degree))
					{
						RouteCycle.Add(degree, 3);
						_moviesCount -= 3;
						step++;
					}
					else if (RouteCycle.Count() == 2 || RouteCycle.IsAfterMaxDegree(degree))
					{
						RouteCycle.Add(degree, 1);
						_moviesCount--;
						step++;
					}
				});


				if (step % 6 == 0)
				{
					var remainingDegrees = _degrees.Where(degree => !RouteCycle.HasDegree(degree));
					if (remainingDegrees.Any())
						RouteCycle.Add(remainingDegrees.Max(), 1);
				}
			}
		}

		public bool HasRoute()
		{
			return RouteCycle.HasElements();
		}
	}
}
