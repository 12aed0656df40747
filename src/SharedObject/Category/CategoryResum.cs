/*
 * Extends CategoryBase with a serialized count of elements and prints itself as name and count.
 */
using System;
using System.Runtime.Serialization;
namespace Common.SharedObject.Category
{
    [Serializable]
    [DataContract]
    public class CategoryResum : CategoryBase
    {
        [DataMember]
        public Int64 ElementsNumber { get; set; }

        public override string ToString()
        {
            // Example: name "Drame" with 12 elements gives "Drame - 12".
            return string.Format("{0} - {1}", Name, ElementsNumber);

        }

    }

}
