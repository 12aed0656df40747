/*
 * Keeps the news collection small and keyed by Link. AddNews empties the stored items when adding
 * the new list would exceed 50. It then inserts each unseen link or replaces the stored item with
 * the same link. GetNews pages items newest first by Date.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.ENews;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories
{
    public class NewsCollectionFactory : CollectionFactory<News>
    {
        public NewsCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }
        

        public void AddNews(List<News> list)
        {
            // Example: with 45 stored and 10 new, 55 > 50, so all 45 stored items are deleted one
            // by one first; 40 stored plus 10 new is exactly 50 and keeps them.
            if (list.Count + GetItems().Count > 50)
                GetItems().ForEach((RemoveElement));

            list.ForEach(news =>
            {
                // SingleOrDefault throws if two stored items already share this Link.
                var newsFromDb = GetCollectionQuery().SingleOrDefault(a => a.Link == news.Link);
                if (newsFromDb == null)
                    Add(news);
                else
                {
                    // Copying the stored Id keeps the replacement on the same document identity.
                    news.Id = newsFromDb.Id;
                    Update(news);
                }

            });
        }

        /// <summary>
        /// This overload matches by Link, unlike the base Update, which matches by Id.
        /// </summary>
        public void Update(News news)
        {
            var filter = Builders<News>.Filter.Eq(s => s.Link, news.Link);
            var task = Db.GetCollection<News>(CollectionName).ReplaceOneAsync(filter , news);
                
            task.Wait();
        }

        public void RemoveElement(News news)
        {
            var task = Db.GetCollection<News>(CollectionName).DeleteOneAsync(Builders<News>.Filter.Eq(s => s.Id, news.Id));          
            task.Wait();
        }

        public List<News> GetNews(int start , int offset)
        {
            var news = GetCollectionQuery().OrderByDescending(a => a.Date);
            // An offset of -1 returns everything. Otherwise start 20 with offset 10 yields the
            // 21st to 30th newest items.
            if (offset == -1) return news.ToList();
            return news.Skip(start).Take(offset).ToList();
        }

    }
}
