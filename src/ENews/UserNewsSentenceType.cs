/*
 * Kind of subject a user news sentence refers to: movie, cinema actor or tag.
 */
namespace Common.ENews
{
    public enum UserNewsSentenceType
    {
        Movie,
        CinemaActor,
        Tag
    }

   
}
