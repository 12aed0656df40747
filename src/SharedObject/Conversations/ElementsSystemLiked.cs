/*
 * Holds a user's named liked elements together with the update date and last-asked element
 * inherited from ElementsSystemLikedBase. The ask predicates read those two inherited values,
 * while the query methods filter Elements by degree and return names only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]  
    public class ElementsSystemLiked : ElementsSystemLikedBase, IElementsSystemLiked, IRelaunchableElement
    {
        public ElementsSystemLiked() { Elements = new List<ElementLiked>(); }
        /// <summary>
        /// Parent carries IgnoreDataMember, so it is not serialized and is not restored from
        /// serialized data.
        /// </summary>
        public ElementsSystemLiked(UserConversations parent):this() { Parent = parent; }
        [IgnoreDataMember]
        public UserConversations Parent { get; set; }
        [DataMember]
        public List<ElementLiked> Elements { get; set; }
        [DataMember]
        public int IterationRevival { get; set; }

        public bool AreadyAsked()
        {
            return !string.IsNullOrEmpty(LastAskedElement);
        }

        public bool CanAskIt()
        {
            // A LastAskedElement of "end" counts as already asked by AreadyAsked but not as
            // askable here.
            return !string.IsNullOrEmpty(LastAskedElement) && LastAskedElement != "end";
        }

        public bool ToRePushAsk()
        {
            // True only when UpdateDate has been set, more than three whole days have passed, and
            // CanAskIt holds; TimeSpan.Days truncates, so 3 days 23 hours gives 3 and still
            // returns false.
            return UpdateDate != DateTime.MinValue && (DateTime.Now - UpdateDate).Days > 3 && CanAskIt();
        }

        public List<string> GetElements(int degree, List<string> tagsToRemoves = null)
        {
            var element = Elements.Where(a => a.HasThisDegree(degree));
            // Names in tagsToRemoves are dropped by exact, case-sensitive comparison: degree 2
            // with A(2), B(2), C(1) and tagsToRemoves [B] yields [A].
            return tagsToRemoves != null
                ? element.Where(a => tagsToRemoves.All(b => b != a.Name)).Select(a => a.Name).ToList()
                : element.Select(a => a.Name).ToList();
        }

        public List<string> GetElements(List<int> degrees)
        {
            // Each element appears at most once, in Elements order rather than degrees order.
            return Elements.Where(a => degrees.Any(b => a.HasThisDegree(b))).Select(a => a.Name).ToList();
        }

        public bool HasElements(int degree)
        {
            return Elements.Any(a => a.HasThisDegree(degree));
        }
    }
}
