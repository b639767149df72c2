/*
 * Attaches display names, an event kind and a type name to enum members, read back by reflection.
 * The lookups fall back to the member name when no attribute is present. Each one needs a value
 * that is a defined enum member, because GetField finds nothing for other values.
 */
using System;
using System.Linq;

namespace BelveNor.EmawSim.HelperClasses
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EmawTypAttribute : Attribute
    {
        public readonly string Bezeichnung;
        public readonly string Name;
        public readonly string Art;

        public EmawTypAttribute(string Bezeichnung, string EreignisArt = null, string Name = null)
        {
            Art = EreignisArt;
            this.Name = Name;
            this.Bezeichnung = Bezeichnung;
        }

        /// <summary>
        /// Matches a member either by its attribute's Art or by its own name, takes the first match
        /// in enum order, and returns its Bezeichnung or name. It returns null when nothing
        /// matches.
        /// </summary>
        public static string GetEmawBezeichnung<T>(string EreignisArt) where T : Enum
        {
            return typeof(T).GetEnumValues().OfType<T>()
                .Select(e => new { e, attrib = typeof(T).GetField(e.ToString()).GetCustomAttributes(false).OfType<EmawTypAttribute>().FirstOrDefault() })
                .Where(e => (e.attrib?.Art != null && e.attrib.Art == EreignisArt) || e.e.ToString() == EreignisArt)
                .Select(e => e.attrib?.Bezeichnung ?? e.e.ToString()).FirstOrDefault();
        }

        public static string GetEmawBezeichnung(Enum Ereignis)
        {
            return Ereignis.GetType().GetField(Ereignis.ToString()).GetCustomAttributes(false).OfType<EmawTypAttribute>().Select(e => e.Bezeichnung).FirstOrDefault() ?? Ereignis.ToString();
        }

        public static string GetEmawArt(Enum Ereignis)
        {
            return Ereignis.GetType().GetField(Ereignis.ToString()).GetCustomAttributes(false).OfType<EmawTypAttribute>().Select(e => e.Art).FirstOrDefault() ?? Ereignis.ToString();
        }

        /// <summary>
        /// Uses the explicit Name if set. Otherwise it builds a namespace-qualified type name from
        /// Art plus "Typ", and without an attribute from the member name plus "Typ". For example,
        /// an attribute with EreignisArt "Abc" and no Name yields the namespace prefix followed by
        /// "AbcTyp".
        /// </summary>
        public static string GetEmawTyp(Enum Ereignis)
        {
            return Ereignis.GetType().GetField(Ereignis.ToString()).GetCustomAttributes(false).OfType<EmawTypAttribute>().Select(e => e.Name ?? (e.Art is null ? null : "{http://ba.emaw.types}" + e.Art + "Typ")).FirstOrDefault() ?? $"{{http://ba.emaw.types}}{Ereignis}Typ";
        }
    }
}
