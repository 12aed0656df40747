/*
 * Generic base for reading and writing one named MongoDB collection of T. Each operation gets the
 * collection from Db by CollectionName at call time, and each write blocks with Wait until the
 * async driver call finishes. Operations that work by Id cast items to Common.SharedObject.Data
 * and compare its Id. Subclasses add queries through GetCollection and GetCollectionQuery.
 */
using System.Collections.Generic;
using System.Linq;
using Evrifen.Repository.Cache;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace Common.Datas.CollectionFactories
{
    public abstract class CollectionFactory<T> where T : new()
    {
        protected MongoDatabaseBase Db;
        protected string CollectionName;
        protected ICacheProvider CacheProvider;

        protected CollectionFactory(MongoDatabaseBase db, string collectionName)
        {
            Db = db;
            CollectionName = collectionName;
            // Each factory instance gets its own RedisCacheProvider when it is constructed.
            CacheProvider = new RedisCacheProvider();
        }

        public List<T> GetItems()
        {
            // The empty BsonDocument filter matches every document, so the whole collection is
            // loaded into memory.
            var task = Db.GetCollection<T>(CollectionName).Find(new BsonDocument()).ToListAsync();
            // Blocking here makes a failed query surface as an AggregateException from Wait
            // instead of as an awaited exception.
            task.Wait();
            return task.Result;
        }

        public virtual void Add(T model)
        {
            var task = Db.GetCollection<T>(CollectionName).InsertOneAsync(model);
            task.Wait();
        }

        public void Add(ICollection<T> models)
        {
            var task = Db.GetCollection<T>(CollectionName).InsertManyAsync(models);
            task.Wait();
        }

        public void Update(ICollection<T> models)
        {

            // Both casts to Data yield null for a T that does not derive from Data, so this filter
            // assumes T is a Data. Each model replaces the document that has its Id.
            foreach (var model in models)
            {
                var filter = Builders<T>.Filter.Eq(x => (x as Common.SharedObject.Data).Id, (model as Common.SharedObject.Data).Id);
                var task = Db.GetCollection<T>(CollectionName).ReplaceOneAsync(filter, model);
                task.Wait();
            }
        }

        public void Remove(T data)
        {
            // This uses the same Data cast as Update and deletes at most one document with a
            // matching Id.
            var task = Db.GetCollection<T>(CollectionName).DeleteOneAsync(Builders<T>.Filter.Eq(s => (s as Common.SharedObject.Data).Id, (data as Common.SharedObject.Data).Id));
            task.Wait();
        }

        public T GetItem(string id)
        {
            // The whole collection is loaded and then filtered in memory; items that are not Data
            // never match, and SingleOrDefault throws if two items share the id.
            return GetItems().SingleOrDefault(a =>
            {
                var md = a as Common.SharedObject.Data;
                return md != null && md.Id == id;
            });
        }

        public IMongoCollection<T> GetCollection()
        {
            return Db.GetCollection<T>(CollectionName);
        }

        public IMongoQueryable<T> GetCollectionQuery()
        {
            // The queryable is translated and run on the server only when it is enumerated.
            return Db.GetCollection<T>(CollectionName).AsQueryable();
        }
    }
}
