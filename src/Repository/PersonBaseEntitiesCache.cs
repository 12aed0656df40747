/*
 * A single lazily created set of PersonBase summaries. Each one copies only Id, FullName, Link and
 * Photo from a full person record. The set is filled at construction, and LocalUpdate refreshes it
 * through the base UpdateItem.
 */
using System.Linq;
using Common.Datas;
using Common.SharedObject.PersonBases;
using MoreLinq;

namespace Common.Repository
{
    public sealed class PersonBaseEntitiesCache : EntitiesCache<PersonBase>
    {
        private static readonly System.Lazy<PersonBaseEntitiesCache> Lazy = new System.Lazy<PersonBaseEntitiesCache>(() => new PersonBaseEntitiesCache());
        public static PersonBaseEntitiesCache Instance { get => Lazy.Value; }

        public PersonBaseEntitiesCache()
        {
            if (Count == 0)
                this.UnionWith(MongoContext.Instance.PersonFactory.GetItems().Select(a => new PersonBase
                {
                    Id = a.Id,
                    FullName = a.FullName,
                    Link = a.Link,
                    Photo = a.Photo
                }));
        }

        protected override void LocalUpdate()
        {
            // New PersonBase objects are built on every refresh, so each stored entry with a
            // matching link is replaced even when nothing changed.
            MongoContext.Instance.PersonFactory.GetItems().Select(a => new PersonBase
            {
                Id = a.Id,
                FullName = a.FullName,
                Link = a.Link,
                Photo = a.Photo
            }).AsParallel()
                .ForEach(UpdateItem);
        }
    }
}
