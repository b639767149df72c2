using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Priletra.emaw.Core.emaw218;

namespace Priletra.emaw.Core
{
    /// <summary>
    /// Written for this project from its callers (Helper; 053 EmawData, PostfachPageBase): for each
    /// eM@w 2.18 event class that EreignisTyp includes, keyed by its EreignisArtTyp name (class name
    /// without "Typ"): the text shown (the name itself), whether the event asks for a reply
    /// (derives from EreignisMitReaktionTyp) and the class.
    /// </summary>
    public static class Strings
    {
        public static Dictionary<string, (string, bool, Type)> EmawNamenDictionary { get; } =
            Included(typeof(EreignisTyp)).Where(x => !x.IsAbstract && Enum.IsDefined(typeof(EreignisArtTyp), Key(x)))
                .ToDictionary(Key, x => (Key(x), MitReaktion(x), x));

        private static string Key(Type Type) => Type.Name.Substring(0, Type.Name.Length - "Typ".Length);

        private static bool MitReaktion(Type Type) => Type != null && (Type.Name == nameof(EreignisMitReaktionTyp) || MitReaktion(Type.BaseType));

        private static IEnumerable<Type> Included(Type Type, HashSet<Type> Seen = null)
        {
            Seen ??= [];
            foreach (XmlIncludeAttribute Include in Type.GetCustomAttributes(typeof(XmlIncludeAttribute), false))
                if (Seen.Add(Include.Type))
                    Included(Include.Type, Seen);
            return Seen;
        }
    }
}
