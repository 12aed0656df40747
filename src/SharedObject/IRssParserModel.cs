/*
 * Contract for RSS parser models that report whether they passed validation.
 */
namespace Common.SharedObject
{
    public interface IRssParserModel
    {
        bool IsValidated();


    }
}
