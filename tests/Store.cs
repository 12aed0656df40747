using System.Configuration;
using Common.Repository;
using MongoDB.Driver;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Common.Tests
{
    /// <summary>
    /// The data tests run against the MongoDB stand-in that test.sh starts; each begins with an
    /// empty database and empty entity caches.
    /// </summary>
    public static class Store
    {
        public static void Clear()
        {
            new MongoClient(ConfigurationManager.AppSettings["mongodb-database-connection-string"])
                .DropDatabase(ConfigurationManager.AppSettings["mongodb-database-db"]);
            CinemaEntitiesCache.Instance.Clear();
            PersonBaseEntitiesCache.Instance.Clear();
        }
    }
}
