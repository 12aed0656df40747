/*
 * Integration tests for the MongoDB-backed collection factories reached through
 * MongoContext.Instance: suggestion lists, series, news, contribution providers, projected movies,
 * trailers, projection rooms, questions on tagged movies and category summaries. The constructor
 * drops the database and clears the entity caches before every test. Parallel runs are disabled
 * for the assembly, so each test starts from an empty store and no two tests write to it at once.
 * Most tests add documents, then check how a repeated add is merged, how paged and ordered reads
 * behave, and whether updates and removals persist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.CineData;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Category;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Questions;
using Xunit;

namespace Common.Tests
{
    public class StoresTests
    {
        /// <summary>
        /// xUnit creates a new instance per test, so this clear runs before every test, not once
        /// for the class.
        /// </summary>
        public StoresTests()
        {
            Store.Clear();
        }

        [Fact]
        public void SuggestionLists_AreKeptOnePerUser()
        {
            var factory = MongoContext.Instance.MoviesToSuggest;
            // Lists are merged per user. The second list for u1 replaces the stored items but
            // keeps the document and its Id, so there are still two lists.
            factory.AddMovies(new List<MoviesToSuggest> { new MoviesToSuggest { UserId = "u1" }, new MoviesToSuggest { UserId = "u2" } });
            var id = factory.GetMoviesToSuggest("u1").Id;
            var list = new MoviesToSuggest { UserId = "u1" };
            list.Items.AddRange(Enumerable.Range(0, 12).Select(i => new MoviesToSuggestItem { Link = $"m{i}", Suggested = true }));
            factory.AddMovies(new List<MoviesToSuggest> { list });

            Assert.Equal(2, factory.GetItems().Count);
            Assert.Equal(id, factory.GetMoviesToSuggest("u1").Id);
            // GetMovies(1, 5) over the two stored lists is expected to return exactly one.
            Assert.Single(factory.GetMovies(1, 5));
            // u1 now holds twelve suggested items and is ready to compile; u2's empty list is not.
            Assert.True(factory.ReadyToSetupCompilableState("u1"));
            Assert.False(factory.ReadyToSetupCompilableState("u2"));
            // An unknown user gets an empty list and is not ready.
            Assert.False(factory.ReadyToSetupCompilableState("u3"));
            Assert.NotNull(factory.GetMoviesToSuggest("u3"));

            // SetUpToCompile flags an existing user's list and must not fail for u4, who has no
            // list.
            factory.SetUpToCompile("u2");
            factory.SetUpToCompile("u4");
            Assert.True(factory.GetMoviesToSuggest("u2").ToCompile);
            Assert.NotNull(factory.GetMoviesToSuggest("u4"));
            // Update writes the whole list back, so clearing the items in memory empties them in
            // the store.
            var u1 = factory.GetMoviesToSuggest("u1");
            u1.Items.Clear();
            factory.Update(u1);
            Assert.Empty(factory.GetMoviesToSuggest("u1").Items);
        }

        [Fact]
        public void Series_AreFoundByUrlNameAndSeason()
        {
            var factory = MongoContext.Instance.SeriesFactory;
            // The first series carries one season and one person in each role, so each role lookup
            // below has something to find.
            var dark = new Series { Link = "dark", Name = "Dark" };
            dark.Seasons.Add(new Season { Link = "dark-1", Name = "Saison 1" });
            dark.Actors.Add(new Actor { FullName = "Louis Hofmann" });
            dark.Creators.Add(new Creator { FullName = "Baran bo Odar" });
            dark.Directors.Add(new Director { FullName = "Baran bo Odar" });
            dark.Producers.Add(new Producer { FullName = "Quirin Berg" });
            dark.Writers.Add(new Writer { FullName = "Jantje Friese" });
            factory.Add(dark);
            factory.Add(new Series { Link = "lost", Name = "Lost" });
            factory.Add(new Series { Link = "ozark", Name = "The Ozark" });

            Assert.Equal(3, factory.GetSeriesCount());
            Assert.Equal("Dark", factory.GetSeriesByUrl("dark").Name);
            // Name lookup ignores case, and the role lookups below find the same series whether
            // given "dark" or "Dark". An unknown series gives null, not an empty list.
            Assert.Equal("dark", factory.GetSeriesByName("DARK").Link);
            // Seasons are found by their own link; an unknown link gives null.
            Assert.Equal("Saison 1", factory.GetSeasonByUrl("dark-1").Name);
            Assert.Null(factory.GetSeasonByUrl("unknown"));
            Assert.Equal("Louis Hofmann", factory.GetActors("dark").Single().FullName);
            Assert.Equal("Quirin Berg", factory.GetProducers("Dark").Single().FullName);
            Assert.Single(factory.GetDirectors("Dark"));
            Assert.Single(factory.GetCreators("Dark"));
            Assert.Equal("Jantje Friese", factory.GetWriters("Dark").Single().FullName);
            Assert.Null(factory.GetWriters("unknown"));
            Assert.Null(factory.GetActors("unknown"));
            // Only the series whose name holds more than one word is returned.
            Assert.Equal("ozark", factory.GetSeriesWithMultiWordsName().Single().Link);

            var stored = factory.GetSeriesByUrl("lost");
            stored.Format = "52 min";
            // Update persists a changed field on a series that was read back from the store.
            factory.Update(stored);
            Assert.Equal("52 min", factory.GetSeriesByUrl("lost").Format);
        }

        [Fact]
        public void News_IsUpsertedByLinkAndKeptAtFifty()
        {
            var factory = MongoContext.Instance.NewsCollectionFactory;
            // News item i is dated i hours back, so news3 is fourth both by insertion and from the
            // newest, which is what GetNews(3, 1) is expected to return.
            News Item(int i) => new News { Link = $"news{i}", Title = $"Titre {i}", Date = DateTime.Now.AddHours(-i) };
            factory.AddNews(Enumerable.Range(0, 45).Select(Item).ToList());
            var id = factory.GetNews(0, -1).Single(a => a.Link == "news3").Id;
            // Re-adding a link updates the stored item in place: the count stays at 45, the Id is
            // kept and the new title is stored.
            var changed = Item(3);
            changed.Title = "Nouveau titre";
            factory.AddNews(new List<News> { changed });
            Assert.Equal(45, factory.GetItems().Count);
            Assert.Equal(id, factory.GetNews(0, -1).Single(a => a.Link == "news3").Id);
            Assert.Equal("Nouveau titre", factory.GetNews(3, 1).Single().Title);

            // Ten more items bring the total to 55, past fifty, and the test then expects ten
            // items to remain in the collection.
            factory.AddNews(Enumerable.Range(100, 10).Select(Item).ToList());
            Assert.Equal(10, factory.GetItems().Count);
            // GetNews(0, -1) returns every item, so removing one leaves 9.
            factory.RemoveElement(factory.GetNews(0, 1).Single());
            Assert.Equal(9, factory.GetNews(0, -1).Count);
        }

        [Fact]
        public void ContributionProviders_ManageTheirCategories()
        {
            var factory = MongoContext.Instance.ContributionMoviesProviderCollectionFactory;
            factory.Add(new ContributionMoviesProvider { Name = "Cinefil" });
            factory.Add(new ContributionMoviesProvider { Name = "Autre" });
            var items = new List<ContributionMoviesItem> { new ContributionMoviesItem { Name = "Heat", Year = "1995" } };
            // Provider lookup ignores case, so 'cinefil' reaches Cinefil. Categories in different
            // providers may share a name, which is why Autre can take 'thriller'.
            var thriller = factory.AddCategory("cinefil", new ContributionMoviesCategory { Name = "Thriller", Movies = items });
            factory.AddCategory("Autre", new ContributionMoviesCategory { Name = "thriller", Movies = items });
            factory.AddCategory("Autre", new ContributionMoviesCategory { Name = "Drame", Movies = new List<ContributionMoviesItem> { new ContributionMoviesItem { Name = "Heat", Year = "1995" } } });
            Assert.NotEqual(Guid.Empty, thriller.Id);
            // A name already there is not added again and gets no Id.
            Assert.Equal(Guid.Empty, factory.AddCategory("Cinefil", new ContributionMoviesCategory { Name = "Thriller" }).Id);

            // Movies are read by category Id; an unknown Id gives null, not an empty list.
            Assert.Equal("Heat", factory.GetMovies(thriller.Id).Single().Name);
            Assert.Null(factory.GetMovies(Guid.NewGuid()));
            // The same film sits in three categories across both providers, so all three names
            // come back. The film name matches regardless of case, but the year must match
            // exactly.
            Assert.Equal(new[] { "Thriller", "thriller", "Drame" }.OrderBy(a => a), factory.GetTagsByProviders("heat", "1995").OrderBy(a => a));
            Assert.Empty(factory.GetTagsByProviders("heat", "1996"));
            // Without arguments, every category name comes back lower-cased and deduplicated,
            // joined by commas, so Thriller, thriller and Drame give drame and thriller.
            Assert.Equal(new[] { "drame", "thriller" }, factory.GetTagsByProviders().Split(',').OrderBy(a => a));

            // Extra names reach their category regardless of case ('THRILLER' finds Thriller) and
            // can be removed by the same lookup.
            factory.AddExtraNameToCategory("Cinefil", "THRILLER", "Suspense");
            Assert.Equal(new[] { "Suspense" }, factory.GetProvider("Cinefil").Categories.Single().ExtraNames);
            factory.RemoveExtraNameFromeCategory("Cinefil", "Thriller", "Suspense");
            Assert.Empty(factory.GetProvider("Cinefil").Categories.Single().ExtraNames);

            var renamed = factory.GetProvider("Cinefil").Categories.Single();
            renamed.Movies.Add(new ContributionMoviesItem { Name = "Se7en", Year = "1995" });
            // UpdateCategory replaces the stored category of the same name, so the added film
            // makes two under the unchanged category Id.
            factory.UpdateCategory("Cinefil", renamed);
            Assert.Equal(2, factory.GetMovies(thriller.Id).Count);

            factory.DeleteCategory("Cinefil", "Thriller");
            // Deleting from an unknown provider neither fails nor creates that provider.
            factory.DeleteCategory("Unknown", "Thriller");
            Assert.Empty(factory.GetProvider("Cinefil").Categories);
            Assert.Null(factory.GetProvider("Unknown"));

            // The provider's set holds one category a name.
            var provider = new ContributionMoviesProvider();
            provider.Categories.Add(new ContributionMoviesCategory { Name = "Muet" });
            provider.Categories.Add(new ContributionMoviesCategory { Name = "Muet" });
            Assert.Single(provider.Categories);
            // A category without movies keeps its extra names too.
            factory.AddCategory("Autre", new ContributionMoviesCategory { Name = "Muet" });
            factory.AddExtraNameToCategory("Autre", "muet", "Silencieux");
            Assert.Equal(new[] { "Silencieux" }, factory.GetProvider("Autre").Categories.Single(a => a.Name == "Muet").ExtraNames);
        }

        [Fact]
        public void ProjectedMovieLists_AreReplacedPerType()
        {
            var factory = MongoContext.Instance.ProjectedMovies;
            Assert.Empty(factory.GetLinkMovies(MovieProjectedType.ThisWeek));
            // Each AddMovies call replaces the whole list for its type and leaves other types
            // alone, so ThisWeek ends with d and e while MostConsulted keeps c.
            factory.AddMovies(MovieProjectedType.ThisWeek, new List<ProjectedMovie> { new ProjectedMovie("a", MovieProjectedType.ThisWeek), new ProjectedMovie("b", MovieProjectedType.ThisWeek) });
            factory.AddMovies(MovieProjectedType.MostConsulted, new List<ProjectedMovie> { new ProjectedMovie("c", MovieProjectedType.MostConsulted) });
            factory.AddMovies(MovieProjectedType.ThisWeek, new List<ProjectedMovie> { new ProjectedMovie("d", MovieProjectedType.ThisWeek), new ProjectedMovie("e", MovieProjectedType.ThisWeek) });

            Assert.Equal(new[] { "d", "e" }, factory.GetLinkMovies(MovieProjectedType.ThisWeek));
            // The paged read returns e, the second of d and e.
            Assert.Equal(new[] { "e" }, factory.GetLinkMovies(MovieProjectedType.ThisWeek, 1, 1));
            Assert.Equal("c", factory.GetMovies(MovieProjectedType.MostConsulted).Single().Link);
            factory.RemoveElement(factory.GetMovies(MovieProjectedType.MostConsulted).Single());
            Assert.Empty(factory.GetMovies(MovieProjectedType.MostConsulted));
        }

        [Fact]
        public void Trailers_AreUpsertedByVideoTitle()
        {
            var factory = MongoContext.Instance.TrailerCollectionFactory;
            // Trailers are keyed by video title, and the trailer without a video is not among
            // those read back.
            Trailer Item(string title, int daysAgo) => new Trailer { EntityName = title, Video = new Video { Title = title }, Date = DateTime.Now.AddDays(-daysAgo) };
            factory.AddTrailers(new List<Trailer> { Item("Dune", 2), Item("Alien", 1), new Trailer { EntityName = "sans vidéo" } });
            var id = factory.GetTrailers(0, 10).Single(a => a.Video.Title == "Dune").Id;
            // Re-adding Dune dated today updates the stored trailer in place: the Id is kept and
            // the link is new. It now reads before Alien, which is a day old, so reads come newest
            // first.
            var dune = Item("Dune", 0);
            dune.EntityLink = "dune";
            factory.AddTrailers(new List<Trailer> { dune });

            var trailers = factory.GetTrailers(0, 10);
            Assert.Equal(new[] { "Dune", "Alien" }, trailers.Select(a => a.Video.Title));
            Assert.Equal(id, trailers[0].Id);
            Assert.Equal("dune", trailers[0].EntityLink);
            Assert.Equal("Alien", factory.GetTrailers(1, 1).Single().Video.Title);
        }

        [Fact]
        public void ProjectionRooms_AreKeyedByName()
        {
            var factory = MongoContext.Instance.ProjectionRoom;
            // Rooms are keyed by name, so the second Rex is not stored as a separate room and
            // three rooms exist in all.
            factory.AddProjectionRoom(new ProjectingRoom { Name = "Rex", Address = "1 bd Poissonnière" });
            factory.AddProjectionRoom(new ProjectingRoom { Name = "Rex", Address = "ailleurs" });
            factory.AddProjectionRoom(new ProjectingRoom { Name = "Lux" });
            factory.AddProjectionRoom(new ProjectingRoom { Name = "Max" });
            var rex = factory.GetRoom("Rex");
            rex.Address = "2 bd Poissonnière";
            // Updating a known room persists its new address; updating an unknown name adds no
            // room.
            factory.UpdateProjectionRoom(rex);
            factory.UpdateProjectionRoom(new ProjectingRoom { Name = "Unknown" });

            Assert.Equal("2 bd Poissonnière", factory.GetRoom("Rex").Address);
            Assert.Null(factory.GetRoom("Unknown"));
            // With -1 as the second argument all three rooms come back despite the 5. GetRooms(1,
            // 1) gives Lux, the second room added.
            Assert.Equal(3, factory.GetRooms(5, -1).Count);
            Assert.Equal(new[] { "Lux" }, factory.GetRooms(1, 1).Select(a => a.Name));
            // Reading by names returns only the rooms that exist, and the test sorts them before
            // comparing.
            Assert.Equal(new[] { "Lux", "Max" }, factory.GetRooms(new List<string> { "Max", "Lux", "Unknown" }).Select(a => a.Name).OrderBy(a => a));
        }

        [Fact]
        public void QuestionsOnTaggedMovies_AreUpsertedByElement()
        {
            var factory = MongoContext.Instance.QuestionTagMoviesCollectionFactory;
            // Items are keyed by Element. Adding braquage again returns the stored item with its
            // first Id and first query kept, while its popularity takes the new value of 7.
            var first = factory.AddItem(new QuestionOnTagMovies { Element = "braquage", Query = "q1", Popularity = 5, Position = 2 });
            factory.AddItem(new QuestionOnTagMovies { Element = "espace", Popularity = 9, Position = 1, Samples = new List<Cinema> { new Cinema { Link = "alien", Name = "Alien" } } });
            factory.AddItem(new QuestionOnTagMovies { Element = "desert", Popularity = 1, Position = 3 });
            var again = factory.AddItem(new QuestionOnTagMovies { Element = "braquage", Query = "autre", Popularity = 7, Position = 2 });

            Assert.Equal(first.Id, again.Id);
            Assert.Equal("q1", again.Query);
            Assert.Equal(7, again.Popularity);
            // Reads are ordered by Position (espace 1, braquage 2, desert 3). The no-query read
            // skips braquage, the only item with a query.
            Assert.Equal(new[] { "espace", "braquage", "desert" }, factory.GetItems(0, 10).Select(a => a.Element));
            Assert.Equal(new[] { "espace", "desert" }, factory.GetItemsWithoutQuery(0, 10).Select(a => a.Element));
            // The no-samples read strips espace's sample list, which the plain read keeps.
            Assert.Empty(factory.GetItemsWithoutSamples(0, 1).Single().Samples);
            Assert.Single(factory.GetItems(0, 1).Single().Samples);

            var espace = factory.GetItems(0, 1).Single();
            factory.UpdateQuery(espace.Id, "q2");
            factory.UpdateQuery("000000000000000000000000", "q3");
            // Moving espace to position 10 puts it last, and the query q2 set just before is read
            // back at index 2.
            factory.UpdatePositionQueries(new List<QuestionOnTagMovies> { new QuestionOnTagMovies { Id = espace.Id, Position = 10 } });
            Assert.Equal(new[] { "braquage", "desert", "espace" }, factory.GetItems(0, 10).Select(a => a.Element));
            Assert.Equal("q2", factory.GetItems(2, 1).Single().Query);

            // Deleting by Id leaves two items.
            factory.Delete(espace.Id);
            Assert.Equal(2, factory.GetItems(0, 10).Count);
        }

        [Fact]
        public void CategorySummaries_AreCountedThroughTheBaseCalls()
        {
            var factory = MongoContext.Instance.CategoryResumFactory;
            // A single summary and a list of summaries both go through the base add calls, making
            // three.
            factory.Add(new CategoryResum { Name = "Drame", ElementsNumber = 12 });
            factory.Add(new List<CategoryResum> { new CategoryResum { Name = "Comédie" }, new CategoryResum { Name = "Western" } });
            Assert.Equal(3, factory.GetCategoriesCount());

            var drame = factory.GetItems().Single(a => a.Name == "Drame");
            // An item read back by its Id keeps its ElementsNumber.
            Assert.Equal(12, factory.GetItem(drame.Id).ElementsNumber);
            Assert.Null(factory.GetItem("000000000000000000000000"));
            // After one removal, both the count and the raw collection query show two.
            factory.Remove(drame);
            Assert.Equal(2, factory.GetCategoriesCount());
            Assert.Equal(2, factory.GetCollectionQuery().Count());

            var items = factory.GetItems();
            // Updating a list writes each changed number back, and they are read in the same
            // order.
            items[0].ElementsNumber = 3;
            items[1].ElementsNumber = 4;
            factory.Update(items);
            Assert.Equal(new long[] { 3, 4 }, factory.GetItems().Select(a => a.ElementsNumber));
        }
    }
}
