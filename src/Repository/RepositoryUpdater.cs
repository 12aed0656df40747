/*
 * Refreshes the cinema cache, then the person cache, creating each one on first use.
 */
namespace Common.Repository
{
    public static class RepositoryUpdater
    {
        public static void Update()
        {
            CinemaEntitiesCache.Instance.Update();
            PersonBaseEntitiesCache.Instance.Update();
        }
    }
}
