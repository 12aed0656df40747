/*
 * Manages questions about tagged movies in MongoDB. Records are keyed by Id but merged by Element.
 * AddItem reuses an existing record's Id and Query when Element matches, writes the question, then
 * reads it back by Id. The read methods pull the whole collection into memory before ordering and
 * paging. Update replaces by Id and blocks until done. UpdateQuery and UpdatePositionQueries
 * reload the stored item first, so only one field changes.
 */
using Common.Datas.CollectionFactories;
using Common.SharedObject.Questions;
using MongoDB.Driver;
using MoreLinq;
using System.Collections.Generic;
using System.Linq;

namespace Common.Data.CollectionFactory.Questions
{
    public class QuestionsCollectionFactory : CollectionFactory<QuestionOnTagMovies>
    {
        public QuestionsCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }

        /// <summary>
        /// Both lookups enumerate the whole collection on the client. SingleOrDefault throws when
        /// more than one record matches.
        /// </summary>
        QuestionOnTagMovies GetItemById(string id) { return GetCollectionQuery().AsEnumerable().SingleOrDefault(a => a.Id == id); }
        QuestionOnTagMovies GetItemByName(string name) { return GetCollectionQuery().AsEnumerable().SingleOrDefault(a => a.Element == name); }
        public QuestionOnTagMovies AddItem(QuestionOnTagMovies question) {

            var find = GetItemByName(question.Element);
            if (find != null)
            {
                // Keeping the stored Id and Query means an incoming question never overwrites an
                // existing Query. All other fields come from the argument.
                question.Id = find.Id;
                question.Query = find.Query;
                Update(question);
            }else Add(question);
            // Returns the stored copy found by Id, or null if none matches.
            return GetItemById(question.Id);
        }
        public void Update(QuestionOnTagMovies question)
        {
            FilterDefinition<QuestionOnTagMovies> filter = Builders<QuestionOnTagMovies>.Filter.Eq(s => s.Id, question.Id);
            var replaceOneAsync = Db.GetCollection<QuestionOnTagMovies>(CollectionName).ReplaceOneAsync(filter, question);
            replaceOneAsync.Wait();
        }

        public void Delete(string id)
        {
            var deleteOneAsync = Db.GetCollection<QuestionOnTagMovies>(CollectionName).DeleteOneAsync(Builders<QuestionOnTagMovies>.Filter.Eq(s => s.Id, id));
            deleteOneAsync.Wait();
        }

        /// <summary>
        /// Sorted by Position ascending, then paged: start 0 with offset 10 gives the first ten
        /// positions.
        /// </summary>
        public List<QuestionOnTagMovies> GetItems(int start,int offset) { return GetCollectionQuery().AsEnumerable().OrderBy(a=>a.Position).Skip(start).Take(offset).ToList(); }
        /// <summary>
        /// Keeps only questions with no Query, most popular first, with ties going to more Samples.
        /// The filter runs before Skip/Take, so paging counts only query-less items.
        /// </summary>
        public List<QuestionOnTagMovies> GetItemsWithoutQuery(int start, int offset) { return GetCollectionQuery().AsEnumerable().OrderByDescending(a => a.Popularity).ThenByDescending(a => a.Samples.Count).Where(a => string.IsNullOrEmpty(a.Query)).Skip(start).Take(offset).ToList(); }
        /// <summary>
        /// Samples is emptied on the returned objects only; stored records keep theirs.
        /// </summary>
        public List<QuestionOnTagMovies> GetItemsWithoutSamples(int start, int offset) { return GetItems(start,offset).ToList().Select(a => { a.Samples = new List<SharedObject.Cinemas.Cinema>(); return a; }).ToList(); }

        public void UpdateQuery(string id,string query)
        {
            var item = GetItemById(id);
            // An unknown id is ignored.
            if (item == null) return;
            item.Query = query;
            Update(item);
        }

        public void UpdatePositionQueries(List<QuestionOnTagMovies> queries)
        {
            // Runs in parallel. From each incoming query only Id and Position are used; the rest
            // of the stored item stays as loaded.
            queries.AsParallel().ForEach(query =>
            {
                var item = GetItemById(query.Id);
                if (item == null) return;
                item.Position = query.Position;
                 Update(item);
            });
        }
    }


}
