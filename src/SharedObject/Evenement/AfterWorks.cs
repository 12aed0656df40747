/*
 * Event type whose GetEventCollectionType override returns the IEventCollectionFactory interface
 * type.
 */
using System;
using Common.CineData.Interface;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Evenement
{
    [BsonIgnoreExtraElements]
    public class AfterWorks : EventParent
    {
        #region

        public override Type GetEventCollectionType()
        {
            return typeof(IEventCollectionFactory);
        }


        #endregion
    }
}
