/*
 * Abstract base whose every subclass must return a Type from GetEventCollectionType.
 */
using System;

namespace Common.SharedObject.Evenement
{
    public abstract class EventParent
    {
        public abstract Type GetEventCollectionType();
    }
}
