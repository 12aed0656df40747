/*
 * Serializable photo with link, image, size, date and type, compared by image.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class Photo : IEquatable<Photo>
    {
        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public string Image { get; set; }

        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public int Height { get; set; }

        [DataMember]
        public int Length { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public PhotoType Type { get; set; }

        /// <summary>
        /// Equal when it is the same object or the Image strings are identical, case-sensitive;
        /// Link, dimensions, Length, Date and Type do not matter.
        /// </summary>
        public bool Equals(Photo other)
        {
            if (other == null)
                return false;

            return ReferenceEquals(this, other) || string.Equals(Image, other.Image);
        }
    }
}
