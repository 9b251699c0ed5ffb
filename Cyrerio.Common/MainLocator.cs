/*
 * Singleton ILocator that maps interface types to either a ready object or a concrete type, kept
 * in one dictionary. Register with createInstance true stores a new TClass, which GetInstance
 * reads back. With false it stores the type, and CreateInstance builds a fresh object from it on
 * each call.
 */
using Cyrerio.Define;
using System;
using System.Collections.Generic;

namespace Cyrerio.Common
{
    public sealed class MainLocator : Singleton<MainLocator>, ILocator
    {
        private IDictionary<Type, object> instances;
        private MainLocator()
        {
            this.instances = new Dictionary<Type, object>();
        }

        public void Register<TInterface, TClass>(bool createInstance = true)
            where TInterface : class
            where TClass : class, new()
        {
            if (createInstance)
            {
                this.instances.Add(typeof(TInterface), Activator.CreateInstance<TClass>());
            }
            else
            {
                this.instances.Add(typeof(TInterface), typeof(TClass));
            }
        }

        public void Unregister<TInterface>() where TInterface : class
        {
            this.instances.Remove(typeof(TInterface));
        }

        public TInterface GetInstance<TInterface>() where TInterface : class
        {
            return this.instances[typeof(TInterface)] as TInterface;
        }

        public TInterface CreateInstance<TInterface>() where TInterface : class
        {
            return (Activator.CreateInstance(this.instances[typeof(TInterface)] as Type) as TInterface);
        }

        /// <summary>
        /// Explicit interface implementation, so Clear is reachable only through an ILocator
        /// reference.
        /// </summary>
        void ILocator.Clear()
        {
            this.instances.Clear();
        }
    }
}
