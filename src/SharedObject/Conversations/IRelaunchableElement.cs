/*
 * Contract for an element that reports whether its question should be pushed again.
 */
namespace Common.SharedObject.Conversations
{
    public interface IRelaunchableElement
    {
        bool ToRePushAsk();
    }
}
