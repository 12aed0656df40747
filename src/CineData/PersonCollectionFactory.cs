/*
 * Reads and writes Person documents and searches text for known person names. AddPerson uses the
 * Link URL as the natural key: it reuses the stored Id and replaces the document when the link
 * exists, otherwise it inserts. The name lookups differ in source and casing. Some read the
 * database, while GetPersonsbyName and PersonFinderFromText read the in-memory
 * PersonBaseEntitiesCache through MongoContext. Update and Delete block until the database call
 * finishes.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.Datas.CollectionFactories;
using Common.Repository;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using MoreLinq;

namespace Common.CineData
{
    public class PersonCollectionFactory : CollectionFactory<Person>
	{
        public PersonCollectionFactory(MongoDatabaseBase db, string collectionName)
            : base(db, collectionName)
		{
			
        }

        public void AddPerson(Person person)
        {
            var item = GetPersonByUrl(person.Link);
            if (item != null)
            {
                person.Id = item.Id;
                Update(person);
            }
            else Add(person);
        }

        public Person GetPersonByUrl(string link)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.Link == link);
        }

        public Person GetPersonByName(string name)
        {
            // Only the argument is trimmed. A stored FullName with surrounding spaces will not
            // match.
            return GetCollectionQuery().SingleOrDefault(a => a.FullName.ToLower() == name.ToLower().Trim());
        }

        public List<PersonBase> GetPersonsbyName(string name)
        {
            // This reads from the cache, not the database. The stored name is lowercased but the
            // argument is not, so callers must pass a lowercase name.
            return GetPersonBases().Where(a => !a.FullName.IsNullOrEmpty() && a.FullName.ToLower() == name).ToList();
        }

        public List<Person> GetPersonsByNames(List<string> names)
        {
            // The match is exact and case-sensitive against the full item list from the base
            // class.
            return GetItems().Where(a => names.Any(b => a.FullName == b)).ToList();
        }

        public List<Person> GetPersons(int start, int offset)
        {
            return GetCollectionQuery().Skip(start).Take(offset).ToList();
        }

        public List<Person> GetPersonsWithoutPhoto(int start, int offset)
        {
            // The photo filter runs on the query. The filmography filter, ordering and paging run
            // in memory after ToList. For example, start 0 and offset 10 return the ten matching
            // persons with the most films.
            return
                GetCollectionQuery()
                    .Where(a => a.Photo == null || (a.PromotionalPhotos != null && a.PromotionalPhotos.Count < 4))
                    .ToList()
                    .Where(a => a.Filmography != null)
                    .OrderByDescending(a => a.Filmography.Count)
                    .Skip(start)
                    .Take(offset)
                    .ToList();
        }

        public List<PersonBase> GetPersonBases()
        {
            return PersonBaseEntitiesCache.Instance.ToList();
        }


        public void Update(Person person)
        {
            var filter = Builders<Person>.Filter.Eq(s => s.Id, person.Id);
            var task = Db.GetCollection<Person>(CollectionName).ReplaceOneAsync(filter, person);
            task.Wait();
        }

        public void Delete(Person person)
        {
            var task = Db.GetCollection<Person>(CollectionName).DeleteOneAsync(Builders<Person>.Filter.Eq(s => s.Id, person.Id));
            task.Wait();
        }

    }

    /// <summary>
    /// Collects every cached person whose full name appears inside a text, ignoring case.
    /// </summary>
    public class PersonFinderFromText
    {
        private readonly string _text;
        public List<PersonBase> Persons { get; }

        private PersonFinderFromText()
        {
            Persons = new List<PersonBase>();
        }

        public PersonFinderFromText(string text) : this()
        {
            _text = text;
        }

        /// <summary>
        /// This is a plain substring test, so "Ann Lee" also matches inside "Joann Leeds". Calling
        /// Find twice adds the same persons again. It returns this so it can be chained after the
        /// constructor.
        /// </summary>
        public PersonFinderFromText Find()
        {
            MongoContext.Instance.PersonFactory.GetPersonBases().Where(a => !a.FullName.IsNullOrEmpty()).ForEach(person =>
            {
                if (_text.ToLower().Contains(person.FullName.ToLower())) Persons.Add(person);
            });
            return this;
        }
    }
}
