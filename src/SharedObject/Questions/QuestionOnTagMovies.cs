/*
 * Question subtype that adds a list of Cinema samples, which starts empty on construction.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;

namespace Common.SharedObject.Questions
{
    [DataContract]
    public class QuestionOnTagMovies : Question
    {
        public QuestionOnTagMovies()
        {
            Samples = new List<Cinema>();
        }

        [DataMember]
        public List<Cinema> Samples { get; set; }
    }
}
