/*
 * Keeps projection rooms in MongoDB, with Name used as the key in practice. Adding skips a name
 * already stored, updating replaces the document with the same Name, and reads page through the
 * rooms, filter them by a name list or fetch one by name.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories;
using Common.SharedObject.Cinemas;
using MongoDB.Driver;

namespace Common.Data.CollectionFactory
{
    public class ProjectingRoomCollection:CollectionFactory<ProjectingRoom>
    {
        public ProjectingRoomCollection(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }

        public void AddProjectionRoom(ProjectingRoom room)
        {
            // Loads the whole collection into memory and adds the room only when no stored room
            // has the same Name. A duplicate name is ignored silently.
            if (GetCollectionQuery().ToList().All(a => a.Name != room.Name))
                Add(room);
        }
        public void UpdateProjectionRoom(ProjectingRoom room)
        {
            FilterDefinition<ProjectingRoom> filter = Builders<ProjectingRoom>.Filter.Eq(s => s.Name, room.Name);
            var replaceOneAsync = Db.GetCollection<ProjectingRoom>(CollectionName).ReplaceOneAsync(filter, room);
            replaceOneAsync.Wait();
        }

        public List<ProjectingRoom> GetRooms(int start,int offset)
        { 
            var list = GetCollectionQuery();
          // An offset of -1 returns every room and ignores start. Otherwise, start 10 and offset 5
          // give the 11th to 15th rooms in query order.
          return  offset == -1  ? list.ToList(): list
                .Skip(start)
                .Take(offset)
                .ToList();
        }

        public List<ProjectingRoom> GetRooms(List<string> names)
        {
            return GetCollectionQuery().Where(a =>   names.Contains(a.Name)).ToList();
        }
        /// <summary>
        /// Returns null when no room has the name and throws if two rooms share it.
        /// </summary>
        public ProjectingRoom GetRoom(string  name) { return GetCollectionQuery().SingleOrDefault(a => a.Name == name); }
    }
}
