/*
 * Groups subscription kinds under one persisted object; only freshly constructed instances are
 * sure to have FavoritesMovies set.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations.Subscribtions
{
    [DataContract]
    public class SubscribtionSystem
    {
        public SubscribtionSystem()
        {
            FavoritesMovies = new FavoritesMoviesSubscribtion();
        }
        #region Property
        [DataMember]
        public FavoritesMoviesSubscribtion FavoritesMovies { get; set; }

        #endregion
    }
}
