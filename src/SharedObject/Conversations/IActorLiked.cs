/*
 * Contract for anything liked that points to one Actor, exposed read only.
 */
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
   public interface IActorLiked
    {
        Actor Actor { get; }
    }
}
