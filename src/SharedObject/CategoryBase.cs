/*
 * Describes a named, dated and linked category. It sorts by name through CompareTo and tests
 * equality by name through Equals.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class CategoryBase : Data, IComparable, IEquatable<CategoryBase>
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember] public string Description { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string Link { get; set; }

        /// <summary>
        /// Compares names ordinally: "Zed" sorts before "apple" because uppercase letters have
        /// lower code values. A null argument sorts this category after it, and any object that is
        /// not a CategoryBase throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;

            CategoryBase otherCategory = obj as CategoryBase;
            if (otherCategory != null)
                return String.Compare(this.Name, otherCategory.Name, StringComparison.Ordinal);
            throw new Exception("Exception occur when object try cast to CategoryResum.");
        }

        /// <summary>
        /// Two categories are equal when their Names are equal. Description, Date and Link are
        /// ignored.
        /// </summary>
        public bool Equals(CategoryBase other)
        {
            if (other == null) return false;
            if (Object.ReferenceEquals(this, other)) return true;

            return Name.Equals(other.Name);
        }
    }
}
