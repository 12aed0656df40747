/*
 * Declares IEventCollectionFactory, an interface that has no members of its own.
 */
namespace Common.CineData.Interface
{
    public interface IEventCollectionFactory
    {
    }
}
