/*
 * Declares RedisCacheProvider, which implements ICacheProvider and adds no members.
 */
namespace Evrifen.Repository.Cache
{
    public class RedisCacheProvider : ICacheProvider
    {
    }
}
