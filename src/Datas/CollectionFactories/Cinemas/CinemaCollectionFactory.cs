/*
 * Stores and queries Cinema documents in a MongoDB collection. Lookups of one document by link,
 * and the tag edits, read through GetCollectionQuery. Most list queries instead filter
 * CinemaEntitiesCache.Instance in memory, so their results reflect what that cache holds. Writes
 * go through Update and DeleteCinema, which block on the driver's async calls. Add acts as an
 * upsert keyed on Link, and GetSuggestedMovies feeds the result of GetMoviesByFilterArgs into the
 * suggestion factory before paging its output.
 */
using Common.Repository;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.Suggestions.Movies;
using Evrifen.Service.Utilities;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Common.Datas.CollectionFactories.Cinemas
{
    public class CinemaCollectionFactory : CollectionFactory<Cinema>
    {
        public CinemaCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName) { }

        /// <summary>
        /// Returns null when no document has the link; SingleOrDefault throws when more than one
        /// does.
        /// </summary>
        public Cinema GetCinemaByUrl(string link)
        {
            return GetCollectionQuery()
                                .SingleOrDefault(a => a.Link == link);
        }

        /// <summary>
        /// Matching is exact and case-sensitive. Results follow cache order rather than the order
        /// of urls, and urls with no match are simply dropped.
        /// </summary>
        public List<Cinema> GetCinemaByUrls(List<string> urls)
        {
            return
                CinemaEntitiesCache.Instance
                            .Where(a => urls.Contains(a.Link)).ToList();
        }

        public List<Cinema> GetMoviesProjectedThisWeek()
        {
            var urls = MongoContext.Instance.ProjectedMovies.GetLinkMovies(MovieProjectedType.ThisWeek, -1, -1);

            return GetCinemaByUrls(urls);
        }

        /// <summary>
        /// Only the date parts are compared, so both bounds include their whole day. Sorting by
        /// SeanceNumber before paging means start 10 with offset 5 returns the 11th to 15th matches
        /// by that count.
        /// </summary>
        public List<Cinema> GetProjectedMovies(DateTime minDate, DateTime maxDate,
                                            int start, int offset)
        {
            return CinemaEntitiesCache.Instance
                             .OrderByDescending(a => a.SeanceNumber)
                             .Where(a =>
                                    (a.ReleaseDate.Date >= minDate.Date) &&
                                    (a.ReleaseDate.Date <= maxDate.Date)
                             )
                             .Skip(start)
                             .Take(offset)
                             .ToList();
        }

        /// <summary>
        /// The incoming object is changed: when a stored cinema shares its link, it takes that Id
        /// and replaces the stored document, so no second document with the same link is inserted.
        /// </summary>
        public override void Add(Cinema cinema)
        {
            var toCompare = GetCinemaByUrl(cinema.Link);
            if (toCompare != null)
            {
                cinema.Id = toCompare.Id;
                this.Update(cinema);

                return;
            }

            base.Add(cinema);
        }

        /// <summary>
        /// Replaces the whole document matched by Id. If no document has that Id, nothing is
        /// inserted, because the driver does not upsert by default. Wait blocks the caller and
        /// rethrows failures wrapped in an AggregateException.
        /// </summary>
        public void Update(Cinema cinema)
        {
            var filter = Builders<Cinema>.Filter.Eq(s => s.Id, cinema.Id);

            Task waitTask = Db.GetCollection<Cinema>(CollectionName)
                                       .ReplaceOneAsync(filter, cinema);

            waitTask.Wait();
        }

        /// <summary>
        /// Comparison ignores case using the current culture; when several cinemas share the name,
        /// the latest ReleaseDate wins.
        /// </summary>
        public Cinema GetProjectedCinemaByName(string name)
        {
            return CinemaEntitiesCache.Instance
                        .OrderByDescending(a => a.ReleaseDate)
                        .FirstOrDefault(a => string.Equals(a.Name, name,
                                            StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Substring match after lowercasing both sides, so an empty name matches every cinema that
        /// has at least one extra name.
        /// </summary>
        public List<Cinema> GetCinemasByName(string name)
        {
            return CinemaEntitiesCache.Instance
                        .Where(a => a.ExtraNames.Any(b => b.ToLower().Contains(name.ToLower())))
                        .OrderByDescending(a => a.ReleaseDate).ToList();
        }


        /// <summary>
        /// Names must match exactly, case included.
        /// </summary>
        public List<Cinema> GetCinemasByNames(List<string> names)
        {
            return
                CinemaEntitiesCache.Instance
                                    .Where(a => names.Any(b => a.Name == b)).ToList();
        }

        public List<Cinema> GetCinemaByCategory(List<string> categories)
        {
            categories = categories.Select(a => a.ToLower().Trim()).ToList();
            return CinemaEntitiesCache.Instance
                .Where(a => a.Categories.Any(b => categories.Contains(b.Name.ToLower()))).ToList();

        }

        /// <summary>
        /// Each filter section passes every cinema when its input is empty, null or, for dates,
        /// both MinValue. For the Equal note operator, a Note of 3.5 keeps SpectatorNote values
        /// from 3.5 up to but not including 4, since Math.Truncate(4.5) is 4.
        /// </summary>
        public List<Cinema> GetMoviesByFilterArgs(List<string> categories,
                                        List<string> tags,
                                        DateTime startDate, DateTime endDate,
                                        List<string> participants,
                                        NoteArgumentEnity noteEntity,
                                        int start = 0, int offset = -1)
        {
            // Turning nulls into empty lists makes those sections pass-throughs rather than
            // throwing.
            categories = categories ?? new List<string>();
            participants = participants ?? new List<string>();
            tags = tags ?? new List<string>();

            // The -1 default becomes the collection's count so that Take returns every match; the
            // count comes from the collection, not the cache.
            if (offset == -1)
                offset = GetCollectionQuery().Count();

            // Tags are compared as given against lowercased stored tags, so callers pass them
            // lowercase, as GetSuggestedMovies does.
            categories = categories.Select(a => a.ToLower().Trim()).ToList();


            // Dates here include the time of day. If only one date is MinValue, the range still
            // applies, so a set start with a MinValue end matches nothing. The double negation in
            // the participants clause reduces to this: a participant matches when found among
            // actors, directors, producers or writers, ignoring case.
            var cinemas =
                CinemaEntitiesCache.Instance
                     .OrderByDescending(a => a.ReleaseDate)
                     .Where(a => 
                                 (
                                   (!categories.Any()) || (a.Categories.Any( b => categories.Any( c => b.Name.ToLower() == c)))
                                 )
                                 &&
                                 (
                                  (!tags.Any()) || (a.Tags != null && a.Tags.Any(b => tags.Any(c => b.ToLower() == c)))
                                 )
                                 &&
                                 (
                                  (startDate == DateTime.MinValue && endDate == DateTime.MinValue) ||
                                  (a.ReleaseDate >= startDate && a.ReleaseDate <= endDate)
                                 )
                                 && (
                                    (noteEntity == null) ||
                                    (
                                        (noteEntity.Operator == NoteOperatorEnum.Equal &&
                                         a.SpectatorNote >= noteEntity.Note &&
                                         a.SpectatorNote < Math.Truncate(noteEntity.Note + 1)) ||
                                        (noteEntity.Operator == NoteOperatorEnum.GreatThan && a.SpectatorNote > noteEntity.Note) ||
                                        (noteEntity.Operator == NoteOperatorEnum.LessThan && a.SpectatorNote < noteEntity.Note)
                                    ) 
                                 )
                                 &&
                                 (
                                    (!participants.Any()) ||
                                    (participants.Any(b => !(!a.Actors.Any(c => c.FullName.ToLower() == b.ToLower()) &&
                                                           !a.Directors.Any(c => c.FullName.ToLower() == b.ToLower()) &&
                                                           !a.Producers.Any(c => c.FullName.ToLower() == b.ToLower())
                                 ) || (a.Writers.Any(c => c.FullName.ToLower() == b.ToLower()))))
                                 )
                          )
                         .OrderByDescending(a => a.ReleaseDate)
                         .ThenByDescending(a => a.SeanceNumber)
                         .Skip(start)
                         .Take(offset)
                         .ToList();

            // Fills a missing Photo from the first entry of Photos on the returned objects.
            cinemas.ForEach(cinema =>
            {
                if ((Utility.IsNullOrEmpty(cinema.Photo)) &&
                    (cinema.Photos.Any()))
                {
                    cinema.Photo = cinema.Photos[0].Image;
                }
            });

            // Enumerable ordering is stable, so cinemas with equal release dates keep their
            // SeanceNumber order from the query above.
            return cinemas.OrderByDescending(a => a.ReleaseDate).ToList();
        }

        /// <summary>
        /// Creates the user's liked lists when they are null, which changes the passed user. The
        /// full filtered set, taken with 0 and -1, goes to the factory. Paging is applied only
        /// after keeping items that have a promotional photo and were already projected.
        /// </summary>
        public List<Cinema> GetSuggestedMovies(UserConversations user, DateTime startDate, DateTime endDate,
                        List<string> participants, NoteArgumentEnity noteEntity,
                                        int start = 0, int offset = -1)
        {
            if (offset == -1)
                offset = GetCollectionQuery().Count();

            if (user.CategoriesLikedForMovies == null)
                user.CategoriesLikedForMovies = new ElementsSystemLiked();

            var categoriesLiked = user.CategoriesLikedForMovies.Elements;

            if (user.TagsLikedForMovies == null)
                user.TagsLikedForMovies = new ElementsSystemLiked();

            var tagsLiked = user.TagsLikedForMovies.Elements;

            var suggestedArgs = new MoviesToSuggestArgs(
                    new MoviesRepository(
                        GetMoviesByFilterArgs(categoriesLiked?.Select(a => a.Name.ToLower()).ToList(),
                                              tagsLiked?.Select(a => a.Name.ToLower()).ToList(),
                                                startDate,
                                                endDate,
                                                participants,
                                               noteEntity, 0, -1).ToList<IMovieSuggestable>()
                    )
                    , user
                );

            var factory = new MoviesToSuggestFactory(suggestedArgs);

            factory.Build();

            return
                    factory.OutPutMovies
                    .Items
                    .Where(a => a.HasPromotionalPhoto() && a.AreadyProjected())
                    .Skip(start)
                    .Take(offset)
                    .Select(a => a as Cinema)
                    .ToList();
        }

        /// <summary>
        /// Tags are deduplicated ignoring case. Update runs even when the tag was already present;
        /// an unknown link does nothing.
        /// </summary>
        public void AddMovieTag(string movieUrl, string tag)
        {
            var cinema = GetCollectionQuery()
                                .SingleOrDefault(a => a.Link == movieUrl);

            if (cinema == null)
                return;

            if (cinema.Tags == null)
                cinema.Tags = new List<string>();

            if (cinema.Tags.All(a => a.ToLower() != tag.ToLower()))
            {
                cinema.Tags.Add(tag);
            }

            this.Update(cinema);
        }

        public void RemoveMovieTag(string movieUrl, string tag)
        {
            var cinema = GetCollectionQuery()
                                .SingleOrDefault(a => a.Link == movieUrl);

            if (cinema?.Tags == null)
                return;

            // Removal is exact and case-sensitive and removes only the first occurrence. Update
            // still runs when nothing was removed.
            cinema.Tags.Remove(tag);

            this.Update(cinema);
        }

        /// <summary>
        /// Keeps cinemas whose Tags is not null; no ordering is applied, so the page follows cache
        /// order.
        /// </summary>
        public List<Cinema> GetMoviesByLessTags(int start, int offset)
        {
            return CinemaEntitiesCache.Instance
                                .AsEnumerable()
                                .Where(a => a.Tags != null)
                                .Skip(start)
                                .Take(offset)
                                .ToList();
        }

        /// <summary>
        /// Matches come from GetItems and are deleted one at a time, each blocking until done.
        /// </summary>
        public void DeleteCinemasByUrls(List<string> urls)
        {
            var cinemas = GetItems().Where(a => urls.Any(b => b == a.Link)).ToList();

            if (!cinemas.Any())
                return;

            cinemas.ForEach(DeleteCinema);
        }

        public void DeleteCinema(Cinema cinema)
        {
            // Deletes by Id only, regardless of the other fields of the passed object.
            var deleteTask = Db.GetCollection<Cinema>(CollectionName)
                .DeleteOneAsync(Builders<Cinema>.Filter.Eq(s => s.Id, cinema.Id));

            deleteTask.Wait();
        }

    }
}
