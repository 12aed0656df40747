/*
 * Keeps ProjectedMovie documents grouped by MovieProjectedType. AddMovies replaces a whole group,
 * and the read methods return the group, paged or in full.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using MoreLinq;

namespace Common.CineData
{
	public class ProjectedMovieCollectionFactory : Datas.CollectionFactories.CollectionFactory<ProjectedMovie>
	{
		public ProjectedMovieCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
		{
		}

		public List<ProjectedMovie> GetMovies(MovieProjectedType type, int start = -1, int offset = -1)
		{
		    var list = GetCollectionQuery().Where(a => a.Type == type);
		    // A value of -1 for either start or offset turns paging off and returns the whole
		    // group.
		    return start == -1 || offset == -1 ? list.ToList() : list.Skip(start).Take(offset).ToList();
		}

	    public List<string> GetLinkMovies(MovieProjectedType type, int start = -1, int offset = -1)
	    {
	        // An empty collection returns an empty list without running the typed query.
	        if (!GetCollectionQuery().Any()) return new List<string>();
			return GetMovies(type, start, offset).Select(a => a.Link).ToList();
		}

        public void AddMovies(MovieProjectedType type, List<ProjectedMovie> list)
        {
            // Every stored movie of this type is deleted one at a time, then each new movie is
            // inserted. Each delete and insert is a separate blocking call.
            GetItems().Where(a => a.Type == type).ForEach(RemoveElement);
            list.ForEach(Add);
        }

        public void RemoveElement(ProjectedMovie element)
        {
            var task = Db.GetCollection<ProjectedMovie>(CollectionName).DeleteOneAsync(Builders<ProjectedMovie>.Filter.Eq(s => s.Id, element.Id));
            task.Wait();
        }
	}
}
