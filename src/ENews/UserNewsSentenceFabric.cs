/*
 * Builds French news sentences for a user. The fabric maps a sentence type to a constructor for a
 * sentence factory. Each factory reads the text already written (Text), appends its own sentence
 * to TextBuild, and marks the tracked news with a level. Buid first picks an intro wording from
 * Text, so later sentences vary ("de", "aussi", "également"). It writes nothing when the item's
 * name already appears in Text.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;

namespace Common.ENews
{
    /// <summary>
    /// Get throws KeyNotFoundException for any type outside the three registered here.
    /// </summary>
    public class UserNewsSentenceFabric:Dictionary<UserNewsSentenceType,Func<UserNewsTracked,object,string,UserNewsSentenceFactory>>
    {
        private UserNewsSentenceFabric()
        {
            // The model is cast with `as`. A model of the wrong type becomes null, and Buid then
            // throws NullReferenceException when it reads the name.
            Add(UserNewsSentenceType.Movie, (UserNewsTracked newsTracked,object model,string text) => new UserNewsSentenceMovieFactory(newsTracked, model as MovieLiked,text));
            Add(UserNewsSentenceType.CinemaActor, (UserNewsTracked newsTracked, object model, string text) => new UserNewsSentenceCinemaActorFactory(newsTracked, model as Cinema, text));
            Add(UserNewsSentenceType.Tag, (UserNewsTracked newsTracked, object model, string text) => new UserNewsSentenceTagFactory(newsTracked, model as ElementLiked, text));
        }

        /// <summary>
        /// Created once when the type is initialized.
        /// </summary>
        public static UserNewsSentenceFabric Instance { get;  } = new UserNewsSentenceFabric();

        public UserNewsSentenceFactory Get(UserNewsSentenceType type, UserNewsTracked newsTracked, object model,
            string text)
        {
            return base[type].Invoke(newsTracked,model,text);
        }
    }

    public abstract class UserNewsSentenceFactory
    {
        protected readonly UserNewsTracked News;
        /// <summary>
        /// Text is the sentence text written so far. It drives both the choice of intro and the
        /// repeat check.
        /// </summary>
        protected string Text { get; set; }
        public string TextBuild { get; set; }
        protected string TextIntro { get; set; }

        protected UserNewsSentenceFactory(UserNewsTracked news,string text)
        {
            News = news;
            Text = text;
        }

        /// <summary>
        /// Overrides call this first, so TextIntro is set before they compose text.
        /// </summary>
        public virtual  void Buid()
        {
            SetTextIntro();
        }

        /// <summary>
        /// Text must not be null, since Contains runs before any emptiness check. "parle aussi de "
        /// in Text gives "parle également de", else "parle de " gives "parle aussi de". "parle aussi
        /// de " is tested first, as the tag factory does, or the third sentence would repeat it.
        /// </summary>
        protected virtual void SetTextIntro()
        {
            if (Text.Contains("parle aussi de ")) TextIntro = "parle également de";
            else if (Text.Contains("parle de ")) TextIntro = "parle aussi de";
            else TextIntro = "parle de";
        }
         /// <summary>
         /// True when the item's name already appears in Text, so the same item is never mentioned
         /// twice.
         /// </summary>
         protected abstract bool IsRepeat();
    }

    public class UserNewsSentenceMovieFactory:UserNewsSentenceFactory
    {
        private readonly MovieLiked _movieLiked;
        public UserNewsSentenceMovieFactory(UserNewsTracked news,MovieLiked model,string text):base(news,text)
        {
            _movieLiked = model;
        }

        public override  void Buid()
        {
            base.Buid();
            if (IsRepeat()) return;
            
            // Only movies whose Pattern equals the AlreadySeenAndLiked name produce a sentence.
            if (_movieLiked.Pattern != ElementLikedMovieType.AlreadySeenAndLiked.ToString()) return;
            TextBuild +=  (Text.IsNullOrEmpty() ? "on " : "On ");
            // Example: with empty Text and a movie named X, TextBuild becomes "on  parle de 'X'.
            // ". Level 4 is recorded, and any later Mark overwrites it.
            TextBuild +=  $" {TextIntro} '{_movieLiked.Movie.Name}'. ";
            News.Mark(4);
        }

        protected override bool IsRepeat()
        {
            return Text.Contains(_movieLiked.Movie.Name);
        }
    }

    public class UserNewsSentenceTagFactory : UserNewsSentenceFactory
    {
        private ElementLiked _tag;
        public UserNewsSentenceTagFactory(UserNewsTracked news, ElementLiked element,string text) : base(news,text)
        {
            _tag = element;
        }

        public override void Buid()
        {
            base.Buid();
            if (IsRepeat()) return;
             TextBuild += (Text.IsNullOrEmpty() ? "on " : "On ");
             TextBuild += $" {TextIntro} le thème de '{_tag.Name}' (un de vos thèmes favoris). ";
            // Tags mark level 2, against 4 for movies. The last factory to write sets the level.
            News.Mark(2);
        }

        /// <summary>
        /// " évoque aussi" is tested before " évoque " because the longer phrase contains the
        /// shorter one. In the other order the third wording would never be chosen. These intros
        /// carry their own spaces, so the built sentence has extra spaces around the verb.
        /// </summary>
        protected override void SetTextIntro()
        {
            if (Text.Contains(" évoque aussi")) TextIntro = " évoque également";
            else if (Text.Contains(" évoque ")) TextIntro = " évoque aussi";
            else TextIntro = " évoque ";
        }
        protected override bool IsRepeat()
        {
            return Text.Contains(_tag.Name);
        }
    }
}
