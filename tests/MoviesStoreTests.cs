/*
 * Tests the movie store on three seeded movies: adding by link, lookups, filters, tags, projection
 * lists and deletion. The constructor clears the store and adds Dune (20 days old, note 3.5, tags
 * desert and epique), Heat (60 days, note 4, Al Pacino, braquage) and Alien (3 days, note 5, no
 * tags). It then runs RepositoryUpdater.Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.Repository;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.PersonBases;
using Xunit;

namespace Common.Tests
{
    public class MoviesStoreTests
    {
        /// <summary>
        /// Every movie gets note 3.5, its name as an extra name, one category, the given tags and a
        /// gallery photo named after the link. No cover Photo is set.
        /// </summary>
        static Cinema Movie(string link, string name, int daysAgo, string category, params string[] tags)
        {
            var movie = new Cinema { Link = link, Name = name, ReleaseDate = DateTime.Now.AddDays(-daysAgo), SpectatorNote = 3.5 };
            movie.ExtraNames.Add(name);
            movie.Categories.Add(new CategoryBase { Name = category });
            movie.Tags.AddRange(tags);
            movie.Photos.Add(new Photo { Image = $"{link}.jpg" });
            return movie;
        }

        public MoviesStoreTests()
        {
            Store.Clear();
            var factory = MongoContext.Instance.CinemaFactory;
            factory.Add(Movie("dune", "Dune", 20, "Science-fiction", "desert", "epique"));
            var heat = Movie("heat", "Heat", 60, "Policier", "braquage");
            heat.Actors.Add(new Actor { FullName = "Al Pacino", Link = "pacino" });
            heat.SpectatorNote = 4;
            factory.Add(heat);
            var alien = Movie("alien", "Alien", 3, "Science-fiction");
            alien.SpectatorNote = 5;
            factory.Add(alien);
            RepositoryUpdater.Update();
        }

        [Fact]
        public void Add_UpsertsByLink_AndLookupsFindTheMovies()
        {
            var factory = MongoContext.Instance.CinemaFactory;
            var id = factory.GetCinemaByUrl("dune").Id;
            // Adding a movie whose link already exists updates it: the count stays at 3, the Id is
            // kept and only the name changes.
            factory.Add(Movie("dune", "Dune, deuxième partie", 20, "Science-fiction", "desert", "epique"));
            RepositoryUpdater.Update();

            Assert.Equal(3, factory.GetItems().Count);
            Assert.Equal(id, factory.GetCinemaByUrl("dune").Id);
            Assert.Equal("Dune, deuxième partie", factory.GetCinemaByUrl("dune").Name);
            Assert.Null(factory.GetCinemaByUrl("unknown"));
            // Unknown links are skipped. The results are sorted because their order is not
            // asserted.
            Assert.Equal(new[] { "dune", "heat" }, factory.GetCinemaByUrls(new List<string> { "heat", "dune", "unknown" }).Select(a => a.Link).OrderBy(a => a));
            // A name lookup matches part of a name, such as "hea".
            Assert.Equal("heat", factory.GetCinemasByName("hea").Single().Link);
            Assert.Equal("alien", factory.GetCinemasByNames(new List<string> { "Alien" }).Single().Link);
            // Categories are matched after trimming and without regard to case.
            Assert.Equal(new[] { "alien", "dune" }, factory.GetCinemaByCategory(new List<string> { " SCIENCE-FICTION " }).Select(a => a.Link).OrderBy(a => a));
            Assert.Equal("alien", factory.GetProjectedCinemaByName("ALIEN").Link);
        }

        [Fact]
        public void GetMoviesByFilterArgs_FiltersByEachCriterion()
        {
            var factory = MongoContext.Instance.CinemaFactory;
            // With every filter empty (nulls and DateTime.MinValue), all three movies come back,
            // in this order.
            Assert.Equal(new[] { "alien", "dune", "heat" }, factory.GetMoviesByFilterArgs(null, null, DateTime.MinValue, DateTime.MinValue, null, null).Select(a => a.Link));
            Assert.Equal("dune", factory.GetMoviesByFilterArgs(null, new List<string> { "desert" }, DateTime.MinValue, DateTime.MinValue, null, null).Single().Link);
            Assert.Equal(new[] { "alien", "dune" }, factory.GetMoviesByFilterArgs(new List<string> { "science-fiction" }, null, DateTime.MinValue, DateTime.MinValue, null, null).Select(a => a.Link));
            // Dates between 30 and 10 days ago keep only Dune, released 20 days ago. Alien (3
            // days) and Heat (60 days) fall outside.
            Assert.Equal("dune", factory.GetMoviesByFilterArgs(null, null, DateTime.Now.AddDays(-30), DateTime.Now.AddDays(-10), null, null).Single().Link);
            // The actor filter ignores case.
            Assert.Equal("heat", factory.GetMoviesByFilterArgs(null, null, DateTime.MinValue, DateTime.MinValue, new List<string> { "al pacino" }, null).Single().Link);
            Assert.Equal("heat", factory.GetMoviesByFilterArgs(null, null, DateTime.MinValue, DateTime.MinValue, null, new NoteArgumentEnity { Note = 4, Operator = NoteOperatorEnum.Equal }).Single().Link);
            // LessThan 4 keeps Dune at 3.5 and drops Heat at 4 and Alien at 5.
            Assert.Equal("dune", factory.GetMoviesByFilterArgs(null, null, DateTime.MinValue, DateTime.MinValue, null, new NoteArgumentEnity { Note = 4, Operator = NoteOperatorEnum.LessThan }).Single().Link);
            // With 1 and 1, only Dune, the second movie in the alien, dune, heat order, is
            // returned.
            Assert.Equal(new[] { "dune" }, factory.GetMoviesByFilterArgs(null, null, DateTime.MinValue, DateTime.MinValue, null, null, 1, 1).Select(a => a.Link));
            // A missing cover photo is filled from the gallery.
            Assert.Equal("dune.jpg", factory.GetCinemaByUrls(new List<string> { "dune" }).Single().Photo);
        }

        [Fact]
        public void TagsProjectionsAndDeletion()
        {
            var factory = MongoContext.Instance.CinemaFactory;
            factory.AddMovieTag("alien", "Huis clos");
            // The same tag in a different case is not added twice, and a tag for an unknown link
            // is dropped without an error.
            factory.AddMovieTag("alien", "huis clos");
            factory.AddMovieTag("unknown", "tag");
            Assert.Equal(new[] { "Huis clos" }, factory.GetCinemaByUrl("alien").Tags);
            factory.RemoveMovieTag("alien", "Huis clos");
            Assert.Empty(factory.GetCinemaByUrl("alien").Tags);

            // The last 30 days hold Alien and Dune; Heat, at 60 days old, is left out.
            Assert.Equal(new[] { "alien", "dune" }, factory.GetProjectedMovies(DateTime.Now.AddDays(-30), DateTime.Now, 0, 10).Select(a => a.Link).OrderBy(a => a));
            Assert.Equal(2, factory.GetMoviesByLessTags(1, 5).Count);

            // Registering Alien as projected this week is what makes the next lookup return it.
            MongoContext.Instance.ProjectedMovies.AddMovies(MovieProjectedType.ThisWeek, new List<ProjectedMovie> { new ProjectedMovie("alien", MovieProjectedType.ThisWeek) });
            Assert.Equal("alien", factory.GetMoviesProjectedThisWeek().Single().Link);

            // The unknown link is ignored; only Heat is deleted.
            factory.DeleteCinemasByUrls(new List<string> { "heat", "unknown" });
            Assert.Null(factory.GetCinemaByUrl("heat"));
            Assert.Equal(2, factory.GetItems().Count);
        }
    }
}
