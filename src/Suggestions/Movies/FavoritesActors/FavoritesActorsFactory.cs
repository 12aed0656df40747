/*
 * Collects the actors a user rated highly in liked movies into an ActorWithMovieLikedsFactory,
 * whose elements become OutPutRoles. A Monumental rating counts on its own, and Excellent ratings
 * count only when repeated. OutPutRoles stays null until Build runs.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using MoreLinq;

namespace Common.Suggestions.Movies.FavoritesActors
{
    public class FavoritesActorsFactory
    {
        private readonly IEnumerable<IMovieLikable> _movies;
        public IEnumerable<IActorWithMovieLiked> OutPutRoles { get; private set; }

        public FavoritesActorsFactory(IEnumerable<IMovieLikable> movies)
        {
            _movies = movies;
        }

        public void Build()
        {
           var elementsFactory=new ActorWithMovieLikedsFactory();
            _movies.ForEach(movie=>
            {
                if (!movie.GetRoles().Any()) return;
                // Every Monumental role is recorded, one call per role.
                movie.GetRoles()
                    .Where(a => a.Pattern == NoteOptionsChoiceType.Monumental.ToString()).ForEach(
                        role =>
                        {
                            elementsFactory.SetElement(role.Person, movie.Movie, NoteOptionsChoiceType.Monumental);
                        });

                // Grouping is within one movie's roles. An actor counts as Excellent only with at
                // least four Excellent roles in that movie. With five such roles, DistinctBy still
                // records the actor once.
                movie.GetRoles().Where(a => a.Pattern == NoteOptionsChoiceType.Excellent.ToString())
                     .GroupBy(a => a.Person.Link, x => x)
                     .Where(a => a.Count() >= 4)
                     .SelectMany(a => a)
                     .DistinctBy(a => a.Person.Link)
                     .ForEach(
                        role =>
                        {
                            elementsFactory.SetElement(role.Person, movie.Movie, NoteOptionsChoiceType.Excellent);
                        });
            });
           OutPutRoles = elementsFactory.Elements.AsEnumerable();
        }
    }
}
