/*
 * Extends IActorLiked with a read-only Pattern string.
 */
namespace Common.SharedObject.Conversations
{
    public interface IRoleLiked:IActorLiked
    {
        string Pattern { get; }
    }
}
