/*
 * Tests movie suggestions against a shared store, which the constructor empties so that each test
 * starts with no movies and no stored suggestion lists. Helpers add movies with an optional tag,
 * category, actor and photo, build a user whose liked tags carry degrees, and ask the cinema
 * factory for suggestions as a list of links. Every test adds movies and calls
 * RepositoryUpdater.Update before asking. The tests check both the returned links and the per-user
 * list kept by MoviesToSuggest, including when that list is reused and when SetUpToCompile makes
 * it rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.Repository;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.PersonBases;
using Common.Suggestions.Movies;
using Xunit;

namespace Common.Tests
{
    public class SuggestionsTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so Store.Clear runs before each one.
        /// </summary>
        public SuggestionsTests()
        {
            Store.Clear();
        }

        /// <summary>
        /// The name is the link itself, the release date is daysAgo days before now, and the
        /// spectator note is fixed at 4; tag, category and actor are added only when given, and
        /// passing photo: null produces a movie without a photo.
        /// </summary>
        static void AddMovie(string link, int daysAgo, string tag = null, string actor = null, string photo = "p.jpg", string category = null)
        {
            var movie = new Cinema { Link = link, Name = link, ReleaseDate = DateTime.Now.AddDays(-daysAgo), SpectatorNote = 4, Photo = photo };
            if (tag != null) movie.Tags.Add(tag);
            if (category != null) movie.Categories.Add(new CategoryBase { Name = category });
            if (actor != null) movie.Actors.Add(new Actor { Link = actor, FullName = actor });
            MongoContext.Instance.CinemaFactory.Add(movie);
        }

        /// <summary>
        /// The Id is the first 24 of the 32 hex digits of a new Guid in "N" format; each (tag,
        /// degree) pair becomes one liked tag.
        /// </summary>
        static UserConversations User(params (string tag, int degree)[] tags)
        {
            var user = new UserConversations { Id = Guid.NewGuid().ToString("N").Substring(0, 24) };
            user.TagsLikedForMovies.Elements.AddRange(tags.Select(t => new ElementLiked { Name = t.tag, Degree = t.degree }));
            return user;
        }

        /// <summary>
        /// Both dates are DateTime.MinValue and both filters are null, so only start and offset
        /// vary; offset -1 is the default used by the tests that page nothing.
        /// </summary>
        static List<string> Suggest(UserConversations user, int start = 0, int offset = -1) =>
            MongoContext.Instance.CinemaFactory.GetSuggestedMovies(user, DateTime.MinValue, DateTime.MinValue, null, null, start, offset).Select(a => a.Link).ToList();

        [Fact]
        public void UserWithLikedTags_GetsTheHighestDegreeFirst_AndTheStoredListIsReused()
        {
            AddMovie("desert", 10, "desert");
            AddMovie("braquage", 11, "braquage");
            AddMovie("espace", 12, "espace");
            // A movie with no tag, one with no photo and one only two days old, to see which of
            // them the user gets.
            AddMovie("sans-tag", 13);
            AddMovie("sans-photo", 14, "espace", photo: null);
            AddMovie("trop-recent", 2, "espace");
            RepositoryUpdater.Update();
            var user = User(("desert", 3), ("espace", 5), ("braquage", 4));

            var first = Suggest(user);
            // Ordered by liked degree: espace 5, braquage 4, desert 3; the untagged, photo-less
            // and too-recent movies are not returned.
            Assert.Equal(new[] { "espace", "braquage", "desert" }, first);
            var stored = MongoContext.Instance.MoviesToSuggest.GetMoviesToSuggest(user.Id);
            Assert.False(stored.ToCompile);
            // The stored list still holds the two-day-old and photo-less movies but not the
            // untagged one, so those two are dropped when the list is returned, not when it is
            // built.
            Assert.Equal(new[] { "trop-recent", "espace", "sans-photo", "braquage", "desert" }, stored.Items.Select(a => a.Link));

            // Not to compile: the stored list is returned and kept as it is, whatever the likes now say.
            user.TagsLikedForMovies.Elements.Single(a => a.Name == "desert").Degree = 5;
            Assert.Equal(first, Suggest(user));
            // With start 1 and offset 1, one link is taken from index 1 of the first result, which
            // is braquage.
            Assert.Equal(new[] { "braquage" }, Suggest(user, 1, 1));
            // Paging leaves the stored list untouched.
            Assert.Equal(new[] { "trop-recent", "espace", "sans-photo", "braquage", "desert" }, MongoContext.Instance.MoviesToSuggest.GetMoviesToSuggest(user.Id).Items.Select(a => a.Link));
            MongoContext.Instance.MoviesToSuggest.SetUpToCompile(user.Id);
            // The rebuild sees desert raised to 5, and it now comes ahead of espace, which is also
            // at 5.
            Assert.Equal(new[] { "desert", "espace", "braquage" }, Suggest(user));
            // Rebuilding reuses the same stored record rather than creating a new one.
            Assert.Equal(stored.Id, MongoContext.Instance.MoviesToSuggest.GetMoviesToSuggest(user.Id).Id);
        }

        [Fact]
        public void MovieLikedByCategoryAndTagAtOneDegree_IsSuggestedOnce()
        {
            AddMovie("papy", 10, "guerre", category: "Comédie");
            AddMovie("autre", 11, "guerre", category: "Drame");
            RepositoryUpdater.Update();
            var user = User(("guerre", 3));
            user.CategoriesLikedForMovies.Elements.Add(new ElementLiked { Name = "Comédie", Degree = 3 });

            // Both movies carry the liked tag at degree 3, but only papy also has the liked
            // category; papy comes back once and autre not at all.
            Assert.Equal(new[] { "papy" }, Suggest(user));
        }

        [Fact]
        public void NewUser_GetsTheMoviesThemselves()
        {
            AddMovie("a", 10, "x");
            AddMovie("b", 11);
            AddMovie("c", 12, "y");
            RepositoryUpdater.Update();

            var user = User();
            // For a user with no stored list yet, this creates one marked ToCompile, as the next
            // assertion shows.
            MongoContext.Instance.MoviesToSuggest.SetUpToCompile(user.Id);
            Assert.True(MongoContext.Instance.MoviesToSuggest.GetMoviesToSuggest(user.Id).ToCompile);
            // With no liked tags at all, every movie comes back in the order a, b, c, including
            // the untagged b.
            Assert.Equal(new[] { "a", "b", "c" }, Suggest(user));
            // A second call returns the same list.
            Assert.Equal(new[] { "a", "b", "c" }, Suggest(user));

            // None of the stored links is still a candidate: an empty list.
            MongoContext.Instance.CinemaFactory.DeleteCinemasByUrls(new List<string> { "a", "b", "c" });
            RepositoryUpdater.Update();
            Assert.Empty(Suggest(user));
        }

        [Fact]
        public void MonumentalRole_InjectsThatActorsMovie_AndSeenMoviesAreLeftOut()
        {
            // Six untagged movies, m0 to m5, released 10 to 15 days ago.
            for (var i = 0; i < 6; i++) AddMovie($"m{i}", 10 + i);
            AddMovie("insider", 20, actor: "pacino");
            AddMovie("heat", 30, actor: "pacino");
            RepositoryUpdater.Update();
            var user = User();
            // The user already likes heat and gives its actor a Monumental role.
            user.Movies.Elements.Add(new MovieLiked
            {
                Movie = new FilmBase { Link = "heat", Name = "heat" },
                Degree = 5,
                Roles = new List<RoleLiked> { new RoleLiked { Person = new Actor { Link = "pacino", FullName = "pacino" }, Pattern = NoteOptionsChoiceType.Monumental.ToString() } }
            });

            // Six links come back: m0 to m4 and then the actor's other movie; m5 is displaced, and
            // heat, already among the user's movies, is left out.
            Assert.Equal(new[] { "m0", "m1", "m2", "m3", "m4", "insider" }, Suggest(user));
        }
    }
}
