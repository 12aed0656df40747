/*
 * Contract for a conversation form whose session can be opened, closed and reset to a step, and
 * which may hold a parent request string.
 */
namespace Common.SharedObject.Conversations
{
    public interface IFormSessionable
    {
        void OpenSession();

        void CloseSession();

        bool ToOpenSession();

        bool IsInitializeSession();

        bool SessionIsOpen();

        bool ToCloseSession();

        bool HasParentRequest();

        void SetParentRequest(string parentRequest);

        string GetParentRequest();

        void ResetStepSession(int step = 0);
    }
}
