/*
 * Lower-cases the query once. Search then appends the cinemas and then the persons whose name
 * matches it from Mongo into one list, which GetResults returns.
 */
using System.Collections.Generic;
using System.Linq;

namespace Common.Search
{
    public class Searcher
    {
        private readonly string _query;
        private  readonly List<SharedObject.Data> _results; 

        private Searcher()
        {          
            _results = new List<SharedObject.Data>();
        }

        public Searcher(string query) : this()
        {
            _query = query.ToLower();
        }

        /// <summary>
        /// Results only accumulate, so calling Search twice lists every match twice. It returns
        /// this so GetResults can be chained.
        /// </summary>
        public Searcher Search()
        {
            var cinemas = Datas.MongoContext.Instance.CinemaFactory.GetCinemasByName(_query);
            if (cinemas.Any()) _results.AddRange(cinemas);

            var persons = Datas.MongoContext.Instance.PersonFactory.GetPersonsbyName(_query);
            if (persons.Any()) _results.AddRange(persons);          

            return this;
        }

        public List<SharedObject.Data> GetResults()
        {
            return _results;
        }

    }
}
