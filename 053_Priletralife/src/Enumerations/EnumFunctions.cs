/*
 * Maps enum members to and from display text by using reflection to read the DescriptionAttribute,
 * DisplayAttribute and XmlEnumAttribute on each member's field, falling back to the member name.
 * Every lookup finds the field by the member's ToString() name, so a value with no single named
 * member, such as an undefined number or a flag combination, finds no field. The list builders
 * feed GetEnumFromDescription, which tries description texts, then XML names, then member names.
 * The dictionary builders key entries by text. The int overloads and int-valued lists unbox
 * members to int, so they need an enum whose underlying type is int.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace Priletra.life.Enumerations {
    public static class EnumFunctions {
        /// <summary>
        /// The member's code as the BAMF data store it: its name, e.g. "L100" or "A1".
        /// </summary>
        public static string GetEnumCode(this Enum Value) => Value.ToString();

        /// <summary>
        /// Returns null for a null description or one that matches nothing; the
        /// NotSupportedException is thrown before those checks.
        /// </summary>
        public static T? GetEnumFromDescription<T>(string Description) where T : struct {
            if (!typeof(T).IsEnum) {
                throw new NotSupportedException("Der generische Parameter der Funktion GetEnumFromDescription(Of ) muss ein Enum sein.");
            }

            if (Description == null) return null;

            // Matching is case-insensitive through ToLower, and the OrderBy puts exact-case
            // matches first because false sorts before true. With members described "ABC" and
            // "abc", the input "abc" returns the second member. Members without a
            // DescriptionAttribute take part here under their own member name.
            Tuple<string, T> test = GetEnumDiscriptionList<T>().Where(x => x.Item1.ToLower() == Description.ToLower()).OrderBy(x => x.Item1 != Description).FirstOrDefault();
            if (test != null) return test.Item2;

            // This step is reached only when no description or fallback name matched. XML names
            // are tried next, with the same case rule and exact-case preference.
            test = GetXMLEnumDiscriptionList<T>().Where(x => x.Item1.ToLower() == Description.ToLower()).OrderBy(x => x.Item1 != Description).FirstOrDefault();
            if (test != null) return test.Item2;
            // Selecting T? makes FirstOrDefault yield null, not the zero member, when nothing
            // matches.
            return (from T value in typeof(T).GetEnumValues()
                    where value.ToString().ToLower() == Description.ToLower()
                    orderby value.ToString() != Description
                    select (T?)value).FirstOrDefault();
        }
        /// <summary>
        /// Picks the text in this order: a non-empty DescriptionAttribute text, then the
        /// XmlEnumAttribute name, then the member name. The last two are converted to umlaut
        /// spellings, while the description is returned unchanged.
        /// </summary>
        public static string GetEmawEnumDescription(this Enum Value, bool ResultNameIfEmpty = true) {
            var field = Value.GetType().GetField(Value.ToString());
            if (field == null) { return ResultNameIfEmpty ? Enum.GetName(Value.GetType(), Value) : string.Empty; }
            var DescriptionAttribute = (DescriptionAttribute)System.Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            var XmlEnumAttribute = (XmlEnumAttribute)System.Attribute.GetCustomAttribute(field, typeof(XmlEnumAttribute));
            if (DescriptionAttribute != null && !string.IsNullOrEmpty(DescriptionAttribute.Description)) {
                return DescriptionAttribute.Description;
            }
            // This branch is skipped only when the XML name is blank and ResultNameIfEmpty is
            // true, which falls through to the member name. With ResultNameIfEmpty false, a null
            // name gives an empty string and a whitespace name goes through the replacements.
            if (XmlEnumAttribute != null && !(string.IsNullOrWhiteSpace(XmlEnumAttribute.Name) && ResultNameIfEmpty)) {
                if (XmlEnumAttribute.Name == null) return string.Empty;
                // AE, OE and UE pairs in every case form become umlauts, and the later rules then
                // restore "aue" and "eue" runs. For example, "Fuehrung" becomes "Führung", while
                // "Steuer" first becomes "Steür" and the "eü" rule turns it back into "Steuer".
                return XmlEnumAttribute.Name.Replace("AE", "Ä").Replace("OE", "Ö").Replace("UE", "Ü").Replace("Ae", "Ä").Replace("Oe", "Ö").Replace("Ue", "Ü").Replace("ae", "ä").Replace("oe", "ö").Replace("ue", "ü").Replace("AÜ", "AUE").Replace("Aü", "Aue").Replace("aü", "aue").Replace("EÜ", "EUE").Replace("Eü", "Eue").Replace("eü", "eue");
            }
            return Enum.GetName(Value.GetType(), Value).Replace("AE", "Ä").Replace("OE", "Ö").Replace("UE", "Ü").Replace("Ae", "Ä").Replace("Oe", "Ö").Replace("Ue", "Ü").Replace("ae", "ä").Replace("oe", "ö").Replace("ue", "ü").Replace("AÜ", "AUE").Replace("Aü", "Aue").Replace("aü", "aue").Replace("EÜ", "EUE").Replace("Eü", "Eue").Replace("eü", "eue");
        }
        /// <summary>
        /// Returns the XmlEnumAttribute name. A missing or empty name gives the member name when
        /// ResultNameIfEmpty is true and an empty string otherwise, while a whitespace-only name is
        /// returned as it is.
        /// </summary>
        public static string GetXMLEnumDescription(this Enum Value, bool ResultNameIfEmpty = true) {
            var field = Value.GetType().GetField(Value.ToString());
            if (field == null) { return ResultNameIfEmpty ? Enum.GetName(Value.GetType(), Value) : string.Empty; }
            var XmlEnumAttribute = (XmlEnumAttribute)System.Attribute.GetCustomAttribute(field, typeof(XmlEnumAttribute));
            var result = string.IsNullOrEmpty(XmlEnumAttribute?.Name) && ResultNameIfEmpty ? Enum.GetName(Value.GetType(), Value) : XmlEnumAttribute?.Name;
            if (!string.IsNullOrEmpty(result)) {
                return result;
            }
            return string.Empty;
        }
        public static string GetXMLEnumDescription(this int Value, Type Type, bool ResultNameIfEmpty = true) {
            // Single throws when no member has this number or when two members share it. The
            // unboxing cast to int needs an int-based enum.
            var value = Enum.GetValues(Type).Cast<object>().Where(s => (int)s == Value).Single();
            var field = Type.GetField(value.ToString());
            if (field == null) { return ResultNameIfEmpty ? Enum.GetName(Type, value) : string.Empty; }
            var XmlEnumAttribute = (XmlEnumAttribute)System.Attribute.GetCustomAttribute(field, typeof(XmlEnumAttribute));
            var result = string.IsNullOrEmpty(XmlEnumAttribute?.Name) && ResultNameIfEmpty ? Enum.GetName(Type, value) : XmlEnumAttribute?.Name;
            if (!string.IsNullOrEmpty(result)) {
                return result;
            }
            return string.Empty;
        }
        /// <summary>
        /// Resolves the number to a member the same way as the int overload of
        /// GetXMLEnumDescription, but reads the DescriptionAttribute. An empty or missing
        /// description falls back to the member name only when ResultNameIfEmpty is true.
        /// </summary>
        public static string GetEnumDescription(this int Value, Type Type, bool ResultNameIfEmpty = true) {
            var value = Enum.GetValues(Type).Cast<object>().Where(s => (int)s == Value).Single();
            var DescriptionAttribute = (DescriptionAttribute)System.Attribute.GetCustomAttribute(Type.GetField(value.ToString()), typeof(DescriptionAttribute));
            var result = string.IsNullOrEmpty(DescriptionAttribute?.Description) && ResultNameIfEmpty ? Enum.GetName(Type, value) : DescriptionAttribute?.Description;
            if (!string.IsNullOrEmpty(result)) {
                return result;
            }
            return string.Empty;
        }
        /// <summary>
        /// Takes the first attribute text present, in the order Description, Display description,
        /// XML name, and applies no umlaut conversion, unlike GetEmawEnumDescription.
        /// </summary>
        public static string GetEnumDescription(this Enum Value, bool ResultNameIfEmpty = true)
        {
            var field = Value.GetType().GetField(Value.ToString());
            if (field == null) { return ResultNameIfEmpty ? Enum.GetName(Value.GetType(), Value) : string.Empty; }

            string Description = null;
            Description = ((DescriptionAttribute)System.Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)))?.Description;

            // The chain checks for null, not for empty text. A DescriptionAttribute with ""
            // therefore stops it, and the empty text then yields the member name or an empty
            // string depending on ResultNameIfEmpty.
            if (Description == null) {
                Description = ((DisplayAttribute)System.Attribute.GetCustomAttribute(field, typeof(DisplayAttribute)))?.Description;
            }
            if (Description == null) {
                Description = ((XmlEnumAttribute)System.Attribute.GetCustomAttribute(field, typeof(XmlEnumAttribute)))?.Name;
            }

            var result = string.IsNullOrEmpty(Description) && ResultNameIfEmpty ? Enum.GetName(Value.GetType(), Value) : Description;
            if (!string.IsNullOrEmpty(result)) {
                return result;
            }
            return string.Empty;


        }
        /// <summary>
        /// Returns null when the member has no DisplayAttribute.
        /// </summary>
        public static DisplayAttribute GetEnumDisplayAttribute(this Enum Value) {
            var field = Value.GetType().GetField(Value.ToString());

            return (DisplayAttribute)System.Attribute.GetCustomAttribute(field, typeof(DisplayAttribute));

        }
        public static T GetEnumAttribute<T>(this Enum Value) where T : System.Attribute {
            var field = Value.GetType().GetField(Value.ToString());
            // An undefined value or flag combination has no field of that name, so null is
            // returned before any attribute lookup.
            if (field == null) { return null; }
            return System.Attribute.GetCustomAttribute(field, typeof(T)) as T;
        }
        /// <summary>
        /// Adds one pair per value from GetEnumValues. A member with an XmlEnumAttribute
        /// contributes its Name as given, even a null one, and the others contribute their member
        /// name.
        /// </summary>
        public static IEnumerable<Tuple<string, enumType>> GetXMLEnumDiscriptionList<enumType>() {
            var list = new List<Tuple<string, enumType>>();
            foreach (var item in typeof(enumType).GetEnumValues().Cast<enumType>()) {

                XmlEnumAttribute XmlEnumAttribute = (XmlEnumAttribute)System.Attribute.GetCustomAttribute(typeof(enumType).GetField(item.ToString()), typeof(XmlEnumAttribute));
                if (XmlEnumAttribute != null) {
                    list.Add(new Tuple<string, enumType>(XmlEnumAttribute.Name, item));
                    continue;
                }
                list.Add(new Tuple<string, enumType>(Enum.GetName(typeof(enumType), item), item));
            }

            return list;
        }
        /// <summary>
        /// Builds the same shape of list as GetXMLEnumDiscriptionList, but the text comes from the
        /// DescriptionAttribute. This list is the first source GetEnumFromDescription searches.
        /// </summary>
        public static IEnumerable<Tuple<string, enumType>> GetEnumDiscriptionList<enumType>() {
            var list = new List<Tuple<string, enumType>>();
            foreach (var item in typeof(enumType).GetEnumValues().Cast<enumType>()) {

                DescriptionAttribute DescriptionAttribute = (DescriptionAttribute)System.Attribute.GetCustomAttribute(typeof(enumType).GetField(item.ToString()), typeof(DescriptionAttribute));
                if (DescriptionAttribute != null) {
                    list.Add(new Tuple<string, enumType>(DescriptionAttribute.Description, item));
                    continue;
                }
                list.Add(new Tuple<string, enumType>(Enum.GetName(typeof(enumType), item), item));
            }

            return list;
        }
        /// <summary>
        /// The numbers are obtained by unboxing each member to int, so the enum must be int-based.
        /// </summary>
        public static IEnumerable<Tuple<string, int>> GetEnumDiscriptionIntList<enumType>() {
            var list = new List<Tuple<string, int>>();
            foreach (var item in typeof(enumType).GetEnumValues()) {

                DescriptionAttribute DescriptionAttribute = (DescriptionAttribute)System.Attribute.GetCustomAttribute(typeof(enumType).GetField(item.ToString()), typeof(DescriptionAttribute));
                if (DescriptionAttribute != null) {
                    list.Add(new Tuple<string, int>(DescriptionAttribute.Description, (int)item));
                    continue;
                }
                list.Add(new Tuple<string, int>(Enum.GetName(typeof(enumType), item), (int)item));
            }

            return list;
        }
        /// <summary>
        /// Dictionary.Add throws ArgumentException when two members resolve to the same text, for
        /// example when one member's description equals another member's name.
        /// </summary>
        public static IDictionary<string, object> GetDict(Type enumType) {
            var dict = new Dictionary<string, object>();
            foreach (var item in Enum.GetValues(enumType)) {
                DescriptionAttribute DescriptionAttribute = (DescriptionAttribute)System.Attribute.GetCustomAttribute(enumType.GetField(item.ToString()), typeof(DescriptionAttribute));
                dict.Add(DescriptionAttribute != null ? DescriptionAttribute.Description : Enum.GetName(enumType, item), item);
            }
            return dict;
        }
        public static IDictionary<string, object> GetDisplayNameDict(Type enumType) {
            var dict = new Dictionary<string, object>();
            foreach (var item in Enum.GetValues(enumType)) {
                DisplayAttribute DisplayAttribute = (DisplayAttribute)System.Attribute.GetCustomAttribute(enumType.GetField(item.ToString()), typeof(DisplayAttribute));
                // A DisplayAttribute without a Name falls back to the member name.
                dict.Add(DisplayAttribute?.Name ?? Enum.GetName(enumType, item), item);
            }
            // Entries are sorted by key with the default string comparer before being copied into
            // the returned dictionary.
            return dict.OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value);
        }
        /// <summary>
        /// Uses the same keys as GetDict, with each member unboxed to its int value.
        /// </summary>
        public static IDictionary<string, int> GetIntDict(Type enumType) {
            var dict = new Dictionary<string, int>();
            foreach (var item in Enum.GetValues(enumType)) {
                DescriptionAttribute DescriptionAttribute = (DescriptionAttribute)System.Attribute.GetCustomAttribute(enumType.GetField(item.ToString()), typeof(DescriptionAttribute));
                dict.Add(DescriptionAttribute != null ? DescriptionAttribute.Description : Enum.GetName(enumType, item), (int)item);
            }
            return dict;
        }

        public static IDictionary<string, int> GetValue(Type enumType) {
            var dict = new Dictionary<string, int>();
            foreach (var item in Enum.GetValues(enumType)) {
                var field = enumType.GetField(item.ToString());

                DescriptionAttribute DescriptionAttribute = (DescriptionAttribute)System.Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                if (DescriptionAttribute != null) {
                    // FieldInfo.GetValue ignores its argument for a static enum field and returns
                    // the boxed member, so both branches store the member's int value.
                    dict.Add(DescriptionAttribute.Description, (int)field.GetValue(item));
                } else {
                    dict.Add(Enum.GetName(enumType, item), (int)item);
                }
            }
            return dict;
        }
    }
}
