/*
 * Counts the CategoryResum documents in its collection by reading them through the base class's
 * collection query.
 */
using Common.Datas.CollectionFactories;
using Common.SharedObject.Category;
using MongoDB.Driver;

namespace Common.CineData.CollectionFactory
{
	public class CategoryResumCollectionFactory : CollectionFactory<CategoryResum>
	{
		public CategoryResumCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
		{
		}

		public long GetCategoriesCount()
		{
			// Every document is loaded into memory before it is counted.
			var list = GetCollectionQuery().ToList();
			return list.Count;
		}
	}
}
