/*
 * Writes the sentence that ties a news item to a film's first actor. After the base build, it
 * stops if Text already names that actor or that film. Otherwise it appends the intro, the actor
 * and the film, and marks the news with 3.
 */
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;

namespace Common.ENews
{
    public class UserNewsSentenceCinemaActorFactory : UserNewsSentenceFactory
    {
        private readonly Cinema _cinema;

        public UserNewsSentenceCinemaActorFactory(UserNewsTracked news, Cinema cinema, string text) : base(news, text)
        {
            _cinema = cinema;
        }

        public override void Buid()
        {
            base.Buid();
            if (IsRepeat()) return;
            // Lowercase "on" when no earlier text exists, capitalized when it follows earlier
            // sentences.
            TextBuild = $"{TextBuild}{(Utility.IsNullOrEmpty(Text) ? "on " : "On ")}";
            TextBuild = $"{TextBuild} {TextIntro} '{_cinema.Actors[0].FullName}' qui a joué dans le film {_cinema.Name}. ";
            News.Mark(3,true);
        }

        protected override bool IsRepeat()
        {
            return Text.Contains(_cinema.Actors[0].FullName)|| Text.Contains(_cinema.Name);
        }
    }
}
