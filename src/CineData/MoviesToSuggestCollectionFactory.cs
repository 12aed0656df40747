/*
 * Stores one MoviesToSuggest record per user id and updates it in place. AddMovies and
 * SetUpToCompile first look up the user's existing record. If one exists they replace it by Id; if
 * not, they insert a new one. ReadyToSetupCompilableState also creates a record for an unknown
 * user as a side effect.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace Common.CineData
{
    public class MoviesToSuggestCollectionFactory : CollectionFactory<MoviesToSuggest>
    {
        public MoviesToSuggestCollectionFactory(MongoDatabaseBase db, string collectionName)
            : base(db, collectionName)
        {
        }

        public List<MoviesToSuggest> GetMovies(int start, int offset)
        {
            // The paging has no ordering, so pages follow the collection's natural order.
            return GetCollectionQuery().Skip(start).Take(offset).ToList();
        }

        public MoviesToSuggest GetMoviesToSuggest(string userid)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.UserId == userid);
        }

        public void AddMovies(List<MoviesToSuggest> list)
        {
            // This is an upsert keyed on UserId. Copying the stored Id makes Update replace that
            // document instead of inserting a second one.
            list.ForEach(suggestion =>
            {
                var stored = GetCollectionQuery().SingleOrDefault(a => a.UserId == suggestion.UserId);
                if (stored == null) Add(suggestion);
                else
                {
                    suggestion.Id = stored.Id;
                    Update(suggestion);
                }
            });
        }

        public void Update(MoviesToSuggest suggestion)
        {
            if (suggestion == null) return;
            // A record with no Id has never been stored, so it is inserted instead of replaced.
            if (suggestion.Id.IsNullOrEmpty()) Add(suggestion);
            else
            {
                var filter = Builders<MoviesToSuggest>.Filter.Eq(s => s.Id, suggestion.Id);
                var task = Db.GetCollection<MoviesToSuggest>(CollectionName).ReplaceOneAsync(filter, suggestion);
                task.Wait();
            }
        }

        public void SetUpToCompile(string userid)
        {
            var suggestion = GetCollectionQuery().SingleOrDefault(a => a.UserId == userid);
            if (suggestion != null)
            {
                suggestion.ToCompile = true;
                Update(suggestion);
            }
            else AddNewMoviesToSuggest(userid);
        }

        public bool ReadyToSetupCompilableState(string userid)
        {
            var suggestion = GetCollectionQuery().SingleOrDefault(a => a.UserId == userid);
            if (suggestion == null)
            {
                AddNewMoviesToSuggest(userid);
                return false;
            }
            // This is true only at exactly 12 suggested items, so 11 or 13 both give false. An
            // unknown user returns false after a record is created for them.
            return suggestion.Items.Count(a => a.Suggested) == 12;
        }

        private void AddNewMoviesToSuggest(string userid)
        {
            // CreationDate uses local time.
            Add(new MoviesToSuggest { UserId = userid, CreationDate = System.DateTime.Now, ToCompile = true });
        }
    }
}
