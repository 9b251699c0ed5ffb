/*
 * Static container with two registries keyed by interface type: one holds ready objects, the other
 * holds concrete types that Activator creates anew on each request. The Construct overloads
 * instead build a class by reflection, filling constructor parameters from the public properties
 * of a parent object whose types match. Registrations last until ClearInstance or ClearSingleton,
 * and registering the same interface twice throws from Dictionary.Add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Cyrerio.Common.IoC
{
    public static class IoCProvider
    {
        private static readonly IDictionary<Type, object> _singletonInstances = new Dictionary<Type, object>();
        private static readonly IDictionary<Type, Type> _instances = new Dictionary<Type, Type>();

        /// <summary>
        /// Tries each public constructor in turn. It invokes the first one whose parameter count
        /// equals the number of parent properties whose types appear in its parameter list, and
        /// returns null when none qualifies.
        /// </summary>
        public static TClass Construct<TClass>(object parent) where TClass : class
        {
            var constructors = typeof(TClass).GetConstructors();
            var parentProperties = parent.GetType().GetRuntimeProperties();

            foreach (var constructor in constructors)
            {
                var parameterTypes = constructor.GetParameters().Select(parameterInfo => parameterInfo.ParameterType);
                // Properties are ordered by the position of their type in the parameter list. For
                // example, parameters (ILogger, IStore) with parent properties Store then Logger
                // produce the values of Logger, then Store.
                var parameters = parentProperties
                    .Where(propertyInfo => parameterTypes.Contains(propertyInfo.PropertyType))
                    .OrderBy(propertyInfo => parameterTypes.ToList().IndexOf(propertyInfo.PropertyType))
                    .Select(propertyInfo => propertyInfo.GetValue(parent));

                if (constructor.GetParameters().Length == parameters.Count())
                {
                    return constructor.Invoke(parameters.ToArray()) as TClass;
                }
            }

            return null;
        }

        /// <summary>
        /// Works like the overload above, but parent values already present in args are dropped and
        /// args are appended at the end. The extra arguments must therefore match the constructor's
        /// trailing parameters.
        /// </summary>
        public static TClass Construct<TClass>(object parent, params object[] args) where TClass : class
        {
            var constructors = typeof(TClass).GetConstructors();
            var parentProperties = parent.GetType().GetRuntimeProperties();

            foreach (var constructor in constructors)
            {
                var parameterTypes = constructor.GetParameters().Select(parameterInfo => parameterInfo.ParameterType);
                var parameters = parentProperties
                    .Where(propertyInfo => parameterTypes.Contains(propertyInfo.PropertyType))
                    .OrderBy(propertyInfo => parameterTypes.ToList().IndexOf(propertyInfo.PropertyType))
                    .Select(propertyInfo => propertyInfo.GetValue(parent))
                    .Where(value => !args.Contains(value))
                    .Concat(args);

                if (constructor.GetParameters().Length == parameters.Count())
                {
                    return constructor.Invoke(parameters.ToArray()) as TClass;
                }
            }

            return null;
        }

        public static TClass Construct<TClass>(object[] args) where TClass : class
        {
            return Activator.CreateInstance(typeof(TClass), args) as TClass;
        }


        public static void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        {
            _singletonInstances.Add(typeof(TInterface), theObject);
        }

        public static T GetSingleton<T>() where T : class
        {
            return _singletonInstances[typeof(T)] as T;
        }

        public static void RegisterInstance<TInterface>(Type theObjectType) where TInterface : class
        {
            _instances.Add(typeof(TInterface), theObjectType);
        }

        public static T GetInstance<T>() where T : class
        {
            // Creates a new object on each call with the registered type's parameterless
            // constructor. An unregistered type throws KeyNotFoundException.
            return Activator.CreateInstance(_instances[typeof(T)]) as T;
        }

        public static T GetInstance<T>(params object[] parameters) where T : class
        {
            return Activator.CreateInstance(_instances[typeof(T)], parameters) as T;
        }

        public static void ClearInstance()
        {
            _instances.Clear();
        }

        public static void ClearSingleton()
        {
            _singletonInstances.Clear();
        }
    }
}
