/*
 * Two classes marked for both data-contract and MongoDB serialisation, with Id stored as the
 * document's BSON _id; the derived class adds FirstName.
 */
using System.Runtime.Serialization;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Common
{
	[DataContract]
	public class TestClassSerialisation
	{
		[DataMember]
		public string Name { get; set; }

		[BsonId]
		[DataMember]
		public ObjectId Id { get; set; }
	}

	[DataContract]
	public class TestClassConret : TestClassSerialisation, System.IComparable
	{
		[DataMember]
		public string FirstName { get; set; }

		public int CompareTo(object obj)
		{
			throw new System.NotImplementedException();
		}
	}
}
