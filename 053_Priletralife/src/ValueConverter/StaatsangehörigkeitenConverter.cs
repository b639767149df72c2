/*
 * Builds the list of nationality entries for a person from the shared Listings catalogue, for a
 * list in the view. Each non-deleted nationality of the person is matched to its catalogue entry
 * by land ID. When none match, the catalogue's unknown entry is added, so a person never gets an
 * empty list. Input that is not a PersonenBase gives an empty list.
 */
namespace Priletra.life.ValueConverter;

using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

[ValueConversion(typeof(PersonenBase), typeof(IEnumerable<Staatsangehörigkeit>))]
public class StaatsangehörigkeitenConverter : IValueConverter
{
    private static StaatsangehörigkeitenConverter _Instance;

    private StaatsangehörigkeitenConverter() {}

    public static StaatsangehörigkeitenConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new StaatsangehörigkeitenConverter();
            }

            return _Instance;
        }
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        List<Staatsangehörigkeit> staatsangehörigkeiten = new List<Staatsangehörigkeit>();

        if (value != null && value is PersonenBase)
        {
            foreach (var Staat in ((PersonenBase)value).Staatsangehörigkeiten.Where(x => x.TechDaten.Geloescht == false))
            {
                // SingleOrDefault gives null for a land ID missing from the catalogue, and that
                // entry is skipped. It throws if the catalogue holds the ID twice.
                Staatsangehörigkeit sa = Listings.Staatsangehörigkeiten.Where(x => x.LandId == Staat.LandID).SingleOrDefault();

                if (sa != null)
                {
                    staatsangehörigkeiten.Add(sa);
                }
            }

            if (staatsangehörigkeiten.Any() == false)
            {
                // Single throws unless exactly one catalogue entry is flagged IsUnbekannt.
                staatsangehörigkeiten.Add(Listings.Staatsangehörigkeiten.Where(x => x.IsUnbekannt).Single());
            }
        }
        return staatsangehörigkeiten;
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Binding.DoNothing;
    }
}
