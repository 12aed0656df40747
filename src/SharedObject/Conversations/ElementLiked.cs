/*
 * A named liked element with an image, adding degree matching and name access to the base fields.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class ElementLiked : ElementBaseLiked, IElementLiked
    {
        [DataMember]
        public string Name{ get; set; }

        [DataMember]
        public string Image { get; set; }

        /// <summary>
        /// Exact equality only; GetElements and HasElements in ElementsSystemLiked filter through
        /// this check.
        /// </summary>
        public bool HasThisDegree(int degree)
        {
            return Degree == degree;
        }

        public string GetName()
        {
            return Name;
        }
    }


}
