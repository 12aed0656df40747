namespace Common.Repository
{
    public static class RepositoryUpdater
    {
        /// <summary>
        /// Films are refreshed first, then people.
        /// </summary>
        public static void Update()
        {
            Common.Repository.CinemaEntitiesCache.Instance.Update();
            Common.Repository.PersonBaseEntitiesCache.Instance.Update();
        }
    }
}
