/*
 * Reads TechDaten by reflection from the element type named by the collection's first generic
 * argument, so any entity type with such a property can be filtered. Entries that survive are
 * copied into a new list in their original order. Empty or unusable input gives an empty array,
 * and the way back leaves the source unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    /// <summary>
    /// Converter der die Einträge aus einer Enumeration Ausfiltert bei denen TechDaten.Geloescht = true ist.
    /// </summary>
    [ValueConversion(typeof(IEnumerable), typeof(IEnumerable))]
    public class RemoveTechDatenGeloeschtConverter : IValueConverter
    {
        private static RemoveTechDatenGeloeschtConverter _Instance;
        private RemoveTechDatenGeloeschtConverter()
        {
        }

        public static RemoveTechDatenGeloeschtConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new RemoveTechDatenGeloeschtConverter();
                }

                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A whitespace-only string counts as empty here. A non-empty string is also an
            // IEnumerable, but it skips the filtering below and ends as an empty array.
            if (value == null || value == System.DBNull.Value || (value.GetType() == typeof(string) && value.ToString().Trim() == string.Empty) || (value is IEnumerable && !((IEnumerable)value).GetEnumerator().MoveNext()))
                return new object[] { };
            if (value.GetType() != typeof(string) && value is IEnumerable)
            {
                // The runtime type must be generic, such as List<T>. For an array or a non-generic
                // collection, GetGenericArguments is empty and the index throws.
                PropertyInfo p = value.GetType().GetGenericArguments()[0].GetProperty("TechDaten");
                List<object> re = new List<object>();
                // If the element type has no TechDaten property, an empty list is returned, not
                // the input.
                if (p != null)
                {
                    foreach (object obj in (IEnumerable)value)
                    {
                        if (!((data.ValueTypeClasses.TechDatenType)p.GetValue(obj, null)).Geloescht)
                            re.Add(obj);
                    }
                }
                return re;
            }
            return new object[] { };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Windows.Data.Binding.DoNothing;
        }
    }
}
