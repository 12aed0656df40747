/*
 * Declares IDeliverElement, an interface that has no members of its own.
 */
namespace Common.SharedObject.Cinemas
{
    public interface IDeliverElement
    {
    }
}
