/*
 * Stores Trailer documents keyed by their video title, inserting new ones and replacing existing
 * ones. Reads are paged, newest first.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories;
using Common.SharedObject;
using MongoDB.Driver;
using MoreLinq;

namespace Common.CineData
{
    public class TrailerCollectionFactory : CollectionFactory<Trailer>
    {
        public TrailerCollectionFactory(MongoDatabaseBase db, string collectionName)
            : base(db, collectionName)
        {
        }

        public void AddTrailers(List<Trailer> trailers)
        {
            // Trailers without a Video are skipped because Video.Title is the key. An existing
            // title keeps its stored Id.
            trailers.Where(a => a.Video != null).ForEach(trailer =>
            {
                var item = GetCollectionQuery().SingleOrDefault(a => a.Video.Title == trailer.Video.Title);
                if (item == null) Add(trailer);
                else
                {
                    trailer.Id = item.Id;
                    Update(trailer);
                }
            });
        }

        public void Update(Trailer trailer)
        {
            // The filter uses Video.Title, not Id, so trailer.Video must not be null. Every caller
            // inside this class passes trailers that meet this.
            var filter = Builders<Trailer>.Filter.Eq(s => s.Video.Title, trailer.Video.Title);
            var task = Db.GetCollection<Trailer>(CollectionName).ReplaceOneAsync(filter, trailer);
            task.Wait();
        }

        public List<Trailer> GetTrailers(int start, int offset)
        {
            // Trailers are sorted by Date, newest first, before the start and offset paging.
            return GetCollectionQuery().OrderByDescending(a => a.Date).Skip(start).Take(offset).
                ToList();
        }
    }
}
