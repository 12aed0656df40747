/*
 * Classifies a sentence as excellent, just good, bad or none by matching it against regex
 * patterns. The patterns come from three files in the configured critics directory and are loaded
 * once, when the single instance is created. The lists are checked in that order, and the first
 * list with any match decides.
 */
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Common.SharedObject.Critics;
using Evrifen.Service.Utilities;

namespace Common.FilesMapper
{
    public class FilesOpinionMapper
    {
        private static FilesOpinionMapper instance = null;
        private FilesOpinionMapper()
        {
            ExcellentOpinionExpressions = GetOpinionExpressions(FileMapperFileNames.MovieExcellent);
            JustGoodOpinionExpressions = GetOpinionExpressions(FileMapperFileNames.MovieJustGood);
            BadOpinionExpressions = GetOpinionExpressions(FileMapperFileNames.MovieBad);
        }
        public static FilesOpinionMapper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FilesOpinionMapper();
                }
                return instance;
            }
        }

        public List<string> ExcellentOpinionExpressions { get; private set; }
        public List<string> JustGoodOpinionExpressions { get; private set; }
        public List<string> BadOpinionExpressions { get; private set; }

        /// <summary>
        /// Read when the type initializes, so it is set before the constructor loads files from it.
        /// </summary>
        private static readonly string Directory = ConfigurationManager.AppSettings["critics-data-directory"];

        public MovieOpinionEnum GetOpinion(string sentence)
        {
           // Each line is lowercased and cut at the first "//", keeping what comes before it. It
           // is then trimmed and used as a regex against the lowercased sentence: "génial // note"
           // becomes "génial". A pattern that ends up empty matches every sentence. An invalid
           // pattern throws ArgumentException, and a null sentence throws.
           if ( ExcellentOpinionExpressions.Select(a=>a.ToLower()).Any(b=>Regex.IsMatch(sentence.ToLower(),b.Split(new []{"//"},System.StringSplitOptions.None)[0].Trim()))) return MovieOpinionEnum.Excellent;
           else if (JustGoodOpinionExpressions.Select(a => a.ToLower()).Any(b => Regex.IsMatch(sentence.ToLower(), b.Split(new[] { "//" }, System.StringSplitOptions.None)[0].Trim()))) return MovieOpinionEnum.JustGood;
           else if (BadOpinionExpressions.Select(a => a.ToLower()).Any(b => Regex.IsMatch(sentence.ToLower(), b.Split(new[] { "//" }, System.StringSplitOptions.None)[0].Trim()))) return MovieOpinionEnum.Bad;
           else return MovieOpinionEnum.None;
        }

        private List<string> GetOpinionExpressions(string filename)
        {
            var file = Path.Combine(Directory, filename);
            // A missing file gives an empty list, so that category can never match.
            if (!File.Exists(file)) return new List<string>();

            // Read with Encoding.Default, the system's default encoding. Lines are trimmed and
            // passed through RemoveBlankSpace before being stored.
            return File.ReadAllLines(file, Encoding.Default).Select(a => a.Trim().RemoveBlankSpace()).ToList();
        }
    }
}
