/*
 * Builds a user's news digest from a list of news. Items dated within the last day are matched
 * against the user's well-rated movies, the first actor of each given cinema, the user's liked
 * persons and liked tags. Movie, actor and tag matches append a sentence to Text and add the news
 * to UserNews. Person matches only mark and add the news. Then all unmatched news follow, and Text
 * is wrapped with a random intro or replaced by a fallback line. Compute must run before UserNews
 * and Text hold anything useful.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;
using Evrifen.Service.Utilities;
using MoreLinq;

namespace Common.ENews
{
    public class UserNewsFactory
    {
        private readonly IList<UserNewsTracked> _news;
        private readonly UserConversations _user;
        private readonly IList<Cinema> _movies;
        public IList<UserNewsTracked> UserNews { get; private set; }
        public string Text { get; private set; } = "";
        /// <summary>
        /// The length is checked before a sentence is added, not after, so Text can end past 180.
        /// At 170 characters one more sentence is still appended.
        /// </summary>
        private const int MaxLengthText = 180;
        private readonly string _intro;

        private UserNewsFactory()
        {
            // Chosen once per instance from the semicolon-separated phrases, and used only when at
            // least one sentence was built.
            _intro = Utility.GetRndStr("Aujourd'hui dans l'actu, ; Dans les news d'aujourd'hui, ; Dans les top d'aujourd'hui, ", ";");
           UserNews = new List<UserNewsTracked>();
        }
        public UserNewsFactory(IEnumerable<News> news, UserConversations user) : this()
        {
            // Each news is wrapped once here, so marks set during Compute stay on these same
            // tracked objects. This constructor leaves _movies null, so the cinema-actor pass is
            // skipped.
            _news = news.Select(a => new UserNewsTracked(a)).ToList();
            _user = user;
        }

        public UserNewsFactory(IEnumerable<News> news, UserConversations user, List<Cinema> movies) : this(news,user)
        {            
            _movies = movies;           
        }

        /// <summary>
        /// The current Text is handed to the sentence builder so it can see what was already
        /// written. The news is added to UserNews whatever the builder produced.
        /// </summary>
        private void Compute(UserNewsSentenceType type, UserNewsTracked news, object model)
        {
            var sentence = UserNewsSentenceFabric.Instance.Get(type,news,model,Text); 
            sentence.Buid();
            Text +=sentence.TextBuild;
            Add(news);
        }

        public void Compute()
        {
            // Only items newer than 24 hours before local now are matched. Older items reach
            // UserNews only through the catch-all pass further down.
            _news.Where(a => a.News.Date > DateTime.Now.AddDays(-1))
                .ForEach(news =>
                {
                    var checker = new UserNewsChecker(news);

                    // Strongest degrees come first, so better-rated movies take the room in Text
                    // before the length cap blocks later sentences.
                    _user.Movies.Elements
                        .OrderByDescending(a => a.Degree)
                        .Where(a =>a.Degree > 3)
                        .ForEach(movie =>
                        {
                            if (checker.IsCheck(movie.Movie.Name) && Text.Length < MaxLengthText)
                            {
                                Compute(UserNewsSentenceType.Movie, news, movie);
                            }
                        });
                    // Only cinemas with at least one actor pass, since only Actors[0] is searched
                    // for.
                    if (_movies != null)
                    _movies
                        .Where(a => a.Actors.Any())
                        .ForEach(movie =>
                        {
                            if (checker.IsCheck(movie.Actors[0].FullName)&& Text.Length<MaxLengthText)
                            {
                                     Compute(UserNewsSentenceType.CinemaActor, news, movie);

                            }
                        });


                 // A person match sets the mark and adds the news with no sentence and no length
                 // check.
                 if (_user.Persons != null)
                 _user.Persons.Elements.Where(a=>a.Degree > 3)
                        .ForEach(person =>
                        {
                            if (checker.IsCheck(person.FullName))
                            {
                                news.Mark(1, true);
                                Add(news);
                            }
                        });

                    // Tags need a degree above 4, stricter than the threshold of 3 used for movies
                    // and persons.
                    _user.TagsLikedForMovies.Elements.OrderByDescending(a => a.Degree).Where(a => a.Degree > 4)
                        .ForEach(tag =>
                        {
                            if (checker.IsCheck(tag.Name) && Text.Length < MaxLengthText)
                            {
                                Compute(UserNewsSentenceType.Tag, news, tag);
                            }
                        });


                });

            // The remaining news, compared by Link, are appended after the matched ones, so
            // matched items stay at the front.
            _news.ExceptBy(UserNews, e => e.News.Link).ForEach(a =>
            {
                Add(a);
            });

            // An empty Text means nothing matched a sentence, so the fixed line stands alone.
            // Otherwise the intro is prefixed and a closing line is appended.
            Text = string.IsNullOrEmpty(Text) ? "Voici quelques news qui vont vous intéresser!" : $"{_intro}{Text}\n Et d'autres news qui peuvent vous intéresser.";
            Text = Utility.RemoveBlankSpace(Text);
        }

        /// <summary>
        /// Keeps UserNews unique by News.Link. The first insertion keeps its position, and later
        /// matches of the same link add nothing.
        /// </summary>
        private void Add(UserNewsTracked news)
        {
            if(UserNews.All(a=>a.News.Link!=news.News.Link))
            UserNews.Add(news);
        }
    }
}
