/*
 * Base class for in-memory entity sets matched by GetLink(). UpdateItem swaps in a newer copy or
 * adds a new entity. Update wraps a subclass's LocalUpdate with logging and a busy flag, so a call
 * made during a running update returns at once.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;

namespace Common.Repository
{
    public abstract class  EntitiesCache<T>  : HashSet<T> where T: ILinkable
    {
        protected static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        private bool _isBusy;
        protected abstract void LocalUpdate();

        public void Update()
        {
            if(_isBusy) return;
            _isBusy = true;
            try
            {
                Logger.Info("Updating cache...");
                LocalUpdate();
                Logger.Info("Cache updated");
            }
            finally
            {
                // Also cleared when LocalUpdate throws, so a later Update runs again.
                _isBusy = false;
            }
        }

        protected void UpdateItem(T item)
        {
            // Linear scan per item, so refreshing n items costs about n² link comparisons.
            var stored = this.FirstOrDefault(a => a.GetLink() == item.GetLink());
            if (stored == null)
            {
                this.Add(item);
            }
            else
            {
                // The item is removed before adding, because HashSet.Add keeps the existing
                // element when the two compare equal, and the new copy would be dropped.
                this.Remove(stored);
                this.Add(item);
            }
        }
    }
}
