using Common.SharedObject;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Common.Datas.CollectionFactories.Cinemas
{
    public static class KeyFormer
    {

        public static string GetKeyByUrls(List<string> urls)
        {
            // Links are joined in the given order, so the same set in another order gives a
            // different key. An empty list throws from Aggregate.
            return $"cinemas_by_urls_{urls.Aggregate((a, b) => a + "_" + b)}";
        }

        /// <summary>
        /// Parts are concatenated with no separators between sections, each after its label, so a
        /// start date and an end date give different keys. Categories, tags and participants must
        /// not be null; empty lists throw nothing but add nothing.
        /// </summary>
        public static string GetKeyByFilterArgs(List<string> categories,
                                                         List<string> tags,
                                                         DateTime startDate, DateTime endDate,
                                                         List<string> participants,
                                                        NoteArgumentEnity noteEntity,
                                                        int start = 0, int offset = -1)
        {
            var strCategories = categories.Any() ? $"categories_{categories.Aggregate((a, b) => a + "_" + b)}" : string.Empty;

            var strTags = tags.Any() ? $"tags_{tags.Aggregate((a, b) => a + "_" + b)}" : string.Empty;

            // Invariant culture keeps keys stable across thread cultures; a MinValue date is left
            // out of the key.
            var strStartDate = startDate != DateTime.MinValue
                                    ? $"start_{startDate.Date.ToString(CultureInfo.InvariantCulture)}"
                                    : string.Empty;

            var strEndDate = endDate != DateTime.MinValue
                                    ? $"end_{endDate.Date.ToString(CultureInfo.InvariantCulture)}"
                                    : string.Empty;

            var strParticipants = participants.Any()
                                        ? $"participants_{participants.Aggregate((a, b) => a + "_" + b)}"
                                        : string.Empty;

            var noteStr = noteEntity?.ToString() ?? string.Empty;

            var rangeStr = $"range_{start}_{offset}";

            return
                 $"cinemas_by_filter_args_{strCategories}{strTags}{strStartDate}{strEndDate}{strParticipants}{noteStr}" +
                 $"{rangeStr}";
        }


        public static string GetKeyByArgs(DateTime minDate, DateTime maxDate, int start, int offset)
        {
            var minDateStr = minDate != DateTime.MinValue
                                    ? $"start_{minDate.Date.ToString(CultureInfo.InvariantCulture)}"
                                    : string.Empty;

            var maxDateStr = maxDate != DateTime.MinValue
                                    ? $"end_{maxDate.Date.ToString(CultureInfo.InvariantCulture)}"
                                    : string.Empty;

            var rangeStr = $"range_{start}_{offset}";

            // Shares the filter-args prefix and date labels with GetKeyByFilterArgs, so a filter
            // call on the same dates alone and this one with the same range give the same key,
            // "cinemas_by_filter_args_range_0_-1" for no dates, start 0 and offset -1.
            return $"cinemas_by_filter_args_{minDateStr}{maxDateStr}{rangeStr}";
        }

    }
}
