/*
 * Declares ICacheProvider, an interface that has no members of its own.
 */
namespace Evrifen.Repository.Cache
{
    public interface ICacheProvider
    {
    }
}
