/*
 * Gives the program one MongoDB entry point. The private constructor reads the connection string
 * and database name from app settings and opens the database. The lazily created Instance then
 * hands out collection factories, each built on first access over that same database with a fixed
 * collection name. Each factory is cached in its field and reused afterwards. Callers go through
 * Instance, never the constructor.
 */
using System.Configuration;
using Common.CineData;
using Common.CineData.CollectionFactory;
using Common.Datas.CollectionFactories;
using Common.Datas.CollectionFactories.Cinemas;
using MongoDB.Driver;
namespace Common.Datas
{
    public class MongoContext
    {
        #region Fields

        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        static MongoContext _instance;
        CategoryResumCollectionFactory _categoryResumFactory;
        SeriesCollectionFactory _seriesFactory;
        CinemaCollectionFactory _cinemaFactory;
        PersonCollectionFactory _personFactory;
        UserConversationsCollectionFactory _userConversationFactory;
        Data.CollectionFactory.CommentatorCollectionFactory _commentatorCollectionFactory;
        ContributionMoviesProviderCollectionFactory _contributionMoviesProviderCollectionFactory;
        Data.CollectionFactory.Questions.QuestionsCollectionFactory _questionTagMoviesCollectionFactory;
        TrailerCollectionFactory _trailerCollectionFactory;
        NewsCollectionFactory _newsCollectionFactory;
        MoviesToSuggestCollectionFactory _moviesToSuggest;
        ProjectedMovieCollectionFactory _projectedMovies;
        Data.CollectionFactory.ProjectingRoomCollection _projectionRoom;
        /// <summary>
        /// Shared by every factory below. It is null if the database object is not a
        /// MongoDatabaseBase, because of the `as` cast.
        /// </summary>
        private MongoDatabaseBase Db { get; set; }
        #endregion
        private MongoContext()
        {
            string connectionString =  ConfigurationManager.AppSettings["mongodb-database-connection-string"];
            // The setting must be a MongoDB connection URL. MongoUrl parses it into client
            // settings.
            var clientSettings = MongoClientSettings.FromUrl(new MongoUrl(connectionString));
            var client = new MongoClient(clientSettings);
            // The database name comes from a second setting. The `as` cast gives null instead of
            // throwing when the type does not match.
            Db = client.GetDatabase(ConfigurationManager.AppSettings["mongodb-database-db"]) as MongoDatabaseBase;
        }


        /// <summary>
        /// The first read runs the constructor, so a missing or bad setting surfaces here.
        /// </summary>
        public static MongoContext Instance => _instance ?? (_instance = new MongoContext());
        /// <summary>
        /// Every property below follows one pattern: build the factory on first use, then return
        /// the cached one. The string literal is the MongoDB collection name, so changing it points
        /// the factory at a different collection.
        /// </summary>
        public CategoryResumCollectionFactory CategoryResumFactory=> _categoryResumFactory ?? (_categoryResumFactory = new CategoryResumCollectionFactory(Db, "CategoriesResum"));
        public SeriesCollectionFactory SeriesFactory=> _seriesFactory ?? (_seriesFactory = new SeriesCollectionFactory(Db, "Series"));
        public CinemaCollectionFactory CinemaFactory=> _cinemaFactory ?? (_cinemaFactory = new CinemaCollectionFactory(Db, "Cinema"));
        public PersonCollectionFactory PersonFactory=> _personFactory ?? (_personFactory = new PersonCollectionFactory(Db, "Person"));
        public UserConversationsCollectionFactory UserConversationFactory=> _userConversationFactory ?? (_userConversationFactory = new UserConversationsCollectionFactory(Db, "UserConversations"));
        public Data.CollectionFactory.CommentatorCollectionFactory CommentatorCollectionFactory=> _commentatorCollectionFactory ?? (_commentatorCollectionFactory = new Data.CollectionFactory.CommentatorCollectionFactory(Db, "Commentators"));
        public ContributionMoviesProviderCollectionFactory ContributionMoviesProviderCollectionFactory => _contributionMoviesProviderCollectionFactory ?? (_contributionMoviesProviderCollectionFactory = new ContributionMoviesProviderCollectionFactory(Db, "ContributionMoviesProvider"));
        /// <summary>
        /// The property name differs from the collection name, which is "QuestionOnTagMovies".
        /// </summary>
        public Data.CollectionFactory.Questions.QuestionsCollectionFactory QuestionTagMoviesCollectionFactory=> _questionTagMoviesCollectionFactory ?? (_questionTagMoviesCollectionFactory = new Data.CollectionFactory.Questions.QuestionsCollectionFactory(Db, "QuestionOnTagMovies"));
        public TrailerCollectionFactory TrailerCollectionFactory=> _trailerCollectionFactory ?? (_trailerCollectionFactory = new TrailerCollectionFactory(Db, "Trailers"));
        public NewsCollectionFactory NewsCollectionFactory=> _newsCollectionFactory ?? (_newsCollectionFactory = new NewsCollectionFactory(Db, "News"));
        public MoviesToSuggestCollectionFactory MoviesToSuggest=> _moviesToSuggest ?? (_moviesToSuggest = new MoviesToSuggestCollectionFactory(Db, "MoviesToSuggest"));
        public ProjectedMovieCollectionFactory ProjectedMovies => _projectedMovies ?? (_projectedMovies = new ProjectedMovieCollectionFactory(Db, "ProjectedMovies"));
        /// <summary>
        /// This factory is exposed as ProjectionRoom and stores in "ProjectionRooms".
        /// </summary>
        public Data.CollectionFactory.ProjectingRoomCollection ProjectionRoom => _projectionRoom ?? (_projectionRoom = new Data.CollectionFactory.ProjectingRoomCollection(Db, "ProjectionRooms"));
    }
}
