/*
 * Stores commentators in a MongoDB collection and merges incoming batches by Link. A batch item
 * whose Link is already stored takes that document's Id and replaces it, and a new one is added.
 */
using System.Linq;
using Common.SharedObject.PersonBases;
using MongoDB.Driver;
using MoreLinq;

namespace Common.Data.CollectionFactory
{
    public class CommentatorCollectionFactory:Datas.CollectionFactories.CollectionFactory<Commentator>
    {
        public CommentatorCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }
        public void Update(Commentator commentator)
        {
            FilterDefinition<Commentator> filter = Builders<Commentator>.Filter.Eq(s => s.Id, commentator.Id);
            var replaceOneAsync = Db.GetCollection<Commentator>(CollectionName).ReplaceOneAsync(filter, commentator);
            // Blocks until the replace finishes. Without the driver's upsert option, an Id with no
            // stored document matches nothing and nothing is written.
            replaceOneAsync.Wait();
        }


        public Commentator  GetCommentatorByLink(string link)
        {
            // SingleOrDefault returns null when no commentator has the link and throws when two or
            // more share it.
            return GetCollectionQuery().SingleOrDefault(a => a.Link == link);
        }

        public void Add(System.Collections.Generic.List<Commentator> commentators)
        {
            // Items run in parallel, and each does its own lookup and write. Copying the found Id
            // before Update makes the replace hit the stored document.
            commentators.AsParallel().ForEach(commentator =>
            {
                var find = GetCommentatorByLink(commentator.Link);
                if (find!= null)
                {
                    commentator.Id = find.Id;
                    Update(commentator);
                }
                else Add(commentator);
            });
        }
    }
}
