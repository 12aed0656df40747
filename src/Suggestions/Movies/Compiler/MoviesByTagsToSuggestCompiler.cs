using System.Linq;
using MoreLinq;

namespace Common.Suggestions.Movies.Compiler
{
    public class MoviesByTagsToSuggestCompiler:MoviesToSuggestCompiler
    {
        public MoviesByTagsToSuggestCompiler(MoviesToSuggestArgs args) : base(args) { }

        /// <summary>
        /// Each route step appends its picks and removes them from the input, so later steps and
        /// the final remainder never repeat a link.
        /// </summary>
        public override MoviesToSuggestCompiler Compute()
        {
            var tagsToDiscreditFactory = new TagsToDiscreditFactory(Args);
            tagsToDiscreditFactory.Build();
            var cycle = new RouteCycleFactory(Args.User, Args.InputMovies.Items.Count);
            cycle.Build();
            // With no route, the output starts empty and gets the movies themselves below.
            if (cycle.HasRoute())
            {
                cycle.RouteCycle.GetElements().ForEach(element =>
                {
                  var builder =  new MoviesSuggestorByDegreeBuilder(
                        Args.InputMovies,
                        Args.User,
                        tagsToDiscreditFactory.Tags,
                        element.TagDegree,
                        element.MoviesCount);
                    builder.Compute();
                    if (OutPutMovies == null)
                        OutPutMovies = builder.OutPutMovies;
                    else
                        OutPutMovies.Items.AddRange(builder.OutPutMovies.Items);
                    // Removal uses the link, not the reference, so the same movie loaded twice is
                    // also dropped.
                    Args.InputMovies.Items.RemoveAll(a => OutPutMovies.Items.Any(b=>a.Link==b.Link));
                });
            }

            // Movies that no step picked keep their input order behind the suggested ones.
            if (OutPutMovies == null) OutPutMovies = new MoviesRepository();
            OutPutMovies.Items.AddRange(Args.InputMovies.Items);
            return base.Compute();
        }

        /// <summary>
        /// Overwrites every fifth slot with the injected movies in order. With 12 movies and 3
        /// injected, slots 5 and 10 get the first two and the third is unused. Then each link is
        /// kept once, at its first place.
        /// </summary>
        public override MoviesToSuggestCompiler Inject(MoviesToSuggestCompiler injectable)
        {
            if (!injectable.HasOutPutMovies()) return this;
            var skip = 0;
            OutPutMovies.Items.Select((m, i) => new { m, i })
                  .ToList()
                  .ForEach(item =>
                  {
                      if (item.i > 0 && item.i % 5 == 0 && skip < injectable.OutPutMovies.Items.Count)
                      {
                          OutPutMovies.ReplaceMovie(item.i, injectable.OutPutMovies.Items.ElementAt(skip));

                          skip++;
                      }
                  });
            OutPutMovies.Items = OutPutMovies.Items.DistinctBy(a => a.Link).ToList();

            return base.Inject(injectable);
        }
    }
}
