/*
 * Turns a controlling status ID into its Bezeichnung text and back, reading the ControllingStatus
 * table only for values not seen before. Both directions share one static cache of ID and text
 * pairs. A pair is added on each database hit and kept for the life of the process, so later
 * lookups of the same ID or text skip the database. DBNull input maps to DBNull.Value.
 */
namespace Priletra.life.ValueConverter;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

[ValueConversion(typeof(int), typeof(string))]
public class StatusWertConverter : IValueConverter
{
    /// <summary>
    /// Immutable pair of an ID and its text, as held in the cache.
    /// </summary>
    private struct ControllingStatusCacheEntry
    {
        public readonly int    ID;
        public readonly string Bezeichnung;

        public ControllingStatusCacheEntry(int ID, string Bezeichnung)
        {
            this.ID           = ID;
            this.Bezeichnung  = Bezeichnung;
        }
    }

    private static StatusWertConverter                _Instance;
    /// <summary>
    /// Static, so it is shared by every use of the converter. It is created lazily by Convert or
    /// ConvertBack, whichever runs first.
    /// </summary>
    private static List<ControllingStatusCacheEntry>  ConverterCache;

    private StatusWertConverter() {}

    public static StatusWertConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new StatusWertConverter();
            }

            return _Instance;
        }
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (ConverterCache == null)
        {
            ConverterCache = new List<ControllingStatusCacheEntry>();
        }

        if (MainModule.IsDBNull(value) == true)
        {
            return DBNull.Value;
        }

        // The cast needs a boxed int; other numeric types throw InvalidCastException.
        int GivenValue = (int)value;

        foreach (ControllingStatusCacheEntry Entry in ConverterCache)
        {
            if (Entry.ID == GivenValue)
            {
                return Entry.Bezeichnung;
            }
        }

        // First throws if no row has the ID, so an unknown status surfaces as an exception rather
        // than as empty text.
        using (QlDataContext DataContext = ConnectionManager.NewDataContext("Convert"))
        {
            ControllingStatus Element = DataContext.ControllingStatus.Where(s => (s.ID == GivenValue)).First();

            ConverterCache.Add(new ControllingStatusCacheEntry(Element.ID, Element.Bezeichnung));

            return Element.Bezeichnung;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (ConverterCache == null)
        {
            ConverterCache = new List<ControllingStatusCacheEntry>();
        }

        if (MainModule.IsDBNull(value) == true || value.ToString() == string.Empty)
        {
            return DBNull.Value;
        }

        string GivenValue = value.ToString();

        foreach (ControllingStatusCacheEntry Entry in ConverterCache)
        {
            // A cache hit needs the text to match exactly, including case.
            if (Entry.Bezeichnung == GivenValue)
            {
                return Entry.ID;
            }
        }

        using (QlDataContext DataContext = ConnectionManager.NewDataContext("ConvertBack"))
        {
            // The first row with exactly this text wins. The pair is then cached, so later
            // ConvertBack calls for the text and Convert calls for the ID both hit the cache.
            ControllingStatus Element = DataContext.ControllingStatus.Where(s => (s.Bezeichnung == GivenValue)).First();

            ConverterCache.Add(new ControllingStatusCacheEntry(Element.ID, Element.Bezeichnung));

            return Element.ID;
        }
    }
}
