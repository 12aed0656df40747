/*
 * Reads and updates series documents held in one MongoDB collection, building on the generic
 * CollectionFactory<Series> base. Lookups query the collection through the base's
 * GetCollectionQuery and return null when nothing matches. The five person getters each resolve a
 * series through GetSeriesByName and then hand back one of its crew lists. Update writes a whole
 * Series document back over the stored one with the same Id.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using MongoDB.Driver;

namespace Common.CineData.CollectionFactory
{
    public class SeriesCollectionFactory : CollectionFactory<Series>
    {
        /// <summary>
        /// Passes the database wrapper and collection name to the base, which the queries and
        /// Update rely on to reach the collection.
        /// </summary>
        public SeriesCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }

        /// <summary>
        /// SingleOrDefault throws if two stored series share the same link, so links are expected
        /// to be unique.
        /// </summary>
        public Series GetSeriesByUrl(string link)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.Link == link);
        }

        /// <summary>
        /// Matching is case-insensitive by lowering both sides, so "Lost" finds a stored "LOST".
        /// Series with a null or empty name are skipped, and the first match wins.
        /// </summary>
        public Series GetSeriesByName(string name)
        {
            return GetCollectionQuery().FirstOrDefault(a => !string.IsNullOrEmpty(a.Name) && a.Name.ToLower() == name.ToLower());
        }

        /// <summary>
        /// Runs in two steps: the query finds the one series owning a season with this link, then
        /// the season is picked out of that series in memory. Both steps use SingleOrDefault, so a
        /// link shared by two series or two seasons throws.
        /// </summary>
        public Season GetSeasonByUrl(string linkSeason)
        {
            Series serie = GetCollectionQuery().SingleOrDefault(a => a.Seasons.Any(b => b.Link == linkSeason));
            return serie?.Seasons.SingleOrDefault(a => a.Link == linkSeason);
        }

        public int GetSeriesCount()
        {
            return GetCollectionQuery().Count();
        }

        /// <summary>
        /// Replaces the whole stored document whose Id equals series.Id. Wait blocks the caller
        /// until the driver finishes, and a failure surfaces from Wait. With no upsert option, an
        /// unknown Id replaces nothing.
        /// </summary>
        public void Update(Series series)
        {
            FilterDefinition<Series> filter = Builders<Series>.Filter.Eq(s => s.Id, series.Id);
            var task = Db.GetCollection<Series>(CollectionName).ReplaceOneAsync(filter, series);
            task.Wait();
        }

        /// <summary>
        /// Returns the matched series' own list, or null when no series has that name.
        /// GetProducers, GetDirectors, GetCreators and GetWriters below follow the same pattern.
        /// </summary>
        public List<Actor> GetActors(string seriesName)
        {
            Series series = GetSeriesByName(seriesName);
            return series?.Actors;
        }

        public List<Producer> GetProducers(string seriesName)
        {
            Series series = GetSeriesByName(seriesName);
            return series?.Producers;
        }

        public List<Director> GetDirectors(string seriesName)
        {
            Series series = GetSeriesByName(seriesName);
            return series?.Directors;
        }

        public List<Creator> GetCreators(string seriesName)
        {
            Series series = GetSeriesByName(seriesName);
            return series?.Creators;
        }

        public List<Writer> GetWriters(string seriesName)
        {
            Series series = GetSeriesByName(seriesName);
            return series?.Writers;
        }

        /// <summary>
        /// Splits on single spaces and keeps names with more than one piece: "Breaking Bad" gives 2
        /// pieces and is kept, "Lost" gives 1 and is dropped. A trailing space also counts, since
        /// "Lost " splits into "Lost" and an empty piece.
        /// </summary>
        public IEnumerable<Series> GetSeriesWithMultiWordsName()
        {
            return GetItems().Where(a => a.Name != null && a.Name.Split(' ').Count() > 1);
        }

        public Episode GetTestClass()
        {
            return new Episode {Link = "test1", Name = "test2"};
        }

    }
}
