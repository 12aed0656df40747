/*
 * Declares IAddableToUserElements, an interface that has no members of its own.
 */
namespace Common.SharedObject.Deserializers
{
    public interface IAddableToUserElements
    {
    }
}
