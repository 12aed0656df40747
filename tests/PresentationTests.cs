/*
 * Tests for the presentation helpers on the shared cinema, film, evaluation, news and trailer
 * objects, for the route cycle built from a user's liked tags, and for the cache keys formed from
 * search arguments. Each test builds its objects in memory and compares the formatted strings,
 * flags or sequences with literal expectations. The French expected strings pin the exact wording,
 * spacing and separators the helpers produce, so a change of one space breaks them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.Datas.CollectionFactories.Cinemas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;
using Common.SharedObject.PersonBases;
using Common.Suggestions.Movies;
using Xunit;

namespace Common.Tests
{
    public class PresentationTests
    {
        /// <summary>
        /// Builds the sample film used by the presentation test: a spectator note, a release a
        /// month back, one director, two actors and two categories, added in the order the expected
        /// strings list them.
        /// </summary>
        static Cinema Heat()
        {
            var heat = new Cinema { Name = "Heat", Link = "heat", SpectatorNote = 4.5, ReleaseDate = DateTime.Now.AddDays(-30) };
            heat.Directors.Add(new Director { FullName = "Michael Mann" });
            heat.Actors.Add(new Actor { FullName = "Al Pacino" });
            heat.Actors.Add(new Actor { FullName = "Robert De Niro" });
            heat.Categories.Add(new CategoryBase { Name = "Policier" });
            heat.Categories.Add(new CategoryBase { Name = "Drame" });
            return heat;
        }

        [Fact]
        public void Cinema_PresentationAndNoteSentences()
        {
            var heat = Heat();
            // With no external notes, the default presentation opens with the spectator note out
            // of 5. The genres follow, joined by ' ; ' and trailed by two spaces, then the
            // director and the actors, and each line ends with a space before its newline.
            Assert.Equal("AlloCiné : 4,5/5 \nGenre : Policier ; Drame  \nFilm de Michael Mann \nAvec Al Pacino ; Robert De Niro", heat.GetMovieDefaultPresentation());

            // Once external notes exist they replace the whole default presentation: one site and
            // note per line, with no '/5' suffix and no genre or cast lines.
            heat.ExternalNotes.Add(new ExternalNote { Site = "AlloCiné", Note = "4,2" });
            heat.ExternalNotes.Add(new ExternalNote { Site = "Presse", Note = "3,9" });
            Assert.Equal("AlloCiné : 4,2\nPresse : 3,9\n", heat.GetMovieDefaultPresentation());
            // The presentation sentence still carries the genre block, and here it starts with a
            // bare space and newline before the genre line.
            Assert.StartsWith(" \nGenre", heat.GetMoviePresentationSentence());
            // A person without a name is no other person.
            Assert.False(new Actor().Equals(heat.Actors[0]));

            // Without local critics the local note sentence is empty rather than showing a zero
            // note.
            Assert.Equal(string.Empty, heat.GetLocalNoteSentence());
            // One element with two noters: the average is (4 + 3.5) / 2 = 3.75, which the 0.#
            // format shows as 3.8 with the culture's decimal separator, followed by the voter
            // count of 2.
            heat.LocalCritics.EvaluateElements.Add(new EvaluateElement { Items = { new EvaluateItem { Note = 4, Noter = "u1" }, new EvaluateItem { Note = 3.5, Noter = "u2" } } });
            Assert.Equal(string.Format(CultureInfo.CurrentCulture, "Note Evrifen : {0:0.#}/5 (2 votants) \n", 3.75), heat.GetLocalNoteSentence());
        }

        [Fact]
        public void Cinema_ProjectionWindowsAndPromotionalPhoto()
        {
            // Moving the release date probes three windows. At 30 days back the film is inside all
            // three; at 41 days back it is outside the current-projection window; at 3 days back
            // it is not yet already projected; at three months back it is outside the
            // always-projected window.
            var movie = new Cinema { ReleaseDate = DateTime.Now.AddDays(-30) };
            Assert.True(movie.AreadyProjected());
            Assert.True(movie.AlwaysProjected());
            Assert.True(movie.IsActuallyProjected());
            movie.ReleaseDate = DateTime.Now.AddDays(-41);
            Assert.False(movie.IsActuallyProjected());
            movie.ReleaseDate = DateTime.Now.AddDays(-3);
            Assert.False(movie.AreadyProjected());
            movie.ReleaseDate = DateTime.Now.AddMonths(-3);
            Assert.False(movie.AlwaysProjected());

            // A film with neither a cover nor gallery photos has an empty promotional photo and
            // reports none.
            Assert.Equal(string.Empty, movie.GetPromotionalPhoto());
            Assert.False(movie.HasPromotionalPhoto());
            // GetImage falls back to a gallery photo when no cover is set and prefers the cover
            // once Photo is assigned.
            movie.Photos.Add(new Photo { Image = "gallery.jpg" });
            Assert.Equal("gallery.jpg", movie.GetImage());
            movie.Photo = "cover.jpg";
            Assert.Equal("cover.jpg", movie.GetImage());
            Assert.True(movie.HasPromotionalPhoto());
        }

        [Fact]
        public void Film_AwardsByStatus_AndTagChain()
        {
            // GetAward filters items by status inside each award and leaves out an award with no
            // matching item. So 'won' yields only the first award with its single winning item,
            // and 'appointed' yields both awards in the order they were added.
            var film = new Film();
            var oscars = new AwardForFilm { Name = "Oscars" };
            oscars.Items.Add(new AwardForFilmItem { Status = AwardType.won, Value = "Meilleur film" });
            oscars.Items.Add(new AwardForFilmItem { Status = AwardType.appointed, Value = "Meilleur acteur" });
            var cesar = new AwardForFilm { Name = "César" };
            cesar.Items.Add(new AwardForFilmItem { Status = AwardType.appointed, Value = "Meilleur film étranger" });
            film.Awards.AddRange(new[] { oscars, cesar });

            Assert.Equal("Meilleur film", film.GetAward(AwardType.won).Single().Items.Single().Value);
            Assert.Equal(new[] { "Meilleur acteur", "Meilleur film étranger" }, film.GetAward(AwardType.appointed).SelectMany(a => a.Items).Select(a => a.Value));

            // The tag chain is null, not empty, with no tags. From three tags on, every tag but
            // the last is quoted and comma-separated before ' et ' and the unquoted last tag.
            Assert.Null(film.GetTagChainNames());
            film.Tags.Add("a");
            Assert.Equal("a", film.GetTagChainNames());
            film.Tags.Add("b");
            Assert.Equal("a et b", film.GetTagChainNames());
            film.Tags.Add("c");
            Assert.Equal("'a', 'b' et c", film.GetTagChainNames());
            film.Tags.Add("d");
            Assert.Equal("'a', 'b', 'c' et d", film.GetTagChainNames());
        }

        [Fact]
        public void EvaluatePacks_AverageTheirNotes()
        {
            // An empty pack has a global note of 0 and reports no global note.
            var pack = new EvaluatePack();
            Assert.Equal(0, pack.GetGlobalNote());
            Assert.False(pack.HasGlobalNote());
            // Three items over two elements give a global note of 3 whether averaged per element
            // ((4 + 2) / 2 = 3, then 3) or over all items ((4 + 2 + 3) / 3 = 3). The noter count
            // is 2 because u1 appears twice.
            pack.EvaluateElements.Add(new EvaluateElement { Items = { new EvaluateItem { Note = 4, Noter = "u1" }, new EvaluateItem { Note = 2, Noter = "u2" } } });
            pack.EvaluateElements.Add(new EvaluateElement { Items = { new EvaluateItem { Note = 3, Noter = "u1" } } });
            Assert.Equal(3, pack.GetGlobalNote());
            Assert.Equal(2, pack.GetNotersCount());

            // A liked-movie record with no critic elements is not noted, and its note presentation
            // is empty.
            var liked = new MovieLiked();
            Assert.False(liked.IsNoted());
            Assert.Equal(string.Empty, liked.GetYourNotePresentation());
            liked.LocalCritics.Elements.Add(new MovieItemLiked { Degree = 4, Type = EvaluateElementType.Scenario });
            liked.LocalCritics.Elements.Add(new MovieItemLiked { Degree = 5, Type = EvaluateElementType.General });
            Assert.True(liked.IsNoted());
            // With degrees 4 and 5 the test expects a global note of 4, printed as a whole number
            // out of 5.
            Assert.Equal(4, liked.LocalCritics.GetGlobalNote());
            Assert.Equal("Votre note : 4/5", liked.GetYourNotePresentation());
        }

        [Fact]
        public void ValidatedNewsTrailersAndProjectedMovies()
        {
            // The same link, title and content are validated only with a non-empty image list. A
            // news item built with just a link and a title is not validated.
            Assert.True(new News("l", "t", "c", new List<string> { "i.jpg" }, DateTime.Now, null).IsValidated());
            Assert.False(new News("l", "t", "c", new List<string>(), DateTime.Now, null).IsValidated());
            Assert.False(new News { Link = "l", Title = "t" }.IsValidated());

            // The trailer constructor copies the entity name into the video title and yields a
            // valid trailer. Setting only the entity name and link does not.
            var trailer = new Trailer("heat", "Heat", DateTime.Now, "p.jpg");
            Assert.True(trailer.IsValidated());
            Assert.Equal("Heat", trailer.Video.Title);
            Assert.False(new Trailer { EntityName = "Heat", EntityLink = "heat" }.IsValidated());

            // A projected movie built through the constructor with a link and a type is valid;
            // with only a link it is not.
            Assert.True(new ProjectedMovie("heat", MovieProjectedType.ThisWeek).IsValidated());
            Assert.False(new ProjectedMovie { Link = "heat" }.IsValidated());
        }

        [Fact]
        public void RouteCycle_TakesThreeMoviesAStepUntilTheCountIsReached()
        {
            // A user with no liked tags gets no route, even with a target of ten movies.
            var user = new UserConversations();
            var none = new RouteCycleFactory(user, 10);
            none.Build();
            Assert.False(none.HasRoute());

            // With degrees 5 and 2, only the degree-5 tag gets steps. Three-movie steps give
            // running totals of 3, 6 and 9, and 9 is the first to reach the target of 7.
            user.TagsLikedForMovies.Elements.Add(new ElementLiked { Name = "a", Degree = 5 });
            user.TagsLikedForMovies.Elements.Add(new ElementLiked { Name = "b", Degree = 2 });
            var cycle = new RouteCycleFactory(user, 7);
            cycle.Build();
            Assert.True(cycle.HasRoute());
            Assert.Equal(new[] { (5, 3), (5, 3), (5, 3) }, cycle.RouteCycle.GetElements().Select(a => (a.TagDegree, a.MoviesCount)));

            // A lower liked degree gets a one-movie step after the highest one, then steps of three.
            user.TagsLikedForMovies.Elements.Add(new ElementLiked { Name = "c", Degree = 4 });
            user.TagsLikedForMovies.Elements.Add(new ElementLiked { Name = "d", Degree = 3 });
            // Target 10: the first round gives 3 + 1 + 1 = 5, still under 10, so a full second
            // round of three-movie steps follows for a total of 14. The whole round is expected
            // even though 11 already passes 10, and the degree-2 tag still gets no step.
            var degrees = new RouteCycleFactory(user, 10);
            degrees.Build();
            Assert.Equal(new[] { (5, 3), (4, 1), (3, 1), (5, 3), (4, 3), (3, 3) }, degrees.RouteCycle.GetElements().Select(a => (a.TagDegree, a.MoviesCount)));
        }

        [Fact]
        public void CacheKeys()
        {
            // The URL key is the prefix followed by each URL after an underscore.
            Assert.Equal("cinemas_by_urls_a_b", KeyFormer.GetKeyByUrls(new List<string> { "a", "b" }));
            // Filter keys hold a labelled segment only for each non-empty argument. The start date
            // is cut to midnight, so the 15:00 input shows as 00:00:00. No end segment appears
            // because the end is DateTime.MinValue. The note appears with its operator, and the
            // range comes last.
            Assert.Equal("cinemas_by_filter_args_categories_drame_actiontags_braquagestart_01/02/2024 00:00:00participants_pacino3_GreatThanrange_1_10",
                KeyFormer.GetKeyByFilterArgs(new List<string> { "drame", "action" }, new List<string> { "braquage" }, new DateTime(2024, 1, 2, 15, 0, 0), DateTime.MinValue,
                    new List<string> { "pacino" }, new NoteArgumentEnity { Note = 3, Operator = NoteOperatorEnum.GreatThan }, 1, 10));
            // With every filter empty and no note, only the range remains, using 0 and -1 as
            // defaults. GetKeyByArgs with minimum dates and that range forms the same key.
            Assert.Equal("cinemas_by_filter_args_range_0_-1", KeyFormer.GetKeyByFilterArgs(new List<string>(), new List<string>(), DateTime.MinValue, DateTime.MinValue, new List<string>(), null));
            Assert.Equal("cinemas_by_filter_args_range_0_-1", KeyFormer.GetKeyByArgs(DateTime.MinValue, DateTime.MinValue, 0, -1));
            // The same day passed as the start or as the end must give different keys, so a
            // start-only search and an end-only search never share a cache entry.
            var day = new DateTime(2024, 1, 2);
            Assert.NotEqual(KeyFormer.GetKeyByFilterArgs(new List<string>(), new List<string>(), day, DateTime.MinValue, new List<string>(), null),
                KeyFormer.GetKeyByFilterArgs(new List<string>(), new List<string>(), DateTime.MinValue, day, new List<string>(), null));
            Assert.NotEqual(KeyFormer.GetKeyByArgs(day, DateTime.MinValue, 0, -1), KeyFormer.GetKeyByArgs(DateTime.MinValue, day, 0, -1));
        }
    }
}
