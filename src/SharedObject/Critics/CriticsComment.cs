/*
 * Declares CriticsComment, a class that has no members of its own.
 */
namespace Common.SharedObject.Critics
{
    public class CriticsComment
    {
    }
}
