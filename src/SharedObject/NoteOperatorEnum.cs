/*
 * Comparison used against a note: equal, greater than, or less than.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public enum NoteOperatorEnum
    {
        [EnumMember]
        Equal,
        [EnumMember]
        GreatThan,
        [EnumMember]
        LessThan
    }
}
