/*
 * Seeds five movies, refreshes the repository caches, stores a user who likes two tags, then
 * prints that user's suggestions and the results of a name search. The search at the end only sees
 * what RepositoryUpdater.Update loaded, so the seeding and that call must come first.
 */
using System;
using System.Linq;
using Common.Datas;
using Common.Repository;
using Common.Search;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

// Stores a few movies and a user who likes some tags, then asks for the user's suggestions and
// searches by name. Start the MongoDB stand-in first (see the README).
var movies = new[]
{
    ("Dune", "Science-fiction", "desert", 21),
    ("Heat", "Policier", "braquage", 28),
    ("Alien", "Science-fiction", "espace", 35),
    ("Le Cercle rouge", "Policier", "braquage", 42),
    ("La Grande Vadrouille", "Comédie", "guerre", 49)
};
foreach (var (name, category, tag, daysAgo) in movies)
{
    // Each link is the lowered name with spaces turned into dashes, so "Le Cercle rouge" gets
    // "movies/le-cercle-rouge" and the photo "movies/le-cercle-rouge.jpg". daysAgo spreads the
    // release dates from three to seven weeks back.
    var movie = new Cinema { Name = name, Link = $"movies/{name.ToLower().Replace(' ', '-')}", ReleaseDate = DateTime.Now.AddDays(-daysAgo), SpectatorNote = 4 };
    movie.ExtraNames.Add(name);
    movie.Photos.Add(new Photo { Image = $"{movie.Link}.jpg" });
    movie.Categories.Add(new CategoryBase { Name = category });
    movie.Tags.Add(tag);
    MongoContext.Instance.CinemaFactory.Add(movie);
}
RepositoryUpdater.Update();

var user = new UserConversations(Guid.NewGuid().ToString(), ProviderConversationType.Skype) { Name = "Camille" };
// The liked tags match Heat and Le Cercle rouge (braquage) and Alien (espace).
user.TagsLikedForMovies.Elements.Add(new ElementLiked { Name = "braquage", Degree = 5 });
user.TagsLikedForMovies.Elements.Add(new ElementLiked { Name = "espace", Degree = 4 });
MongoContext.Instance.UserConversationFactory.Add(user);

Console.WriteLine($"Suggestions for {user.GetName()}:");
foreach (var movie in MongoContext.Instance.CinemaFactory.GetSuggestedMovies(user, DateTime.MinValue, DateTime.MinValue, null, null, 0, 10))
    Console.WriteLine($"  {movie.Name} ({string.Join(", ", movie.Tags)})");

Console.WriteLine("Search \"dune\":");
foreach (var result in new Searcher("dune").Search().GetResults())
    Console.WriteLine($"  {result.GetName()} - {result.GetLink()}");
