/*
 * Models a film in theatrical release together with its showtime schedule, nested as day, room,
 * format and session time. Release status is judged by date windows relative to now: older than 7
 * days, younger than two months, or younger than 40 days. The film also builds French display
 * strings from its local critics, external notes, spectator note, first director, actors and
 * categories. GetMovieDefaultPresentation chooses between them, using the external notes when any
 * exist and otherwise the composite presentation, which itself embeds the AlloCiné line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.Conversations;

using MongoDB.Bson.Serialization.Attributes;
using Evrifen.Service.Utilities;


namespace Common.SharedObject.Cinemas
{
    [Serializable]
    [DataContract]
    [BsonIgnoreExtraElements]
    public class Cinema: Film, IMovieSuggestable, IMovieLikable, IDeliverElement, ILinkable
    {
        /// <summary>
        /// Starts with an empty schedule so callers can append days without a null check.
        /// </summary>
        public Cinema()
            : base()
        {


            ProjectingDays = new List<ProjectingDay>();
        }


        [DataMember]
        public DateTime ReleaseDate { get; set; }

      
 

        [DataMember]
        public int SeanceNumber { get; set; }


        /// <summary>
        /// Schedule tree: each day holds rooms, each room holds formats, and each format holds
        /// session times.
        /// </summary>
        [DataMember]
        public List<ProjectingDay> ProjectingDays { get; set; }


        public override string GetImage()
        {
            return GetPromotionalPhoto();
        }




        /// <summary>
        /// True once the release is more than seven days old: released 10 days ago gives true, 3
        /// days ago gives false.
        /// </summary>
        public bool AreadyProjected()
        {
            return ReleaseDate < DateTime.Now.AddDays(-7);
        }



        /// <summary>
        /// True while the release is less than two months old, so a film released three weeks ago
        /// is both AreadyProjected and AlwaysProjected.
        /// </summary>
        public bool AlwaysProjected()
        {
            return ReleaseDate > DateTime.Now.AddMonths(-2);
        }


        public bool HasMinSpectatorNote(int note)
        {
            return SpectatorNote >= note;
        }


        public bool HasActor(string link)
        {

            return Actors.Any(a => a.Link == link);
        }



        /// <summary>
        /// Builds a new FilmBase on every read, so editing the returned object leaves this cinema
        /// unchanged.
        /// </summary>
        public IFilmBase Movie
        {

            get
            {
                return new FilmBase() { Link = Link, Name = Name };
            }
        }





        public List<RoleLiked> GetRoles()
        {
            // One RoleLiked per actor, carrying the actor as Person and the actor's Role.
            return Actors.Select(a => new RoleLiked() { Person = a, Role = a.Role }).ToList();

        }

        //le cinema est dans une fourchette de date relatif à sa projection
        public bool IsActuallyProjected()
        {

            // Unlike the other date checks, passes the current time through Utility.ParisDateTime;
            // a release 39 days back counts, while one 41 days back does not.
            var dateNow = Utility.ParisDateTime(DateTime.Now);

            return ReleaseDate > dateNow.AddDays(-40);
        }



   



        /// <summary>
        /// Prefers the dedicated Photo, then the Image of the first gallery entry, and falls back
        /// to an empty string.
        /// </summary>
        public string GetPromotionalPhoto()
        {
            if (!Photo.IsNullOrEmpty())
                return Photo;

            var photo = Photos.FirstOrDefault();
            return photo == null ? string.Empty : photo.Image;

        }



        public string GetLocalNoteSentence()
        {
            if (LocalCritics == null || !LocalCritics.HasGlobalNote())
                return string.Empty;


            // The 0.# format keeps at most one decimal and drops a zero one, so 3.0 prints 3 and
            // 3.4 prints 3.4, using the current culture's separator.
            return string.Format("Note Evrifen : {0:0.#}/5 ({1} votants) \n", LocalCritics.GetGlobalNote(), LocalCritics.GetNotersCount());
        }


        public string GetExternalNoteSentence()
        {
            if (ExternalNotes == null || !ExternalNotes.Any())
                return string.Empty;


            var sentence = string.Empty;
            // Each external note becomes its own line ending in a newline, as "Site : Note".
            ExternalNotes.ForEach(note =>
            {
                sentence += string.Format("{0} : {1}\n", note.Site, note.Note);
            });

            return sentence;

        }



        public string GetMoviePresentationSentence()
        {
            var director = Directors.FirstOrDefault();
            var directors = director != null ? director.FullName : string.Empty;

            var sdirectors = !string.IsNullOrEmpty(directors) ? string.Format("\nFilm de {0}", directors) : string.Empty;


            // Only the first director is named; actors and categories are joined with " ; ", and
            // the Any guard is needed because Aggregate throws on an empty sequence.
            var actors = Actors.Any() ? Actors.Select(a => a.FullName).Aggregate((a, b) => a + " ; " + b) : string.Empty;
            var sactors = !string.IsNullOrEmpty(actors) ? string.Format("\nAvec {0}", actors) : string.Empty;

            var categories = Categories.Any() ? Categories.Select(a => a.Name).Aggregate((a, b) => a + " ; " + b) : string.Empty;
            var scategories = !string.IsNullOrEmpty(categories) ? string.Format("\nGenre : {0} ", categories) : string.Empty;



            // Each optional part either starts with its own newline or is empty, so missing parts
            // leave only extra spaces.
            return string.Format("{0} {1} {2} {3}", GetAllocineNoteSentence(), scategories, sdirectors, sactors);
        }





        private string GetAllocineNoteSentence()
        {

            // && binds tighter than ||, so the line is skipped when an external note's site
            // already mentions allociné, or when SpectatorNote is zero within 1e-8 whatever
            // ExternalNotes holds.
            if (ExternalNotes != null && ExternalNotes.Any(a=>a.Site.ToLower().Contains("allociné")) || Math.Abs(SpectatorNote) < 1e-8)
                return string.Empty;


            // Formats invariantly, then swaps the point for a comma: 3.5 becomes "AlloCiné :
            // 3,5/5".
            return string.Format("AlloCiné : {0}/5", SpectatorNote.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace(".", ","));

        }



        public string GetMovieDefaultPresentation()
        {
            // External notes win when present; otherwise the composite presentation is returned.
            // The external sentence is built twice here.
            return !GetExternalNoteSentence().IsNullOrEmpty() ? GetExternalNoteSentence() : GetMoviePresentationSentence();

        }


        public bool HasExternalNotes()
        {
            return ExternalNotes != null && ExternalNotes.Any();
        }


        public override string ToString()
        {
            return string.Format("{0}",Name);
        }


      



    }




    [Serializable]
    [DataContract]
    public class ProjectingDay
    {
        public ProjectingDay()
        {
            Rooms = new List<ProjectingRoom>();
        }


        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public List<ProjectingRoom> Rooms { get; set; }

    }

    [Serializable]
    [DataContract]
    public class ProjectingRoom : Data
    {
        public ProjectingRoom()
            : base()
        {
            Formats = new List<ProjectingFormat>();
            Tags = new List<string>();
        }


        [DataMember]
        public String Name { get; set; }




        [DataMember]
        public List<string> Tags { get; set; }




        [DataMember]
        public string Address { get; set; }



        [DataMember]
        public string Lat { get; set; }


        [DataMember]
        public string Long { get; set; }



        [DataMember]
        public List<ProjectingFormat> Formats { get; set; }


        public override string GetName()
        {
            return Name;
        }

        public override string ToString()
        {
            // Example: a room named "Salle 1" with two formats prints "Salle 1 - Formats count - 2
            // - " followed by its address.
            return string.Format("{0} - Formats count - {1} - {2} ", Name, Formats.Count, Address);
        }
    }

    [Serializable]
    [DataContract]
    public class ProjectingFormat
    {
        public ProjectingFormat()
        {
            Seances = new List<Seance>();
        }



        [DataMember]
        public String Name { get; set; }



        [DataMember]
        public List<Seance> Seances { get; set; }

    }


    [Serializable]
    [DataContract]
    public class Seance
    {
        [DataMember]
        public string Time { get; set; }
    }
}
