/*
 * Looks up a field by name and, when asked, walks up the base-type chain until some type declares
 * it, returning null once System.Object is reached without a match.
 */
using System;
using System.Reflection;

internal static class TypeExtensions
{
    internal static FieldInfo GetField(this Type type, string name, BindingFlags bindingAttr, bool recursif)
    {
        FieldInfo result;
        if (!recursif)
        {
            result = type.GetField(name, bindingAttr);
        }
        else
        {
            result = type.GetField(name, bindingAttr);
            if (result == null)
            {
                // Reaching object ends the recursion, since object has no base type to search.
                if (type != typeof(object))
                {
                    // recursive search in all base class
                    result = type.BaseType.GetField(name, bindingAttr, true);
                }
            }
        }
        return result;
    }
}
