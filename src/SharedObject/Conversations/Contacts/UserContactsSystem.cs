/*
 * Records, for each contact user id, which movie URLs were shared, notified, proposed or asked
 * advice about, plus the theater sessions booked with contacts. The four propagation lists hold
 * one UserPropagatedItems per user id. AddPropagedMovie fills them and AreadyPropagedMovie queries
 * them; both look entries up with SingleOrDefault, so user ids must stay unique per list, which
 * the add path keeps. Every add also registers the id in Users. Bookings are keyed by movie URL:
 * AddBookedItem inserts or overwrites a booking, while the update and remove methods throw when
 * the URL is absent. MovieProjectedBooked and UserSeanceChoosed carry the date and flags read when
 * deciding reminders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evrifen.Service.Utilities;

namespace Common.SharedObject.Conversations.Contacts
{
    [Serializable]
    [DataContract]
    public class UserContactsSystem
    {

        /// <summary>
        /// Fills every collection so a freshly built instance needs no null checks; deserialized
        /// instances can still hold nulls, which the add methods repair.
        /// </summary>
        public UserContactsSystem()
        {
            Users = new List<String>();
            SharedItems = new List<UserPropagatedItems>();
            NotifiedItems = new List<UserPropagatedItems>();
            ProposedItems = new List<UserPropagatedItems>();
            BookedItems = new UserBookedItems();
            AskAdviceItems = new List<UserPropagatedItems>();


        }


        [DataMember]
        public List<UserPropagatedItems> SharedItems { get; set; }

        [DataMember]
        public List<UserPropagatedItems> NotifiedItems { get; set; }

        [DataMember]
        public List<UserPropagatedItems> ProposedItems { get; set; }

        [DataMember]
        public List<UserPropagatedItems> AskAdviceItems { get; set; }


        [DataMember]
        public UserBookedItems BookedItems { get; set; }



        /// <summary>
        /// Every contact id added through AddUser, kept without duplicates.
        /// </summary>
        [DataMember]
        public List<String> Users { get; set; }



        /// <summary>
        /// Returns false for a null or empty list, a user with no entry, or an entry with no
        /// movies; otherwise it matches the exact URL. SingleOrDefault throws if two entries share
        /// the user id.
        /// </summary>
        private bool AreadyPropagedMovie(List<UserPropagatedItems> list, string userId, string urlMovie)
        {
            if (list == null || !list.Any())
                return false;


            var item = list.SingleOrDefault(a => a.UserId == userId);

            if (item == null)
                return false;


            if (item.MoviesShared == null || !item.MoviesShared.Any())
                return false;

            return item.MoviesShared.Any(a => a.Url == urlMovie);



        }

        public bool AreadySharedMovie(string userId, string urlMovie)
        {
            return AreadyPropagedMovie(SharedItems, userId, urlMovie);

        }


        public bool AreadyNotifiedMovie(string userId, string urlMovie)
        {
            return AreadyPropagedMovie(NotifiedItems, userId, urlMovie);

        }

        public bool AreadyProposedMovie(string userId, string urlMovie)
        {
            return AreadyPropagedMovie(ProposedItems, userId, urlMovie);

        }


        public bool AreadyAskAdviceMovie(string userId, string urlMovie)
        {
            return AreadyPropagedMovie(AskAdviceItems, userId, urlMovie);

        }

        public void AddSharedMovies(string userId, string urlMovie, UserPropagatedItemState state)
        {
            // Assigning the coalesced list back to the property first makes AddPropagedMovie
            // change the stored list rather than a discarded one.
            AddPropagedMovie(SharedItems = SharedItems ?? new List<UserPropagatedItems>(), userId, urlMovie, state);
        }

        public void AddNotifiedMovie(string userId, string urlMovie, UserPropagatedItemState state)
        {
            AddPropagedMovie(NotifiedItems = NotifiedItems ?? new List<UserPropagatedItems>(), userId, urlMovie, state);

        }

        public void AddProposedMovie(string userId, string urlMovie, UserPropagatedItemState state)
        {
            AddPropagedMovie(ProposedItems = ProposedItems ?? new List<UserPropagatedItems>(), userId, urlMovie, state);

        }


        public void AddAskAdviceMovie(string userId, string urlMovie, UserPropagatedItemState state)
        {
            AddPropagedMovie(AskAdviceItems = AskAdviceItems ?? new List<UserPropagatedItems>(), userId, urlMovie, state);


        }



        private void AddPropagedMovie(List<UserPropagatedItems> list, string userId, string urlMovie, UserPropagatedItemState state)
        {

            // The user is registered even when the movie turns out to be already present.
            AddUser(userId);
            // The callers set a list that deserialization left unset before passing it, so the
            // movie is stored in it.
            if (list == null)
                list = new List<UserPropagatedItems>();

            // Finds the user's single entry or creates a fresh one that is not yet attached to the
            // list.
            var payload = list.SingleOrDefault(a => a.UserId == userId);
            if (payload == null)
            {
                payload = new UserPropagatedItems();
                payload.UserId = userId;
            }

            // A URL already present keeps its first state, so adding it again with another state
            // changes nothing.
            if (payload.MoviesShared.All(a => a.Url != urlMovie))
                payload.MoviesShared.Add(new UserPropagatedItem() { Url = urlMovie, State = state });

            // Appends the entry only when it was newly created, since an existing entry was
            // changed in place. Example: a first add for user u creates u with [url1], and a
            // second add with url2 extends it to [url1, url2].
            if (list.All(a => a.UserId != userId))
                list.Add(payload);
        }


        public void AddUser(string userid)
        {
            if (Users == null)
                Users = new List<string>();

            // Skips ids already present, so Users stays free of duplicates.
            if (Users.All(a => a != userid))
                Users.Add(userid);
        }



        public void RemoveUser(string userid)
        {
            if (Users == null || !Users.Any())
                return;

            // List.Remove drops only the first match, which is enough because AddUser never stores
            // duplicates.
            if (Users.Any(a => a == userid))
                Users.Remove(userid);

        }




        public void AddBookedItem(MovieProjectedBooked movieProjected, UserPropagatedItemState state)
        {

            // Every contact of the booking is registered in Users before the booking is stored.
            movieProjected.Contacts.ForEach(AddUser);


            if (BookedItems == null)
                BookedItems = new UserBookedItems();


            if (BookedItems.Movies == null)
                BookedItems.Movies = new List<MovieProjectedBooked>();

            var movie = BookedItems.Movies.SingleOrDefault(a => a.Url == movieProjected.Url);

            if (movie == null)
            {
                // The passed object itself is stored, so later changes the caller makes to it show
                // here.
                BookedItems.Movies.Add(movieProjected);
                return;
            }


            // An existing booking for the same URL is updated in place; only Time, Contacts and
            // Seance are copied.
            movie.Time = movieProjected.Time;
            movie.Contacts = movieProjected.Contacts;
            movie.Seance = movieProjected.Seance;
        }


        private void CheckIfUserExist(string userid)
        {
        }

        public bool AreadyBookedMovie(MovieProjectedBooked movieProjected, UserPropagatedItemState state)
        {
            // True when any booking has the same URL; null containers give false.
            var movie = BookedItems?.Movies?.SingleOrDefault(a => a.Url == movieProjected.Url);


            return movie != null;
        }




        public void UpdateSeanceBookedItem(MovieProjectedBooked movieProjected)
        {
            movieProjected.Contacts.ForEach(CheckIfUserExist);

            // With no bookings list the call returns silently, but with a list and no matching URL
            // it throws.
            if (BookedItems?.Movies == null)
                return;


            var movie = BookedItems.Movies.SingleOrDefault(a => a.Url == movieProjected.Url);


            if (movie == null)
                throw new Exception(string.Format("movie with url {0} doesn't exist", movieProjected.Url));

            movie.Seance = movieProjected.Seance;
            // The stored time is the passed time plus two hours, so 18:00 is stored as 20:00.
            movie.Time = movieProjected.Time.AddHours(2);
            movie.Contacts = movieProjected.Contacts;


        }



        public void RemoveBookedItem(string userid, string urlmovie)
        {
             CheckIfUserExist(userid);


            if (BookedItems?.Movies == null)
                return;


            var movie = BookedItems.Movies.SingleOrDefault(a => a.Url == urlmovie);


            if (movie == null)
                throw new Exception(string.Format("movie with url {0} doesn't exist", urlmovie));


            // RemoveAll deletes every booking with this URL, though the SingleOrDefault above
            // already throws if two exist.
            BookedItems.Movies.RemoveAll(a => a.Url == urlmovie);


        }





    }

    /// <summary>
    /// Wrapper holding the booked movies; its constructor starts the list empty.
    /// </summary>
    [DataContract]
    public class UserBookedItems
    {
        public UserBookedItems()
        {
            Movies = new List<MovieProjectedBooked>();
        }


        [DataMember]
        public List<MovieProjectedBooked> Movies { get; set; }
    }

    [Serializable]
    [DataContract]
    public class MovieProjectedBooked
    {
        public MovieProjectedBooked()
        {
            Contacts = new List<string>();
        }

        [DataMember]
        public string Url { get; set; }


        [DataMember]
        public DateTime Time { get; set; }

        [DataMember]
        public UserPropagatedItemState Sate { get; set; }

        /// <summary>
        /// Chosen room, format and session; the constructor leaves it null.
        /// </summary>
        [DataMember]
        public UserSeanceChoosed Seance { get; set; }




        [DataMember]
        public List<string> Contacts { get; set; }



        public string GetDateToWatch()
        {
         

            // DateTime.MinValue marks an unset date and yields an empty string.
            if (Time == DateTime.MinValue)
                return string.Empty;



            // Today by the local clock reads "aujourd'hui "; any other day prints in French as
            // weekday name, two-digit day and month name.
            return Time.Date == DateTime.Now.Date ? "aujourd'hui " : Time.ToString("dddd dd MMMM", System.Globalization.CultureInfo.CreateSpecificCulture("fr-FR"));
        }



        public bool IsReadyToNotify()
        {
            if (Time <= DateTime.MinValue)
                return false;


            // Rejects bookings dated after today's Paris date; past dates pass this check.
            if (Time.Date > Utility.ParisDateTime(DateTime.Now).Date)
                return false;



            if (Seance == null)
                return false;

            if (Seance.IsNotified)
                return false;

            // The session string is read as hour:minute, and int.Parse takes the part before the
            // first colon, throwing if it is not a number.
            var seances = Seance.Seance.Split(new[] { ":" }, StringSplitOptions.None);
            if (!seances.Any())
                return false;

            var hour = int.Parse(seances[0]);

           

            // Compares with the local hour: at 19h a session at 18:30 gives 18 > 17, which is
            // true, while one at 16:00 gives false.
            return hour > DateTime.Now.Hour - 2;



        }



        public bool BookedDateIsPast()
        {
            if (Time <= DateTime.MinValue)
                return false;


            // Compares with the Paris date of tomorrow, so a booking for today already counts as
            // past and one for tomorrow does not.
            return Time.Date < Utility.ParisDateTime(DateTime.Now.AddDays(1)).Date;
        }



      



        /// <summary>
        /// True when a session exists, the booking date is today or earlier per BookedDateIsPast,
        /// and the after-booking flag is still unset.
        /// </summary>
        public bool ReadyToNotifyAfterBooked()
        {
            if (Seance == null)
                return false;

            if (!BookedDateIsPast())
                return false;



            return Seance != null && !Seance.IsNotifiedAfterBooked;


        }



        public bool HasProbablySeances()
        {
            if (Time == DateTime.MinValue)
                return false;



            // TimeSpan.Days truncates toward zero, so 6 days 23 hours counts as 6 and qualifies;
            // any past time gives a count of zero or less and also qualifies.
            var time = Time - DateTime.Now;


            return time.Days < 7;
        }

    }




    [Serializable]
    [DataContract]
    public class UserSeanceChoosed
    {
        [DataMember]
        public string Room { get; set; }

        [DataMember]
        public string Format { get; set; }


        /// <summary>
        /// Session time as text; IsReadyToNotify parses the hour from the part before the colon.
        /// </summary>
        [DataMember]
        public string Seance { get; set; }


        public string GetSeance()
        {
            // Example: room "Salle 2", format "3D" and session "20:30" give "Salle 2 au format 3D
            // à 20:30".
            return string.Format("{0} au format {1} à {2}", Room, Format, Seance);
        }


        [DataMember]
        public bool IsNotified { get; set; }


        [DataMember]
        public bool IsNotifiedAfterBooked { get; set; }


        /// <summary>
        /// Sets the flag IsReadyToNotify checks, so that method returns false from then on.
        /// </summary>
        public void SetNotifiedState()
        {
            IsNotified = true;
        }


        /// <summary>
        /// Sets the flag ReadyToNotifyAfterBooked checks, so that method returns false from then
        /// on.
        /// </summary>
        public void SetNotifiedAfterBooked()
        {
            IsNotifiedAfterBooked = true;
        }


    }




    [DataContract]
    public class UserPropagatedItem
    {

        [DataMember]
        public string Url { get; set; }


        [DataMember]
        public UserPropagatedItemState State { get; set; }
    }



    [Serializable]
    [DataContract]
    public class UserPropagatedItems
    {


        /// <summary>
        /// Starts all three lists empty; AddPropagedMovie relies on MoviesShared being non-null
        /// when it creates a new entry.
        /// </summary>
        public UserPropagatedItems()
        {
            MoviesShared = new List<UserPropagatedItem>();
            SeriesShared = new List<UserPropagatedItem>();
            EmissionsShared = new List<UserPropagatedItem>();
        }


        [DataMember]
        public string UserId { get; set; }


        /// <summary>
        /// UserContactsSystem reads and writes only this list, leaving SeriesShared and
        /// EmissionsShared untouched.
        /// </summary>
        [DataMember]
        public List<UserPropagatedItem> MoviesShared { get; set; }



        [DataMember]
        public List<UserPropagatedItem> SeriesShared { get; set; }


        [DataMember]
        public List<UserPropagatedItem> EmissionsShared { get; set; }



    }
  

}
