/*
 * Tests whether a type is, derives from or implements a given generic type, whatever its type
 * arguments, and reports the generic arguments of the type that matched.
 */
using System;
using System.Linq;

namespace Cyrerio.Common
{
    public static class TypeExtension
    {
        public static bool IsGenericTypeOf(this Type t,Type genericDefinition)
        {
            Type[] genericParameters = null;
            return IsGenericTypeOf(t, genericDefinition, out genericParameters);
        }

        public static bool IsGenericTypeOf(this Type t, Type genericDefinition, out Type[] genericParameters)
        {
            genericParameters = new Type[0];

            if (!genericDefinition.IsGenericType)
                return false;

            // Compares open definitions, so List<int> matches List<string>. A non-generic
            // definition returns false at once.
            bool isMatch = t.IsGenericType && t.GetGenericTypeDefinition() == genericDefinition.GetGenericTypeDefinition();

            if (!isMatch && t.BaseType != null)
                isMatch = IsGenericTypeOf(t.BaseType, genericDefinition, out genericParameters);

            // Interfaces are searched only when the definition is an interface and neither the
            // type nor its base chain matched.
            if (!isMatch && genericDefinition.IsInterface && t.GetInterfaces().Any())
                foreach (var i in t.GetInterfaces())
                    if (IsGenericTypeOf(i, genericDefinition, out genericParameters))
                    {
                        isMatch = true;
                        break;
                    }

            // Keeps the arguments found deeper in the recursion. For class Foo : List<int>, the
            // call on the base sets int, and Foo's own empty argument list is not used.
            if (isMatch && !genericParameters.Any())
                genericParameters = t.GetGenericArguments();

            return isMatch;
        }
    }
}
