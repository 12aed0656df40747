/*
 * Identified collection of MoviesToSuggestItem entries with ToCompute and LockCompile hooks around
 * its computation.
 */
using System.Collections.Generic;

namespace Common.SharedObject
{
    public interface IMoviesToSuggest
    {
        string Id { get; set; }

        bool ToCompute();


        void LockCompile();


        List<MoviesToSuggestItem> Items { get; set; }
    }



}
