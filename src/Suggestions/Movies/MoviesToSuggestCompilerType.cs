/*
 * Chooses suggesting by tags or by favorite actors; it carries no data contract attributes.
 */
namespace Common.Suggestions.Movies
{
    public enum MoviesToSuggestCompilerType
    {
        ByTags,
        ByFavoritesActors
    }
}
