using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Dapper
{
    static class TypeExtension
    {
        /// <summary>
        /// Anonymous types are compiler generated, generic and named "&lt;&gt;…AnonymousType…".
        /// </summary>
        internal static bool IsAnonymousType(Type type)
        {
            return type.IsGenericType && type.Name.Contains("AnonymousType")
                && Attribute.IsDefined(type, typeof(CompilerGeneratedAttribute), false);
        }
    }
}
