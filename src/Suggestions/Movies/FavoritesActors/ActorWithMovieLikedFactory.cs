/*
 * Groups the movies a user rated by actor. The factory keeps one ActorWithMovieLiked per actor
 * full name and appends each movie, with its appreciation, to that actor's list. Callers call
 * SetElement once per actor-movie pair and read Elements at the end.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.PersonBases;

namespace Common.Suggestions.Movies.FavoritesActors
{
	public class ActorWithMovieLiked : IActorWithMovieLiked, IActorLiked
	{
		/// <summary>
		/// Every instance starts with an empty Movies list; the public constructor chains here.
		/// </summary>
		private ActorWithMovieLiked()
		{
			Movies = new List<ActorWithMovieLikedItem>();
		}

		public ActorWithMovieLiked(Actor actor) : this()
		{
			Actor = actor;
		}

		public Actor Actor { get; set; }

		public List<ActorWithMovieLikedItem> Movies { get; set; }
	}

	public class ActorWithMovieLikedItem
	{
		public ActorWithMovieLikedItem(IFilmBase movie, NoteOptionsChoiceType type)
		{
			Movie = movie;
			Appreciation = type;
		}

		public IFilmBase Movie { get; private set; }
		public NoteOptionsChoiceType Appreciation { get; private set; }
	}

	public class ActorWithMovieLikedsFactory
	{
		public List<ActorWithMovieLiked> Elements { get; }

		public ActorWithMovieLikedsFactory()
		{
			Elements = new List<ActorWithMovieLiked>();
		}

		public void SetElement(Actor actor, IFilmBase movie, NoteOptionsChoiceType appreciation)
		{
			// Actors are matched by FullName, not by reference, so two calls for the same name
			// give one element holding two movies.
			if (Elements.All(a => a.Actor.FullName != actor.FullName))
				Elements.Add(new ActorWithMovieLiked(actor));

			var element = Elements.SingleOrDefault(a => a.Actor.FullName == actor.FullName);
			element?.Movies.Add(new ActorWithMovieLikedItem(movie, appreciation));
		}
	}
}
