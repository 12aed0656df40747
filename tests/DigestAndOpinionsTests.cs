/*
 * Checks the daily news digest built for one user, and the opinion mapper. UserNewsFactory gets
 * news, a user who liked Heat and the tag braquage, and optionally movies whose actors may appear
 * in titles. Compute fills Text and orders UserNews. The opinion test maps free text to Excellent,
 * JustGood, Bad or None.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Common.ENews;
using Common.FilesMapper;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.Critics;
using Common.SharedObject.ENews;
using Common.SharedObject.PersonBases;
using Xunit;

namespace Common.Tests
{
    public class DigestAndOpinionsTests
    {
        /// <summary>
        /// Each news item is dated hoursAgo before now, one hour by default. The tests use 30 and
        /// 48 hours for news that is too old to be matched.
        /// </summary>
        static News News(string link, string title, int hoursAgo = 1) => new News { Link = link, Title = title, Content = "", Date = DateTime.Now.AddHours(-hoursAgo) };

        static UserConversations User()
        {
            var user = new UserConversations();
            user.Movies.Elements.Add(new MovieLiked { Movie = new FilmBase { Link = "heat", Name = "Heat" }, Degree = 5, Pattern = ElementLikedMovieType.AlreadySeenAndLiked.ToString() });
            user.TagsLikedForMovies.Elements.Add(new ElementLiked { Name = "braquage", Degree = 5 });
            return user;
        }

        [Fact]
        public void Digest_NamesEachMatchOnce_WithFoldedSpaces_AndMatchedNewsFirst()
        {
            var insider = new Cinema { Link = "insider", Name = "Révélations" };
            insider.Actors.Add(new Actor { FullName = "Russell Crowe" });
            var scarface = new Cinema { Link = "scarface", Name = "Scarface" };
            scarface.Actors.Add(new Actor { FullName = "Al Pacino" });
            var news = new List<News>
            {
                News("other", "La météo du cinéma"),
                News("heat", "Heat ressort en salles"),
                News("heat-again", "Heat, 30 ans après"),
                News("crowe", "Russell Crowe tourne à Paris"),
                News("pacino", "Al Pacino au festival"),
                News("tag", "Le braquage au cinéma"),
                News("old", "Heat, la critique", 30)
            };
            // The movie list lets an actor named in a title be tied to a film, for example Russell
            // Crowe to Révélations.
            var factory = new UserNewsFactory(news, User(), new List<Cinema> { insider, scarface });
            factory.Compute();

            // The opening is one of three randomly chosen forms, so the pattern accepts each of
            // them.
            Assert.Matches("^(Aujourd'hui dans l'actu|Dans les news d'aujourd'hui|Dans les top d'aujourd'hui), on parle de 'Heat'\\. ", factory.Text.TrimStart());
            // Two recent news items name Heat, and so does a 30-hour-old one, yet Heat is written
            // only once.
            Assert.Single(Regex.Matches(factory.Text, "Heat"));
            Assert.Contains("On parle aussi de 'Russell Crowe' qui a joué dans le film Révélations. ", factory.Text);
            Assert.Contains("On parle également de 'Al Pacino' qui a joué dans le film Scarface. ", factory.Text);
            Assert.Contains("On évoque le thème de 'braquage' (un de vos thèmes favoris). ", factory.Text);
            Assert.EndsWith("\n Et d'autres news qui peuvent vous intéresser.", factory.Text);
            // Runs of spaces must not survive into the text.
            Assert.DoesNotContain("  ", factory.Text);
            // Matched news comes first in input order, followed by the unmatched items: "other"
            // and the too-old "old".
            Assert.Equal(new[] { "heat", "heat-again", "crowe", "pacino", "tag", "other", "old" }, factory.UserNews.Select(a => a.News.Link));
            // The first matched item, about the liked movie Heat, is expected at level 4.
            Assert.Equal(4, factory.UserNews[0].Level);
        }

        [Fact]
        public void Digest_WithoutMatch_FallsBackToTheGenericSentence()
        {
            var factory = new UserNewsFactory(new List<News> { News("a", "Rien à voir"), News("b", "Heat", 48) }, User());
            factory.Compute();

            // With no recent match, the text is this one sentence; the 48-hour-old Heat item does
            // not count.
            Assert.Equal("Voici quelques news qui vont vous intéresser!", factory.Text);
            // Without any matches, the news keeps its input order.
            Assert.Equal(new[] { "a", "b" }, factory.UserNews.Select(a => a.News.Link));
        }

        [Fact]
        public void Opinion_IsFoundFromTheExpressionFiles()
        {
            var mapper = FilesOpinionMapper.Instance;
            Assert.Equal(MovieOpinionEnum.Excellent, mapper.GetOpinion("Un film vraiment EXCELLENT"));
            // Case does not matter, and parentheses or brackets in the text, as in "(absolu)" and
            // "[sic]", must not stop a match.
            Assert.Equal(MovieOpinionEnum.Excellent, mapper.GetOpinion("Un chef-d'oeuvre (absolu)"));
            Assert.Equal(MovieOpinionEnum.JustGood, mapper.GetOpinion("C'était pas mal du tout"));
            Assert.Equal(MovieOpinionEnum.Bad, mapper.GetOpinion("Franchement décevant [sic]"));
            Assert.Equal(MovieOpinionEnum.None, mapper.GetOpinion("Je l'ai vu hier (au Rex)"));
        }
    }
}
