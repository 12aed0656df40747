/*
 * Pairs a note with a comparison operator, and ToString gives a compact text form of that pair.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable, DataContract]
    public class NoteArgumentEnity
    {
        [DataMember]
        public double Note {
            get; set;
        }

        [DataMember]
        public NoteOperatorEnum Operator
        {
            get; set;
        }

        /// <summary>
        /// Produces "note_operator". For example, 3.5 and an operator give "3.5_" followed by the
        /// enum member name. The number is formatted with the current culture, so a French culture
        /// writes "3,5".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}_{1}", Note, Operator);
        }
    }
}
