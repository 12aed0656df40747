/*
 * Contract for a liked element that has a name and can be checked against a degree.
 */
namespace Common.SharedObject.Conversations
{
    public interface IElementLiked
    {
        bool HasThisDegree(int degree);

        string GetName();
    }
}
