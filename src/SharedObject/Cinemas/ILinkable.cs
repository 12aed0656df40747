/*
 * Contract for objects that can produce their link string.
 */
namespace Common.SharedObject.Cinemas
{
    public interface ILinkable
    {
        string GetLink();
    }
}
