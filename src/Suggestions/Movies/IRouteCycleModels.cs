/*
 * Contract for a collection of RouteCycleModel entries, each added as a degree with a movie count,
 * with checks against the highest degree.
 */
using System.Collections.Generic;

namespace Common.Suggestions.Movies
{
    public interface IRouteCycleModels
    {
        void Add(int degree, int moviesCount);

        bool HasElements();

        bool HasDegree(int degree);

        bool IsMaxDegree(int degree);

        bool IsAfterMaxDegree(int degree);

        int Count();

        List<RouteCycleModel> GetElements();
    }
}
