/*
 * A liked actor that also exposes a list of ActorWithMovieLikedItem entries.
 */
using System.Collections.Generic;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies.FavoritesActors
{
    public interface IActorWithMovieLiked:IActorLiked
    {
        List<ActorWithMovieLikedItem> Movies { get; }
    }
}
