/*
 * Maps each compiler type to a constructor delegate, so Get builds a new compiler for each call
 * with the given args. The single shared instance is created eagerly.
 */
using System;
using System.Collections.Generic;

namespace Common.Suggestions.Movies.Compiler
{
    public class MoviesToSuggestCompilerFabric : Dictionary<MoviesToSuggestCompilerType, Func<MoviesToSuggestArgs, MoviesToSuggestCompiler>>
    {
        private MoviesToSuggestCompilerFabric()
        {
            Add(MoviesToSuggestCompilerType.ByTags, args => new MoviesByTagsToSuggestCompiler(args));
            Add(MoviesToSuggestCompilerType.ByFavoritesActors, args => new MoviesByFavoritesActorToSuggestCompiler(args));
        }

        public MoviesToSuggestCompiler Get(MoviesToSuggestCompilerType type, MoviesToSuggestArgs args)
        {            
           // A type with no entry in the map makes the dictionary indexer throw
           // KeyNotFoundException.
           return base[type].Invoke(args);
        }

        public static MoviesToSuggestCompilerFabric Instance { get; } = new MoviesToSuggestCompilerFabric();
    }
}
