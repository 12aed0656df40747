/*
 * Tests the person store, the search caches, the cache retry after a failure, and the commentator
 * store with its critic summary. Search results follow CinemaEntitiesCache and
 * PersonBaseEntitiesCache. A stored movie or person is not found until RepositoryUpdater.Update
 * refreshes those caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.CineData;
using Common.Data.CollectionFactory;
using Common.Datas;
using Common.Repository;
using Common.Search;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Critics;
using Common.SharedObject.Filmographies;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using Xunit;

namespace Common.Tests
{
    public class PeopleAndSearchTests
    {
        public PeopleAndSearchTests()
        {
            Store.Clear();
        }

        /// <summary>
        /// films sets only the length of the filmography, which holds empty items.
        /// </summary>
        static Person Person(string link, string name, int films = 0, string photo = null) =>
            new Person { Link = link, FullName = name, Photo = photo, Filmography = Enumerable.Range(0, films).Select(_ => new FilmographyItem()).ToList() };

        [Fact]
        public void People_AreUpsertedByLinkAndFound()
        {
            var factory = MongoContext.Instance.PersonFactory;
            factory.AddPerson(Person("pacino", "Al Pacino", 3, "pacino.jpg"));
            factory.AddPerson(Person("deniro", "Robert De Niro", 5));
            factory.AddPerson(Person("kilmer", "Val Kilmer", 1));
            var id = factory.GetPersonByUrl("pacino").Id;
            // Re-adding the "pacino" link updates the entry: three people remain, the Id is kept
            // and the photo becomes pacino2.jpg.
            factory.AddPerson(Person("pacino", "Al Pacino", 4, "pacino2.jpg"));
            RepositoryUpdater.Update();

            Assert.Equal(3, factory.GetItems().Count);
            Assert.Equal(id, factory.GetPersonByUrl("pacino").Id);
            // A name lookup trims the name and ignores case.
            Assert.Equal("pacino2.jpg", factory.GetPersonByName(" AL PACINO ").Photo);
            Assert.Null(factory.GetPersonByUrl("unknown"));
            Assert.Equal("deniro", factory.GetPersonsbyName("robert de niro").Single().Link);
            // Names that differ only in case give one person. The results are sorted because their
            // order is not asserted.
            Assert.Equal(new[] { "deniro", "kilmer" }, factory.GetPersonsByNames(new List<string> { "Robert De Niro", "Val Kilmer", "val kilmer" }).Select(a => a.Link).OrderBy(a => a));
            // (1, 5) skips one of the three people and returns the other two.
            Assert.Equal(2, factory.GetPersons(1, 5).Count);
            // All three are expected, pacino with its photo included, in the order of their
            // filmography sizes: 5, 4 and 1 films.
            Assert.Equal(new[] { "deniro", "pacino", "kilmer" }, factory.GetPersonsWithoutPhoto(0, 5).Select(a => a.Link));

            var kilmer = factory.GetPersonByUrl("kilmer");
            kilmer.Biography = "Acteur";
            factory.Update(kilmer);
            Assert.Equal("Acteur", factory.GetPersonByUrl("kilmer").Biography);
            factory.Delete(kilmer);
            Assert.Null(factory.GetPersonByUrl("kilmer"));

            // The finder picks full names out of running text without regard to case.
            var found = new PersonFinderFromText("Hier soir, al pacino et Robert De Niro étaient à Paris.").Find().Persons;
            Assert.Equal(new[] { "deniro", "pacino" }, found.Select(a => a.Link).OrderBy(a => a));
        }

        [Fact]
        public void Caches_AreRefreshedByTheRepositoryUpdater_AndSearchFindsFilmsThenPeople()
        {
            MongoContext.Instance.CinemaFactory.Add(new Cinema { Link = "heat", Name = "Heat", ExtraNames = new List<string> { "Heat", "Heat (1995)" } });
            MongoContext.Instance.PersonFactory.AddPerson(Person("heat-man", "heat"));
            // Before any update the caches are empty, so the search finds nothing even though both
            // records are stored.
            Assert.Empty(CinemaEntitiesCache.Instance);
            Assert.Empty(new Searcher("Heat").Search().GetResults());

            RepositoryUpdater.Update();
            Assert.Equal("heat", CinemaEntitiesCache.Instance.Single().Link);
            Assert.Equal("heat", PersonBaseEntitiesCache.Instance.Single().FullName);

            var movie = MongoContext.Instance.CinemaFactory.GetCinemaByUrl("heat");
            movie.Name = "Heat, la version longue";
            MongoContext.Instance.CinemaFactory.Update(movie);
            // An edit to a stored movie reaches the cache only with the next update.
            RepositoryUpdater.Update();
            Assert.Equal("Heat, la version longue", CinemaEntitiesCache.Instance.Single().Name);

            var results = new Searcher("HEAT (1995)").Search().GetResults();
            // "HEAT (1995)" matches the movie's extra name, ignoring case, and does not match the
            // person named "heat".
            Assert.Equal("heat", Assert.IsType<Cinema>(Assert.Single(results)).Link);
            results = new Searcher("Heat").Search().GetResults();
            // For "Heat", the film comes before the person.
            Assert.IsType<Cinema>(results[0]);
            Assert.Equal("heat-man", Assert.IsType<PersonBase>(results[1]).Link);
            Assert.Empty(new Searcher("inconnu").Search().GetResults());
        }

        /// <summary>
        /// A cache whose first LocalUpdate throws and whose later calls succeed; it counts every
        /// call.
        /// </summary>
        class FailingOnceCache : EntitiesCache<Cinema>
        {
            public int Updates;
            protected override void LocalUpdate()
            {
                if (++Updates == 1) throw new InvalidOperationException("base indisponible");
            }
        }

        [Fact]
        public void Cache_UpdatesAgainAfterAFailedUpdate()
        {
            var cache = new FailingOnceCache();
            // The failure reaches the caller rather than being swallowed.
            Assert.Throws<InvalidOperationException>(cache.Update);
            cache.Update();
            // A second Update runs LocalUpdate again, so one failure does not block later
            // refreshes.
            Assert.Equal(2, cache.Updates);
        }

        [Fact]
        public void Commentators_AreUpsertedByLink_AndTheirCriticsSummarised()
        {
            var factory = MongoContext.Instance.CommentatorCollectionFactory;
            // Each commentator gets one critic on "heat", with the given opinion and sentences.
            Commentator Commentator(string link, MovieOpinionEnum opinion, params string[] sentences) => new Commentator
            {
                Link = link,
                FullName = link,
                Critics = new List<EntityCritics> { new EntityCritics { MovieLink = "heat", Opinion = opinion, Sentences = sentences.ToList() } }
            };
            factory.Add(new List<Commentator> { Commentator("c1", MovieOpinionEnum.Excellent, "Magnifique") });
            var id = factory.GetCommentatorByLink("c1").Id;
            // c1 is added again with two sentences. Afterwards it keeps its Id, and its single
            // critic holds 2 sentences.
            factory.Add(new List<Commentator>
            {
                Commentator("c1", MovieOpinionEnum.Excellent, "magnifique", "Culte"),
                Commentator("c2", MovieOpinionEnum.Excellent, "Magnifique"),
                Commentator("c3", MovieOpinionEnum.Bad, "Trop long"),
                Commentator("c4", MovieOpinionEnum.JustGood, "Pas mal")
            });

            Assert.Equal(4, factory.GetItems().Count);
            Assert.Equal(id, factory.GetCommentatorByLink("c1").Id);
            Assert.Equal(2, factory.GetCommentatorByLink("c1").Critics.Single().Sentences.Count);
            Assert.Null(factory.GetCommentatorByLink("unknown"));

            var critics = new CriticsFromCommentsFactory(factory.GetItems(), "heat");
            critics.SetUpCritics();
            var excellent = critics.CriticsFromComments.ExcellentOpinionsOnMovie;
            // Sentences are grouped without regard to case and counted per person. c1's
            // "magnifique" and c2's "Magnifique" make 2, kept in c1's form.
            Assert.Equal(2, excellent.Items.Single(a => a.Sentence == "magnifique").NumberOfPerson);
            Assert.Equal(1, excellent.Items.Single(a => a.Sentence == "Culte").NumberOfPerson);
            // With two Excellent, one JustGood and one Bad commentator, the expected shares are 75
            // for excellent and 25 for bad.
            Assert.Equal(75, excellent.Poucentage);
            Assert.Equal(25, critics.CriticsFromComments.BadOpinionsOnMovie.Poucentage);
            Assert.True(critics.CriticsFromComments.IsReady());

            var none = new CriticsFromCommentsFactory(factory.GetItems(), "unknown");
            none.SetUpCritics();
            Assert.Null(none.CriticsFromComments.JustGoodOpinionsOnMovie);
            // IsReady is false only when all three groups are null, so a movie with no critics
            // leaves every group unset.
            Assert.False(none.CriticsFromComments.IsReady());
        }
    }
}
