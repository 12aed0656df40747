/*
 * Contract for a set of liked strings grouped by integer degree, read one degree or several at
 * once.
 */
using System.Collections.Generic;

namespace Common.SharedObject.Conversations
{
   public interface IElementsSystemLiked 
    {
        bool HasElements(int degree);

        /// <summary>
        /// tagsToRemoves defaults to null, so callers may leave it out.
        /// </summary>
        List<string> GetElements(int degree, List<string> tagsToRemoves = null);
        List<string> GetElements(List<int> degree);
    }
}
