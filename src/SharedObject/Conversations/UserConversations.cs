/*
 * Holds one user's persisted profile: provider conversation threads, liked movies, categories,
 * tags and persons, consulted projection rooms, a navigation breadcrumb and movie reminders, plus
 * the small data types those use. The second constructor opens a thread for one provider, and the
 * sender and conversation lookups then pick a thread by checking providers in a fixed order.
 * Reminders change status only through UserMovieToRemindModel setters, and UserConversations
 * selects them by status and by comparing their Date with _parisTime. SetupAsParent links the
 * liked-element systems back to this user and UnSetUpAsParent clears those links.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations.Contacts;
using Common.SharedObject.Conversations.Subscribtions;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;
using Common.Suggestions.Movies.FavoritesActors;
using Evrifen.Service.Utilities;
using MoreLinq;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// Per-user state for the recommendation assistant. Only [DataMember] properties are persisted,
    /// so _parisTime is never saved; it is rebuilt when a constructor runs or when the data
    /// contract serializer, which runs none, has loaded the user.
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserConversations : Data, IUserSuggestable
    {
        /// <summary>
        /// Captured once at construction or loading, so the reminder checks compare against the
        /// moment this instance was built, not the moment they are called.
        /// </summary>
        DateTime _parisTime;

        /// <summary>
        /// Without this, _parisTime would stay default(DateTime), so no reminder Date could be
        /// earlier and GetMoviesReadyToSuggest would always return nothing.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            _parisTime = Utility.ParisDateTime(DateTime.Now);
        }

        /// <summary>
        /// Fills every collection and sub-object so new instances need no null checks; loaded
        /// instances skip this, which is why several methods below still repair nulls.
        /// </summary>
        public UserConversations()
        {
            _parisTime = Utility.ParisDateTime(DateTime.Now);
            CategoriesLikedForMovies = new ElementsSystemLiked();
            TagsLikedForMovies = new ElementsSystemLiked();
            Movies = new MoviesSystemLiked();
            this.Persons = new PersonsSystemLiked();
            MoviesToRemind = new List<UserMovieToRemindModel>();
            Rooms = new List<FavoriteProjectionRoom>();
            this.NavigateSession = new NavigateSession();
            Email = new EmailEntity();
            this.Contacts = new UserContactsSystem();
            Subscription = new SubscribtionSystem();
        }
        /// <summary>
        /// Complete when the liked count equals the number of category questions, or when
        /// IterationRevival is exactly 10; e.g. 4 of 12 categories with IterationRevival 10 is
        /// complete, but with 11 it is not.
        /// </summary>
        public bool CategoriesLikedIsComplete()
        {
            return CategoriesLikedForMovies != null
                && (CategoriesLikedForMovies.Elements.Count ==
                    CategoriesQuestions.Instance.Entities.Count || CategoriesLikedForMovies.IterationRevival == 10);
        }
        /// <summary>
        /// Runs the parameterless constructor first, then opens only the given provider's thread;
        /// None leaves all three threads null and any other value throws.
        /// </summary>
        public UserConversations(string senderId, ProviderConversationType type) : this()
        {
            switch (type)
            {
                case ProviderConversationType.Facebook:
                    FacebookConversations = new ProviderConversations(senderId);
                    break;
                case ProviderConversationType.MicrosoftEmulator:
                    MicrosoftEmulatorConversations = new ProviderConversations(senderId);
                    break;
                case ProviderConversationType.Skype:
                    SkypeConversations = new ProviderConversations(senderId);
                    break;
                case ProviderConversationType.None:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }
        #region Data Person

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Photo { get; set; }
        [DataMember]
        public EmailEntity Email { get; set; }
        /// <summary>
        /// A stored but unactivated address counts as not set up.
        /// </summary>
        public bool EmailIsSetup()
        {
            return Email != null &&
                   !Utility.IsNullOrEmpty(Email.Email) &&
                   Email.EmailIsActivated;
        }
        /// <summary>
        /// Without a name, falls back to whatever Utility.GetUserNameOfEmail returns for the stored
        /// address, or an empty string when there is no email entity.
        /// </summary>
        public override string GetName()
        {
            if (!Utility.IsNullOrEmpty(Name))
                return Name;
            return Email == null ? String.Empty : Utility.GetUserNameOfEmail(Email.Email);
        }
        #endregion

        #region Contacts
        [DataMember]
        public UserContactsSystem Contacts { get; set; }
        #endregion

        #region
        [DataMember]
        public SubscribtionSystem Subscription { get; set; }
        #endregion

        /// <summary>
        /// Checks Facebook, then Skype, then the emulator thread, which is read without a null
        /// check, so at least one thread must exist.
        /// </summary>
        public string GetSenderId()
        {
            return FacebookConversations != null ? FacebookConversations.SenderId : (SkypeConversations != null ? SkypeConversations.SenderId : MicrosoftEmulatorConversations.SenderId);
        }
        [DataMember]
        public ProviderConversations MicrosoftEmulatorConversations { get; set; }
        [DataMember]
        public ProviderConversations FacebookConversations { get; set; }
        [DataMember]
        public ProviderConversations SkypeConversations { get; set; }
        [DataMember]
        public Person CurrentConsultedPerson { get; set; }
        [DataMember]
        public Cinema CurrentConsultedCinema { get; set; }
        [DataMember]
        public Series CurrentConsultedSeries { get; set; }
        [DataMember]
        public UserLocation UserLocation { get; set; }
        [DataMember]
        public MoviesSystemLiked Movies { get; set; }
        [DataMember]
        public PersonsSystemLiked Persons { get; set; }
        [DataMember]
        public ElementsSystemLiked CategoriesLikedForMovies { get; set; }
        [DataMember]
        public ElementsSystemLiked TagsLikedForMovies { get; set; }
        [DataMember]
        public List<UserMovieToRemindModel> MoviesToRemind { get; set; }
        [DataMember]
        public List<FavoriteProjectionRoom> Rooms { get; set; }
        /// <summary>
        /// Empty names are ignored and names match exactly. A new name starts with ConsultedCount
        /// 1; an existing one gets its count incremented and can only be promoted to favorite here,
        /// never demoted. E.g. AddRoom("A") twice, then AddRoom("A", true), leaves count 3 and
        /// IsFavorite true.
        /// </summary>
        public void AddRoom(string roomName, bool isFavorite = false)
        {
            if (Utility.IsNullOrEmpty(roomName)) return;
            if (Rooms == null) Rooms = new List<FavoriteProjectionRoom>();
            if (Rooms.All(a => a.Name != roomName))
                Rooms.Add(new FavoriteProjectionRoom { Name = roomName, ConsultedCount = 1, IsFavorite = isFavorite });
            else
            {
                // SingleOrDefault throws on duplicate names; the All check above keeps names
                // unique for rooms added through this method.
                var room = Rooms.SingleOrDefault(a => a.Name == roomName);
                if (room == null) return;
                if (isFavorite)
                    room.IsFavorite = true;

                room.ConsultedCount++;
            }
        }

        /// <summary>
        /// Clears only the flag and keeps the room and its count. Unlike AddRoom, it does not
        /// recreate a null Rooms list.
        /// </summary>
        public void UnSetFavoriteRoom(string roomName)
        {
            if (Utility.IsNullOrEmpty(roomName)) return;
            var room = Rooms.SingleOrDefault(a => a.Name == roomName);
            if (room == null) return;
            room.IsFavorite = false;
        }

        /// <summary>
        /// Favorites come first, by descending ConsultedCount, followed by the other rooms in
        /// stored order, since ExceptBy keeps source order. E.g. A(5), B(9, favorite), C(2,
        /// favorite) yields B, C, A. With no favorites, all rooms are sorted by count descending.
        /// </summary>
        public List<FavoriteProjectionRoom> GetFavoriteRooms()
        {
            if (!Rooms.Any()) return new List<FavoriteProjectionRoom>();
            var favoriteRooms = Rooms.OrderByDescending(a => a.ConsultedCount).Where(a => a.IsFavorite).ToList();
            return favoriteRooms.Any() ? favoriteRooms.Union(Rooms.ExceptBy(favoriteRooms, a => a.Name)).ToList() : Rooms.OrderByDescending(a => a.ConsultedCount).ToList();
        }
        [DataMember]
        public String LastRequestBeForeShareLocation { get; set; }
        [DataMember]
        public ProjectingRoom TrackedSeance { get; set; }
        [DataMember]
        public NavigateSession NavigateSession { get; set; }
        /// <summary>
        /// The matching thread must already exist; None and any other value are ignored without
        /// error.
        /// </summary>
        public void AddConversation(ProviderConversationType type, ConversationItem conversation)
        {
            switch (type)
            {
                case ProviderConversationType.Facebook:
                    FacebookConversations.Add(conversation);
                    break;
                case ProviderConversationType.MicrosoftEmulator:
                    MicrosoftEmulatorConversations.Add(conversation);
                    break;
                case ProviderConversationType.Skype:
                    SkypeConversations.Add(conversation);
                    break;
            }
        }
        /// <summary>
        /// Order differs from GetSenderId: Facebook, then the emulator, and Skype whenever neither
        /// exists, even if the Skype thread is also null.
        /// </summary>
        public ProviderConversationType GetSenderType()
        {
            if (FacebookConversations != null)
                return ProviderConversationType.Facebook;
            return MicrosoftEmulatorConversations != null
                ? ProviderConversationType.MicrosoftEmulator
                : ProviderConversationType.Skype;
        }
        /// <summary>
        /// Returns null for any type other than the three providers.
        /// </summary>
        public List<ConversationItem> GetConversations(ProviderConversationType type)
        {
            if (type == ProviderConversationType.Facebook) return FacebookConversations.Conversations;
            if (type == ProviderConversationType.MicrosoftEmulator) return MicrosoftEmulatorConversations.Conversations;
            if (type == ProviderConversationType.Skype) return SkypeConversations.Conversations;
            return null;
        }
        /// <summary>
        /// Union removes duplicate names, so a name liked both as category and as tag appears once.
        /// E.g. degree 2 with categories Drama:3 and Comedy:1 and tag Drama:2 yields only Drama.
        /// The query is deferred, so Elements is read when the result is enumerated.
        /// </summary>
        public IEnumerable<string> GetTagsNames(int degree = -1)
        {
            var categories = CategoriesLikedForMovies != null && CategoriesLikedForMovies.Elements.Any() ? CategoriesLikedForMovies.Elements.Where(a => a.Degree >= degree).Select(a => a.Name) : new List<string>();
            var tags = TagsLikedForMovies != null && TagsLikedForMovies.Elements.Any() ? TagsLikedForMovies.Elements.Where(a => a.Degree >= degree).Select(a => a.Name) : new List<string>();
            return categories.Union(tags);
        }
        /// <summary>
        /// Picks the most recently updated reminder still waiting for activation or already
        /// activated; returns null when there is none.
        /// </summary>
        public UserMovieToRemindModel GetCurrentMovieToSetUpRemind()
        {
            if (MoviesToRemind == null) MoviesToRemind = new List<UserMovieToRemindModel>();
            return MoviesToRemind.OrderByDescending(a => a.UpdateDate).FirstOrDefault(a => a.ToRemind());
        }

        /// <summary>
        /// Moves every Activated reminder back to ReadyToActivate and restamps its UpdateDate;
        /// other statuses are left alone.
        /// </summary>
        public void ResetStatusToReadyActivate()
        {
            MoviesToRemind.Where(a => a.IsActivated()).ForEach(movie =>
            {
                movie.SetReadyToActivate();
            });
        }

        /// <summary>
        /// A reminder is due when its Date is before _parisTime and its status is ReadyToRemind.
        /// Because _parisTime is fixed at construction or load, an instance that lives long does
        /// not see reminders falling due later.
        /// </summary>
        public List<UserMovieToRemindModel> GetMoviesReadyToSuggest()
        {
            return MoviesToRemind.Where(a => a.Date < _parisTime && a.IsReadyToRemind()).ToList();
        }

        /// <summary>
        /// The list is already materialized by ToList, so changing each status to Suggested does
        /// not affect what is iterated. Afterwards HasMovieToSuggested no longer counts these
        /// reminders.
        /// </summary>
        public void SuggestMovies()
        {
            GetMoviesReadyToSuggest().ForEach(item =>
            {
                item.SetSuggested();
            });
        }

        /// <summary>
        /// Uses the same predicate as GetMoviesReadyToSuggest; the two must change together.
        /// </summary>
        public bool HasMovieToSuggested()
        {
            return MoviesToRemind.Any(a => a.Date < _parisTime && a.IsReadyToRemind());
        }

        public bool HasCartegoriesLiked()
        {
            return CategoriesLikedForMovies != null && CategoriesLikedForMovies.Elements.Any();
        }
        public bool HasTagsLiked()
        {
            return TagsLikedForMovies != null && TagsLikedForMovies.Elements.Any();
        }
        /// <summary>
        /// Passing null clears the back-reference on each non-null system.
        /// </summary>
        void SetupAsParent(UserConversations user)
        {
            if (Movies != null) Movies.Parent = user;
            if (TagsLikedForMovies != null) TagsLikedForMovies.Parent = user;
            if (CategoriesLikedForMovies != null) CategoriesLikedForMovies.Parent = user;
        }
        public void SetupAsParent()
        {
            SetupAsParent(this);
        }
        public void UnSetUpAsParent()
        {
            SetupAsParent(null);
        }

        public bool HasMovies()
        {
            return Movies != null && Movies.Elements.Any();
        }

        /// <summary>
        /// Takes the last movie by list order, not by date; returns an empty string when there are
        /// no movies.
        /// </summary>
        public string GetLastMovieLink()
        {
            MovieLiked lastMovie = Movies.Elements.LastOrDefault();
            return lastMovie != null ? lastMovie.Movie.Link : string.Empty;
        }

        /// <summary>
        /// Exact, case-sensitive comparison against each liked movie's link.
        /// </summary>
        public bool AreadySuggested(string link)
        {
            return Movies.Elements.Any(a => a.Movie.Link == link);
        }

        public IElementsSystemLiked GetTagsLiked()
        {
            return TagsLikedForMovies;
        }

        public IElementsSystemLiked GetCategoriesLiked()
        {
            return CategoriesLikedForMovies;
        }

        /// <summary>
        /// Pattern stores the enum member's name as text, so renaming a member of
        /// ElementLikedMovieType stops stored movies from matching.
        /// </summary>
        public IList<IMovieLikable> GetMovies(ElementLikedMovieType type)
        {
            return Movies.Elements.Where(a => a.Pattern == type.ToString()).ToList<IMovieLikable>();
        }
        public IList<IMovieLikable> GetMovies()
        {
            return Movies.Elements.ToList<IMovieLikable>();
        }
        public IEnumerable<IActorLiked> GetFavoritesActors()
        {
            return GetFavoritesActors(GetMovies().ToList());
        }

        public IEnumerable<IActorWithMovieLiked> GetFavoritesActorsWithMovies(List<IMovieLikable> movies)
        {
            return GetFavoritesActors(movies);
        }

        public IEnumerable<IActorWithMovieLiked> GetFavoritesActorsWithMovies(IMovieLikable movie)
        {
            return GetFavoritesActorsWithMovies(new List<IMovieLikable> { movie });
        }

        /// <summary>
        /// Builds a fresh factory on each call, so results never carry over between movie sets.
        /// </summary>
        public IEnumerable<IActorWithMovieLiked> GetFavoritesActors(List<IMovieLikable> movies)
        {
            FavoritesActorsFactory factory = new FavoritesActorsFactory(movies);
            factory.Build();
            return factory.OutPutRoles;
        }

        /// <summary>
        /// True when a location was stored less than 30 minutes ago. This compares with
        /// DateTime.Now rather than _parisTime, so it follows the server's local clock.
        /// </summary>
        public bool AskedAddress()
        {
            return UserLocation != null && (DateTime.Now - UserLocation.Date).TotalMinutes < 30;
        }

        /// <summary>
        /// Only the first two space-separated parts of the lowercased name are searched, so e.g.
        /// "Jean Paul Dupont" with term "dup" returns false. The term is not lowercased, so an
        /// uppercase term never matches. An empty term matches any name.
        /// </summary>
        public bool HasThisName(string term)
        {
            if(Utility.IsNullOrEmpty(Name)){
                return Email != null && !Utility.IsNullOrEmpty(Email.Email) && Email.Email.ToLower().Contains(term);
            }

            string[] names = Name.ToLower().Split(' ');
            if (names[0].Contains(term))
                return true;
            return names.Length > 1 && names[1].Contains(term);
        }

        public override string GetImage()
        {
            return Photo;
        }

        public string GetEmail()
        {
            return Email != null ? Email.Email : string.Empty;
        }

        public override string ToString()
        {
            return $"{Id} - {Name}";
        }
    }
    /// <summary>
    /// ConsultedCount counts AddRoom calls for this name and sets the order in GetFavoriteRooms.
    /// </summary>
    [Serializable]
    [DataContract]
    public class FavoriteProjectionRoom
    {
        [DataMember]
        public bool IsFavorite { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public long ConsultedCount { get; set; }
    }
    /// <summary>
    /// Breadcrumb of queries keyed by depth level, with at most one item per level when items come
    /// only through Add.
    /// </summary>
    [Serializable]
    [DataContract]
    public class NavigateSession
    {
        public NavigateSession()
        {
            Items = new List<NavigateSessionItem>();
        }
        [DataMember]
        public List<NavigateSessionItem> Items { get; set; }
        /// <summary>
        /// Drops this level and every deeper one before appending, so re-entering a level replaces
        /// it. E.g. levels 1, 2, 3 followed by Add(2, q) leaves level 1 and the new level 2.
        /// </summary>
        public void Add(int level, string query)
        {
            Clean(level - 1);
            Items.Add(new NavigateSessionItem { Level = level, Query = query });
        }

        public string GetQuery(int level)
        {
            NavigateSessionItem navigateSessionItem = Items.FirstOrDefault(a => a.Level == level);
            return navigateSessionItem == null ? string.Empty : navigateSessionItem.Query;
        }

        /// <summary>
        /// Keeps only items whose Level is at most the argument and swaps in a new list. The
        /// default -1 empties a session built from levels 0 and up.
        /// </summary>
        public void Clean(int level=-1)
        {
            if (!Items.Any()) return;
            Items = Items.Where(a => a.Level <= level).ToList();
        }
    }
    [Serializable]
    [DataContract]
    public class NavigateSessionItem
    {
        [DataMember]
        public string Query { get; set; }
        [DataMember]
        public int Level { get; set; }
    }

    [Serializable]
    [DataContract]
    public class EmailEntity
    {
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public bool EmailIsActivated { get; set; }
        [DataMember]
        public bool EmailIsSent { get; set; }
    }
    [Serializable]
    [DataContract]
    public class UserLocation
    {
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public Location Location { get; set; }
    }
    /// <summary>
    /// Each status setter below also stamps UpdateDate with the current Paris time, which
    /// GetCurrentMovieToSetUpRemind sorts by; Date is when the movie is to be watched.
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserMovieToRemindModel
    {
        [DataMember]
        public MovieLiked Movie { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public DateTime UpdateDate { get; set; }
        [DataMember]
        public UserMovieToRemindStatus Status { get; set; }
        [DataMember]
        public UserMovieToRemindSetterType Type { get; set; }
        /// <summary>
        /// Unlike the status setters, this does not change UpdateDate.
        /// </summary>
        public void SetActivatorSource(UserMovieToRemindSetterType type)
        {
            Type = type;
        }

        void Updatedate()
        {
            UpdateDate = Utility.ParisDateTime(DateTime.Now);
        }

        /// <summary>
        /// True in either of the two states reached before the reminder becomes due.
        /// </summary>
        public bool ToRemind()
        {
            return IsReadyToActivated() || IsActivated();
        }

        public bool IsReadyToActivated()
        {
            return Status == UserMovieToRemindStatus.ReadyToActivate;
        }

        public bool IsActivated()
        {
            return Status == UserMovieToRemindStatus.Activated;
        }

        public void SetActivated()
        {
            Updatedate();
            Status = UserMovieToRemindStatus.Activated;
        }

        /// <summary>
        /// UserConversations pairs this status with a past Date to decide that a reminder is due.
        /// </summary>
        public bool IsReadyToRemind()
        {
            return Status == UserMovieToRemindStatus.ReadyToRemind;
        }

        public void SetReadyToRemind()
        {
            Updatedate();
            Status = UserMovieToRemindStatus.ReadyToRemind;
        }

        public bool IsSuggested()
        {
            return Status == UserMovieToRemindStatus.Suggested;
        }

        public void SetSuggested()
        {
            Updatedate();
            Status = UserMovieToRemindStatus.Suggested;
        }

        public bool IsWatching()
        {
            return Status == UserMovieToRemindStatus.Wacthing;
        }

        public void SetWatching()
        {
            Updatedate();
            Status = UserMovieToRemindStatus.Wacthing;
        }

        public void SetWatched()
        {
            Updatedate();
            Status = UserMovieToRemindStatus.Wacthed;
        }


        public void SetClosed()
        {
            Updatedate();
            Status = UserMovieToRemindStatus.Closed;
        }

        public void SetReadyToActivate()
        {
            Updatedate();
            Status = UserMovieToRemindStatus.ReadyToActivate;
        }
        /// <summary>
        /// "Today" is judged by DateTime.Now's date, not Paris time. A same-day Date is rendered as
        /// "aujourd'hui à " plus HH:mm; any other day gets the French weekday, day, month and time.
        /// </summary>
        public string GetDateToWatch()
        {
            return Date.Date != DateTime.Now.Date ? Date.ToString("dddd dd MMMM à HH:mm", CultureInfo.CreateSpecificCulture("fr-FR")) : "aujourd'hui à " + Date.ToString("HH:mm", CultureInfo.CreateSpecificCulture("fr-FR"));
        }
    }
}
