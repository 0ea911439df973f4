/*
 * Generic wrappers over Type.GetCustomAttributes that look up one attribute type, including
 * attributes inherited from base classes, and throw ArgumentNullException for a null type.
 * CommandHandler uses them to find and read command markers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Components
{
    public static class TypeExtensions
    {
        public static bool HasCustomAttribute<TAttribute> (this Type self) where TAttribute: Attribute
        {
            if (self == null)
                throw new ArgumentNullException ("self");

            return self.GetCustomAttributes (typeof (TAttribute), true).Any ();
        }

        public static IEnumerable<TAttribute> GetCustomAttributes<TAttribute> (this Type self) where TAttribute: Attribute
        {
            if (self == null)
                throw new ArgumentNullException ("self");

            return self.GetCustomAttributes (typeof (TAttribute), true).Cast<TAttribute> ();
        }
    }
}
