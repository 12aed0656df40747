/*
 * Event type whose GetEventCollectionType override returns the IEventCollectionFactory interface
 * type.
 */
using System.Runtime.Serialization;
using System;
using Common.CineData.Interface;

namespace Common.SharedObject.Evenement
{
    [DataContract(Namespace = "")]
    public class Search : EventParent
    {
        #region

        public override Type GetEventCollectionType()
        {
            return typeof(IEventCollectionFactory);
        }

        #endregion
    }
}
