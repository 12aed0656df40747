using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// Rating choices offered to the user; the order is best to worst only in part.
    /// </summary>
    [DataContract]
    public enum NoteOptionsChoiceType
    {
        [DataMember]
        Monumental,
        [DataMember]
        Excellent,
        [DataMember]
        ItGoes,
        [DataMember]
        Bad,
        [DataMember]
        Mediocre
    }
}
