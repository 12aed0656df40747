/*
 * Declares Contribution, a class that has no members of its own.
 */
namespace Common.SharedObject.ESeries
{
    public class Contribution
    {
    }
}
