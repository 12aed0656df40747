/*
 * Lazily creates one shared T per type argument on the first read of Instance, using T's
 * parameterless constructor.
 */
using System;

namespace Common.Datas.CollectionFactories
{
    public class Singleton<T> where T : class , new()
    {
        Singleton()
        {}

        public static T Instance { get { return instance.Value; } }

        static readonly Lazy<T> instance = new Lazy<T>(() => new T());
    }
}
