/*
 * Builds per-opinion summaries of the critiques a set of commentators wrote about one movie. The
 * public constructor stores the commentators and movie link, and chains to the private one so the
 * result object exists at once. SetUpCritics must then run to fill its excellent, just-good and
 * bad slots through GetOpinions. Each slot merges matching sentences case-insensitively into
 * counted items and gets a percentage measured against all commentators.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Critics
{
    public class CriticsFromCommentsFactory
    {
        private readonly IEnumerable<Commentator> _commentators;
        private readonly string _movieLink;

        public CriticsFromComments CriticsFromComments { get; private set; }

        private CriticsFromCommentsFactory()
        {
            CriticsFromComments = new CriticsFromComments();
        }

        public CriticsFromCommentsFactory(IEnumerable<Commentator> commentators, string movieLink) : this()
        {
            _commentators = commentators;
            _movieLink = movieLink;
        }

        public void SetUpCritics()
        {
            CriticsFromComments.ExcellentOpinionsOnMovie = GetOpinions(MovieOpinionEnum.Excellent);
            CriticsFromComments.JustGoodOpinionsOnMovie = GetOpinions(MovieOpinionEnum.JustGood);
            CriticsFromComments.BadOpinionsOnMovie = GetOpinions(MovieOpinionEnum.Bad);
        }

        /// <summary>
        /// Returns null when nobody matched, which also keeps an empty commentator list from
        /// reaching the division.
        /// </summary>
        private OpinionsOnMovie GetOpinions(MovieOpinionEnum movieOpinion)
        {
            OpinionsOnMovie opinions = null;
            var commentatorsOnThatMovie = _commentators.Where(a => a.Critics.Any(b => b.MovieLink == _movieLink && b.Opinion == movieOpinion)).ToList();
            if (commentatorsOnThatMovie.Any())
            {
                opinions = new OpinionsOnMovie
                {
                    Type = movieOpinion
                };
                commentatorsOnThatMovie.ForEach(commentator =>
                {
                    // SingleOrDefault throws if one commentator has two critiques with this link
                    // and opinion.
                    var critic = commentator.Critics.SingleOrDefault(a => a.MovieLink == _movieLink && a.Opinion == movieOpinion);
                    if (critic != null)
                    {
                        critic.Sentences.ForEach(sentence =>
                        {
                            // Merging ignores case: "Great" and "great" share one item whose count
                            // becomes 2, even when both come from the same commentator.
                            if (!opinions.Items.Any() || !opinions.Items.Any(b => b.Sentence.ToLower() == sentence.ToLower()))
                                opinions.Items.Add(new OpinionsOnMovieItem
                                {
                                    Sentence = sentence,
                                    NumberOfPerson = 1
                                });
                            else
                            {
                                var opinionsOnMovieItem = opinions.Items.SingleOrDefault(a => a.Sentence.ToLower() == sentence.ToLower());
                                if (opinionsOnMovieItem != null) opinionsOnMovieItem.NumberOfPerson = opinionsOnMovieItem.NumberOfPerson + 1;
                            }
                        });
                    }
                });

                // Counts sentences, not people, against every commentator. With 4 commentators,
                // where A writes Great and B writes great and Fun, the items are Great=2 and
                // Fun=1, giving 3 / 4 * 100 = 75.
                opinions.Poucentage = (double)opinions.Items.Sum(a => a.NumberOfPerson) /
                                                   _commentators.Count() * 100;
            }

            return opinions;
        }
    }
}
