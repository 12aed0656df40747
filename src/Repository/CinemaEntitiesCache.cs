/*
 * A single lazily created set of Cinema entities, filled from MongoContext's CinemaFactory when it
 * is built. LocalUpdate re-reads every cinema and replaces the stored copy by link through
 * UpdateItem.
 */
using System.Linq;
using Common.Datas;
using Common.SharedObject.Cinemas;
using MoreLinq;

namespace Common.Repository
{
    public sealed class CinemaEntitiesCache : EntitiesCache<Cinema>
    {
        private static readonly System.Lazy<CinemaEntitiesCache> Lazy = new System.Lazy<CinemaEntitiesCache>(() => new CinemaEntitiesCache());
        public static CinemaEntitiesCache Instance{ get =>Lazy.Value; }

        public CinemaEntitiesCache()
        {
            if (Count == 0)
                this.UnionWith(MongoContext.Instance.CinemaFactory.GetItems());
        }

        protected override void LocalUpdate()
        {
            // MoreLinq's ForEach enumerates the parallel query with foreach, so UpdateItem runs on
            // this thread, in no fixed order.
            MongoContext.Instance.CinemaFactory.GetItems().AsParallel()
                .ForEach(UpdateItem);
        }
    }
}
