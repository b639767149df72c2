/*
 * Lets a class name ribbon resource dictionaries, and turns those names into absolute pack URIs
 * for its assembly.
 */
using System;
using System.Linq;

namespace BelveNor.Services.RibbonManager;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RibbonResourceDictionaryAttribute(string ResourceDictionary) : Attribute
{

    public string ResourceDictionary = ResourceDictionary;

    internal static Uri[] GetResourceDictionaries(Type objType)
        => objType.GetCustomAttributes(true).OfType<RibbonResourceDictionaryAttribute>().Select(rd =>
        {
            if (!rd.ResourceDictionary.Contains(";component/"))
                rd.ResourceDictionary = $"pack://application:,,,/{objType.Assembly.GetName().Name};component/{(rd.ResourceDictionary.StartsWith("/") ? rd.ResourceDictionary[1..] : rd.ResourceDictionary)}";
            else if (rd.ResourceDictionary.StartsWith("/"))
                rd.ResourceDictionary = $"pack://application:,,,{rd.ResourceDictionary}";
            return new Uri(rd.ResourceDictionary, UriKind.Absolute);
        }).ToArray();
}
