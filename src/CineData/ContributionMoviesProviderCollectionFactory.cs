/*
 * Manages ContributionMoviesProvider documents, each holding named categories of movies. Most
 * writes follow one pattern: GetProvider loads the provider by name, the method changes its
 * Categories in memory, and Update writes the whole provider back by Id. If the provider or
 * category is not found, nothing is written. Provider names are matched ignoring case, but
 * category names are matched exactly, except in the extra-name methods. The read methods search
 * all providers to find tags and movies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories;
using Common.SharedObject;
using MongoDB.Driver;
using MoreLinq;

namespace Common.CineData
{
	public class ContributionMoviesProviderCollectionFactory : CollectionFactory<ContributionMoviesProvider>
	{
        public ContributionMoviesProviderCollectionFactory(MongoDatabaseBase db, string collectionName)
            : base(db, collectionName)
		{
        }

		public ContributionMoviesProvider GetProvider(string name)
		{
			// Both sides are lowercased, so "Netflix" and "netflix" match. SingleOrDefault returns
			// null when there is no match and throws when two providers differ only by case.
			return GetCollectionQuery().SingleOrDefault(a => a.Name.ToLower() == name.ToLower());
		}

		public void Update(ContributionMoviesProvider provider)
		{
            // The stored document is replaced as a whole, and the call blocks until the write
            // finishes.
            var filter = Builders<ContributionMoviesProvider>.Filter.Eq(s => s.Id, provider.Id);
            var task = Db.GetCollection<ContributionMoviesProvider>(CollectionName).ReplaceOneAsync(filter, provider);
            task.Wait();
		}

		/// <summary>
		/// The category is returned in every case, but it gets a new Guid Id only when the provider
		/// exists and has no category with the same exact name.
		/// </summary>
		public ContributionMoviesCategory AddCategory(string name, ContributionMoviesCategory category)
		{
			var provider = GetProvider(name);
			if (provider != null)
			{

				if (provider.Categories.All(a => a.Name != category.Name))
				{
					category.Id = Guid.NewGuid();
					provider.Categories.Add(category);
					Update(provider);
				}
			}
			return category;
		}

		public void UpdateCategory(string providerName, ContributionMoviesCategory category)
		{
            // A null or empty movie list returns before any lookup, so it can never clear a stored
            // category.
            if (category.Movies == null || !category.Movies.Any()) return;

			var provider = GetProvider(providerName);
            if (provider != null)
            {
                // This throws if two categories share the name. The replacement is the passed
                // object with its own Id, not the stored one's.
                var find = provider.Categories.SingleOrDefault(a => a.Name == category.Name);
                if (find != null)
                {
                    if (provider.Categories.Any(a => a.Name == category.Name))
                    {
                        provider.Categories.RemoveWhere(a=>a.Name == category.Name);
                        provider.Categories.Add(category);
                        Update(provider);
                    }
                }
            }
		}

		public void DeleteCategory(string providerName, string categoryName)
		{
			var provider = GetProvider(providerName);
			if (provider != null)
			{
				// The category name is matched exactly, and a duplicate name makes SingleOrDefault
				// throw.
				var item =provider.Categories.SingleOrDefault(a => a.Name == categoryName);
				if (item != null)
				{
					provider.Categories.Remove(
						item
						);
					Update(provider);
				}
			}
		}

		public List<ContributionMoviesItem> GetMovies(Guid categoryId)
		{
			// This finds the one provider that holds the category Id. It returns null if no
			// provider or no category matches.
			var provider = GetCollectionQuery().SingleOrDefault(a=>a.Categories.Any(b=>b.Id == categoryId));
			if (provider == null) return null;
			var category = provider.Categories.SingleOrDefault(a => a.Id == categoryId);
            return category != null ? category.Movies : null;
		}

		/// <summary>
		/// This scans every provider and category. A category's name becomes a tag when it holds a
		/// movie whose name matches ignoring case and whose year is equal. Repeated tags are
		/// removed at the end.
		/// </summary>
		public List<string> GetTagsByProviders(string movieName, string year)
		{
            var tags = new List<string>();
			GetCollectionQuery().ForEach(contributor =>
			{
                contributor.Categories.AsParallel().ForEach(category =>
				{
				    if (category.Movies != null && category.Movies.Any(a =>a.Name.ToLower() == movieName.ToLower()
                        && a.Year == year)) tags.Add(category.Name);
				});
			});
		    return tags.Distinct().ToList();
		}

	    public void AddExtraNameToCategory(string contributorName, string categoryName, string extraName)
	    {
            var provider = GetProvider(contributorName);
            if (provider != null)
            {
                // Unlike the other category methods, this one matches the category name ignoring
                // case.
                var category = provider.Categories.SingleOrDefault(a => a.Name.ToLower() == categoryName.ToLower());
                if (category != null)
                {
                    // A category stored without extra names gets an empty list here, so the
                    // duplicate check and Add below can work.
                    if (category.ExtraNames == null) category.ExtraNames = new List<string>();
                    if (category.ExtraNames.All(a=>a != extraName))
                    {
                        category.ExtraNames.Add(extraName);
                        // The category belongs to the provider, so the provider is saved as it is,
                        // also for a category without movies.
                        Update(provider);
                    }
                }
            }
	    }

        public void RemoveExtraNameFromeCategory(string contributorName, string categoryName, string extraName)
        {
            var provider = GetProvider(contributorName);
            if (provider != null)
            {
                var category = provider.Categories.SingleOrDefault(a => a.Name.ToLower() == categoryName.ToLower());
                if (category != null)
                {
                    // Every occurrence of extraName is removed, not just the first; a null list
                    // stays null.
                    category.ExtraNames = category.ExtraNames?.Where(a => a != extraName).ToList();
                    Update(provider);
                }
            }
        }

	    /// <summary>
	    /// This joins the distinct lowercased category names of all providers with commas. For
	    /// example, "Drama", "drama" and "Horror" give "drama,horror". If there are no categories,
	    /// Aggregate has no seed and throws.
	    /// </summary>
	    public string GetTagsByProviders()
	    {
            return GetCollectionQuery().SelectMany(a => a.Categories).Select(a=>a.Name.ToLower()).DistinctBy(s => s).Aggregate((a, b) => a + "," + b);
	    }
	}

}
