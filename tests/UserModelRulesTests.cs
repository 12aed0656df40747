/*
 * Tests the rules of the in-memory user model without any store. Each test builds model objects
 * directly, drives them through their public methods and asserts the resulting state and ordering.
 * The areas covered are rooms, reminder status changes, parent links on the liked lists,
 * navigation levels, name matching, contacts' propagated items and bookings, liked movies and
 * elements filtered by degree, subscriptions and category completeness. One shared helper,
 * RoundTrip, sends a value through DataContractSerializer to check that statuses survive
 * serialization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;
using Common.SharedObject.Conversations.Subscribtions;
using Evrifen.Service.Utilities;
using Xunit;

namespace Common.Tests
{
    public class UserModelRulesTests
    {
        [Fact]
        public void Rooms_AreCountedOnce_AndFavouritesComeFirst()
        {
            var user = new UserConversations();
            // Passing true marks a room as a favourite; each further AddRoom on the same name
            // raises its ConsultedCount instead of adding a second room.
            user.AddRoom("A", true);
            user.AddRoom("A");
            user.AddRoom("B");
            user.AddRoom("B");
            user.AddRoom("B");
            user.AddRoom("C", true);
            user.AddRoom("");
            // The empty-named room does not appear; favourites A and C come first, then B.
            Assert.Equal(new[] { "A", "C", "B" }, user.GetFavoriteRooms().Select(a => a.Name));
            Assert.True(user.Rooms.Single(a => a.Name == "A").IsFavorite);
            // A was added twice, so its count is 2.
            Assert.Equal(2, user.Rooms.Single(a => a.Name == "A").ConsultedCount);

            // Unsetting an unknown room does not throw.
            user.UnSetFavoriteRoom("A");
            user.UnSetFavoriteRoom("unknown");
            user.UnSetFavoriteRoom("C");
            // With no favourites left, the rooms are ordered by count: B with 3, A with 2, C with
            // 1.
            Assert.Equal(new[] { "B", "A", "C" }, user.GetFavoriteRooms().Select(a => a.Name));
        }

        /// <summary>
        /// The serializer is built for the runtime type so that the whole object graph is written.
        /// Position is reset to 0 because ReadObject starts reading where the write left the
        /// stream, which is at its end.
        /// </summary>
        static object RoundTrip(object value)
        {
            var serializer = new DataContractSerializer(value.GetType());
            using var stream = new MemoryStream();
            serializer.WriteObject(stream, value);
            stream.Position = 0;
            return serializer.ReadObject(stream);
        }

        [Fact]
        public void DataContractSerializer_KeepsStatusesAndAReadyReminder()
        {
            // Both enum values come back equal to the ones written.
            Assert.Equal(ElementLikedMovieType.AlreadySeenAndLiked, RoundTrip(ElementLikedMovieType.AlreadySeenAndLiked));
            Assert.Equal(NoteOptionsChoiceType.Excellent, RoundTrip(NoteOptionsChoiceType.Excellent));
            var user = new UserConversations();
            var ready = new UserMovieToRemindModel { Date = DateTime.Now.AddDays(-1) };
            ready.SetReadyToRemind();
            user.MoviesToRemind.Add(ready);
            // A reminder made ready with yesterday's date must still count as ready to suggest
            // after deserialization.
            Assert.True(((UserConversations)RoundTrip(user)).HasMovieToSuggested());
        }

        [Fact]
        public void Reminders_MoveFromReadyToSuggested()
        {
            var user = new UserConversations();
            // Both reminders are set ready, but only the one dated yesterday is due; the other is
            // two days ahead.
            var ready = new UserMovieToRemindModel { Date = DateTime.Now.AddDays(-1) };
            ready.SetReadyToRemind();
            var later = new UserMovieToRemindModel { Date = DateTime.Now.AddDays(2) };
            later.SetReadyToRemind();
            var activated = new UserMovieToRemindModel();
            activated.SetActivated();
            user.MoviesToRemind.AddRange(new[] { ready, later, activated });

            Assert.True(user.HasMovieToSuggested());
            // Of the three reminders, only the due one is returned; the future one and the
            // activated one are not.
            Assert.Same(ready, user.GetMoviesReadyToSuggest().Single());
            // After SuggestMovies, the due reminder is marked suggested and none remain to
            // suggest.
            user.SuggestMovies();
            Assert.True(ready.IsSuggested());
            Assert.False(user.HasMovieToSuggested());

            // The activated reminder is the current one to set up.
            Assert.Same(activated, user.GetCurrentMovieToSetUpRemind());
            // The reset moves the activated reminder to ready-to-activate; closing it then leaves
            // no current reminder.
            user.ResetStatusToReadyActivate();
            Assert.True(activated.IsReadyToActivated());
            activated.SetClosed();
            Assert.Null(user.GetCurrentMovieToSetUpRemind());

            // A time today is written as "aujourd'hui à" and the time; any other day is written
            // with the weekday, day and month before the time.
            Assert.Equal("aujourd'hui à 20:30", new UserMovieToRemindModel { Date = DateTime.Today.AddHours(20.5) }.GetDateToWatch());
            Assert.Equal("vendredi 18 décembre à 20:30", new UserMovieToRemindModel { Date = new DateTime(2020, 12, 18, 20, 30, 0) }.GetDateToWatch());
        }

        [Fact]
        public void SetupAsParent_LinksTheLikedListsToTheUser_AndUnsetClearsThem()
        {
            var user = new UserConversations();
            // SetupAsParent points the movies, tags and categories lists back to the user, and
            // UnSetUpAsParent sets all three to null.
            user.SetupAsParent();
            Assert.Same(user, user.Movies.Parent);
            Assert.Same(user, user.TagsLikedForMovies.Parent);
            Assert.Same(user, user.CategoriesLikedForMovies.Parent);

            user.UnSetUpAsParent();
            Assert.Null(user.Movies.Parent);
            Assert.Null(user.TagsLikedForMovies.Parent);
            Assert.Null(user.CategoriesLikedForMovies.Parent);
            user.Movies = null;
            // With Movies null, SetupAsParent does not throw and still links the other lists.
            user.SetupAsParent();
            Assert.Same(user, user.TagsLikedForMovies.Parent);
        }

        [Fact]
        public void NavigationSession_KeepsTheLevelsAboveTheOneAdded()
        {
            var session = new NavigateSession();
            session.Add(1, "films");
            session.Add(2, "action");
            session.Add(3, "2020");
            // Adding at level 2 after level 3 drops level 3 and replaces the old level 2 query.
            session.Add(2, "drame");
            Assert.Equal(new[] { 1, 2 }, session.Items.Select(a => a.Level));
            Assert.Equal("drame", session.GetQuery(2));
            // A level with no entry gives an empty string.
            Assert.Equal(string.Empty, session.GetQuery(3));
            session.Clean();
            Assert.Empty(session.Items);
        }

        [Fact]
        public void NamesAndTagNames()
        {
            var user = new UserConversations { Name = "Jean Paul Martin", Email = new EmailEntity { Email = "jp@mail.example" } };
            // The name matches on its second word but not on its third.
            Assert.True(user.HasThisName("paul"));
            Assert.False(user.HasThisName("martin"));
            user.Name = null;
            // With no name, matching falls back to the email, and GetName returns the part before
            // '@'; a user with no email gets an empty string.
            Assert.True(user.HasThisName("jp@"));
            Assert.Equal("jp", user.GetName());
            Assert.Equal(string.Empty, new UserConversations { Email = null }.GetName());

            user.CategoriesLikedForMovies.Elements.Add(new ElementLiked { Name = "drame", Degree = 5 });
            user.TagsLikedForMovies.Elements.Add(new ElementLiked { Name = "drame", Degree = 4 });
            user.TagsLikedForMovies.Elements.Add(new ElementLiked { Name = "braquage", Degree = 2 });
            // Only the liked tags are listed; the category of the same name is not added as a
            // second entry.
            Assert.Equal(new[] { "drame", "braquage" }, user.GetTagsNames());
            // With a threshold of 3, drame at degree 4 is kept and braquage at degree 2 is
            // dropped.
            Assert.Equal(new[] { "drame" }, user.GetTagsNames(3));
        }

        [Fact]
        public void PropagatedItems_AreKeptOncePerUser()
        {
            var contacts = new UserContactsSystem();
            contacts.AddSharedMovies("u1", "heat", UserPropagatedItemState.sent);
            // The same user and movie added again keeps the first state, sent, rather than taking
            // received.
            contacts.AddSharedMovies("u1", "heat", UserPropagatedItemState.received);
            contacts.AddSharedMovies("u1", "dune", UserPropagatedItemState.sent);
            contacts.AddNotifiedMovie("u2", "heat", UserPropagatedItemState.sent);
            contacts.AddProposedMovie("u1", "alien", UserPropagatedItemState.sent);
            contacts.AddAskAdviceMovie("u3", "alien", UserPropagatedItemState.sent);

            Assert.Equal(UserPropagatedItemState.sent, contacts.SharedItems.Single().MoviesShared.Single(a => a.Url == "heat").State);
            // Each kind is tracked separately: u2's notified heat does not count as shared, and
            // u1's proposed alien is not asked for advice.
            Assert.Equal(2, contacts.SharedItems.Single().MoviesShared.Count);
            Assert.True(contacts.AreadySharedMovie("u1", "dune"));
            Assert.False(contacts.AreadySharedMovie("u2", "heat"));
            Assert.True(contacts.AreadyNotifiedMovie("u2", "heat"));
            Assert.True(contacts.AreadyProposedMovie("u1", "alien"));
            Assert.True(contacts.AreadyAskAdviceMovie("u3", "alien"));
            Assert.False(contacts.AreadyAskAdviceMovie("u1", "alien"));
            // Users lists every contact across all kinds, in the order they were first added.
            Assert.Equal(new[] { "u1", "u2", "u3" }, contacts.Users);
            contacts.RemoveUser("u2");
            Assert.Equal(new[] { "u1", "u3" }, contacts.Users);
        }

        [Fact]
        public void Bookings_AreAddedUpdatedAndRemoved_AndAnUnknownUrlThrows()
        {
            var contacts = new UserContactsSystem();
            var today = DateTime.Today.AddHours(20);
            contacts.AddBookedItem(new MovieProjectedBooked { Url = "heat", Time = today, Contacts = new List<string> { "u1" } }, UserPropagatedItemState.sent);
            // A second booking for the same URL replaces the time and the contacts of the first,
            // and the new contact u2 joins Users.
            contacts.AddBookedItem(new MovieProjectedBooked { Url = "heat", Time = today.AddDays(1), Contacts = new List<string> { "u1", "u2" } }, UserPropagatedItemState.sent);
            Assert.Equal(today.AddDays(1), contacts.BookedItems.Movies.Single().Time);
            Assert.Equal(new[] { "u1", "u2" }, contacts.Users);
            Assert.True(contacts.AreadyBookedMovie(new MovieProjectedBooked { Url = "heat" }, UserPropagatedItemState.none));

            var seance = new UserSeanceChoosed { Room = "Rex", Format = "VO", Seance = "20:00" };
            // The update passes today at 20:00 with a 20:00 seance, and the stored time becomes
            // today at 22:00.
            contacts.UpdateSeanceBookedItem(new MovieProjectedBooked { Url = "heat", Time = today, Seance = seance });
            Assert.Equal(today.AddHours(2), contacts.BookedItems.Movies.Single().Time);
            // The seance reads as room, then "au format", the format, "à" and the hour.
            Assert.Equal("Rex au format VO à 20:00", contacts.BookedItems.Movies.Single().Seance.GetSeance());

            // Updating or removing a URL that was never booked throws a plain Exception.
            Assert.Throws<Exception>(() => contacts.UpdateSeanceBookedItem(new MovieProjectedBooked { Url = "dune" }));
            Assert.Throws<Exception>(() => contacts.RemoveBookedItem("u1", "dune"));
            // Removing the booking for u1 empties the list, even though u2 was also a contact on
            // it.
            contacts.RemoveBookedItem("u1", "heat");
            Assert.Empty(contacts.BookedItems.Movies);
            Assert.False(contacts.AreadyBookedMovie(new MovieProjectedBooked { Url = "heat" }, UserPropagatedItemState.none));
        }

        [Fact]
        public void Booking_IsReadyToNotifyOnItsDayOnce()
        {
            // A booking for today whose seance is late in the evening is ready to notify, and its
            // date reads "aujourd'hui " with a trailing space.
            var booked = new MovieProjectedBooked { Time = DateTime.Now, Seance = new UserSeanceChoosed { Seance = "23:30" } };
            Assert.True(booked.IsReadyToNotify());
            Assert.Equal("aujourd'hui ", booked.GetDateToWatch());
            // Once notified, the booking is not ready again; a booking three days ahead, or one
            // with no time and no seance, is never ready.
            booked.Seance.SetNotifiedState();
            Assert.False(booked.IsReadyToNotify());
            Assert.False(new MovieProjectedBooked { Time = DateTime.Now.AddDays(3), Seance = new UserSeanceChoosed { Seance = "23:00" } }.IsReadyToNotify());
            Assert.False(new MovieProjectedBooked().IsReadyToNotify());
            Assert.Equal(string.Empty, new MovieProjectedBooked().GetDateToWatch());

            // Notification after booking is a separate flag, with its own setter.
            Assert.True(booked.ReadyToNotifyAfterBooked());
            booked.Seance.SetNotifiedAfterBooked();
            Assert.False(booked.ReadyToNotifyAfterBooked());
            Assert.False(new MovieProjectedBooked { Time = DateTime.Now.AddDays(3), Seance = new UserSeanceChoosed() }.BookedDateIsPast());
            // Neither three days ahead nor tomorrow at 20:00 Paris time counts as past.
            Assert.False(new MovieProjectedBooked { Time = Utility.ParisDateTime(DateTime.Now).Date.AddDays(1).AddHours(20), Seance = new UserSeanceChoosed() }.BookedDateIsPast());
        }

        [Fact]
        public void LikedMovies_ByDegree_AndTheFavouriteMoviesQuestion()
        {
            var movies = new MoviesSystemLiked();
            MovieLiked Liked(string link, int degree, ElementLikedMovieType type) => new MovieLiked { Movie = new FilmBase { Link = link }, Degree = degree, Pattern = type.ToString() };
            movies.Elements.Add(Liked("a", 5, ElementLikedMovieType.AlreadySeenAndMyFavorite));
            movies.Elements.Add(Liked("b", 2, ElementLikedMovieType.MustToSee));
            movies.Elements.Add(Liked("c", 3, ElementLikedMovieType.NotInterested));
            // With no threshold every link is listed; a threshold of 3 keeps degrees 5 and 3 and
            // drops 2.
            Assert.Equal(new[] { "a", "b", "c" }, movies.GetLinks());
            Assert.Equal(new[] { "a", "c" }, movies.GetLinks(3));
            Assert.Equal("a", movies.GetFavoritesMovies().Single().GetLink());
            Assert.Equal("b", movies.GetMoviesToWatch().Single().GetLink());
            // The last element, c, is NotInterested, so the check over one element is true; over
            // two elements it is false, because b is MustToSee.
            Assert.True(movies.HasLastElements(1, ElementLikedMovieType.NotInterested));
            Assert.False(movies.HasLastElements(2, ElementLikedMovieType.NotInterested));
            // The removal matches on the link, since b goes although the degree passed is 0.
            movies.RemoveElement(Liked("b", 0, ElementLikedMovieType.MustToSee));
            Assert.Equal(new[] { "a", "c" }, movies.GetLinks());

            Assert.False(movies.ToRePushAsk());
            for (var i = 0; i < 3; i++) movies.IncreaseFavoritesMoviesQuestionCount();
            // Three questions trigger a re-ask; a fourth closes the question, and then nothing is
            // re-asked.
            Assert.True(movies.ToRePushAsk());
            movies.IncreaseFavoritesMoviesQuestionCount();
            Assert.True(movies.FavoritesMoviesQuestionIsClosed());
            Assert.False(movies.ToRePushAsk());
        }

        [Fact]
        public void LikedElements_ByDegree_AndReAskAfterFourDays()
        {
            var elements = new ElementsSystemLiked();
            elements.Elements.Add(new ElementLiked { Name = "drame", Degree = 5 });
            elements.Elements.Add(new ElementLiked { Name = "action", Degree = 5 });
            elements.Elements.Add(new ElementLiked { Name = "western", Degree = 3 });
            // Degree 5 without drama leaves only action.
            Assert.Equal(new[] { "action" }, elements.GetElements(5, new List<string> { "drame" }));
            // Both listed degrees are accepted; action is filtered out here only so that the
            // expected list stays short.
            Assert.Equal(new[] { "drame", "western" }, elements.GetElements(new List<int> { 3, 5 }).Where(a => a != "action"));
            // No element has degree 4.
            Assert.False(elements.HasElements(4));

            Assert.False(elements.AreadyAsked());
            elements.LastAskedElement = "drame";
            elements.UpdateDate = DateTime.Now.AddDays(-3);
            // After a question, the re-ask waits for the date to be four days old: three days is
            // not enough.
            Assert.False(elements.ToRePushAsk());
            elements.UpdateDate = DateTime.Now.AddDays(-4);
            Assert.True(elements.ToRePushAsk());
            // The value "end" marks the questions as asked and stops any re-ask.
            elements.LastAskedElement = "end";
            Assert.True(elements.AreadyAsked());
            Assert.False(elements.ToRePushAsk());
        }

        [Fact]
        public void FavouriteMoviesSubscriptions_KeepEachContactOnce()
        {
            // With Subscribers null, the check returns false and adding works without throwing.
            var subscription = new FavoritesMoviesSubscribtion { Subscribers = null };
            Assert.False(subscription.AreadySubscribe("u1"));
            subscription.AddSubscriber("u1");
            subscription.AddSubscriber("u1");
            subscription.AddSubscriptions("u2");
            // Adding the same subscriber twice keeps it once, and subscriptions are kept apart
            // from subscribers.
            Assert.Equal(new[] { "u1" }, subscription.Subscribers);
            Assert.True(subscription.AreadySubscription("u2"));
            subscription.RemoveSubscriber("u1");
            subscription.RemoveSubscriptions("u2");
            Assert.False(subscription.AreadySubscribe("u1"));
            Assert.False(subscription.AreadySubscription("u2"));
        }

        [Fact]
        public void CategoryQuestionsCompleteTheLikedCategories()
        {
            var user = new UserConversations();
            Assert.False(user.CategoriesLikedIsComplete());
            // One liked element for each question key makes the categories complete.
            user.CategoriesLikedForMovies.Elements.AddRange(CategoriesQuestions.Instance.Entities.Keys.Select(k => new ElementLiked { Name = k }));
            Assert.True(user.CategoriesLikedIsComplete());
            // An IterationRevival of 10 also makes them complete, with no liked category at all.
            Assert.True(new UserConversations { CategoriesLikedForMovies = new ElementsSystemLiked { IterationRevival = 10 } }.CategoriesLikedIsComplete());
        }
    }
}
