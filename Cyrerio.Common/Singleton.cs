/*
 * Base for lazily created singletons. The first Instance read calls T's constructor, private ones
 * included, and Lazy makes that creation thread-safe.
 */
using System;

namespace Cyrerio.Common
{
    public abstract class Singleton<T> where T : class
    {
        private static Lazy<T> instance = new Lazy<T>(() => Activator.CreateInstance(typeof(T), nonPublic: true) as T);

        public static T Instance
        {
            get
            {
                return instance.Value;
            }
        }

        protected Singleton() { }
    }
}
