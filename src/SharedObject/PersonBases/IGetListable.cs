/*
 * Declares IGetListable, an interface that has no members of its own.
 */
namespace Common.SharedObject.PersonBases
{
    public interface IGetListable
    {
    }
}
