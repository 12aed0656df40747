/*
 * Base for movie suggestion steps. Compute fills OutPutMovies and Inject merges another step's
 * output, and both return this so calls can be chained. The base versions change nothing.
 */
using System.Linq;

namespace Common.Suggestions.Movies.Compiler
{
    public abstract class MoviesToSuggestCompiler
    {
        public IMoviesRepository OutPutMovies { get; protected set; }
        public MoviesToSuggestArgs Args;

        protected MoviesToSuggestCompiler(MoviesToSuggestArgs args)
        {
            Args = args;
        }

        public virtual MoviesToSuggestCompiler Compute()
        {
            
            return this;
        }

        public virtual MoviesToSuggestCompiler Inject(MoviesToSuggestCompiler injectable)
        {
            return this;
        }

        public virtual bool HasOutPutMovies()
        {
            // False both when OutPutMovies was never set and when it holds no items.
            return OutPutMovies != null && OutPutMovies.Items.Any();
        }
    }
}
