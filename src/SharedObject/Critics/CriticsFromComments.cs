/*
 * Holds a list of critics comments that starts empty when the object is created.
 */
using System.Collections.Generic;

namespace Common.SharedObject.Critics
{
    public partial class CriticsFromComments
    {
        public List<CriticsComment> CriticsComments { get; set; }

        public CriticsFromComments()
        {
            CriticsComments = new List<CriticsComment>();
        }
    }
}
