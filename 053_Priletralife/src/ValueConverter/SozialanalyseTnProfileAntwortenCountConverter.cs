/*
 * Counts how many answers of a social analysis profile count as filled in, so a binding can show
 * the number. A null profile shows 0, and the one shared instance is reached through Instance.
 */
namespace Priletra.life.ValueConverter;

using Priletra.life.data.EntityClasses;

using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

[ValueConversion(typeof(SozialanalyseTnProfile), typeof(int))]
public class SozialanalyseTnProfileAntwortenCountConverter : IValueConverter
{
    /// <summary>
    /// Created on the first read of Instance; the private constructor keeps other code from making
    /// more instances.
    /// </summary>
    private static SozialanalyseTnProfileAntwortenCountConverter _Instance;

    private SozialanalyseTnProfileAntwortenCountConverter() {}

    public static SozialanalyseTnProfileAntwortenCountConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new SozialanalyseTnProfileAntwortenCountConverter();
            }

            return _Instance;
        }
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null)
        {
            return 0;
        }

        // An answer counts if any one of three things holds: its text is non-blank after trimming,
        // its Handlungsbedarf status has a value other than 0, or it has at least one category.
        // For example, an answer with blank text, status 0 and two categories still counts.
        return ((SozialanalyseTnProfile)value).SozialanalyseTnProfileAntworten.Where(Antwort => (Antwort.Antwort != null && string.IsNullOrEmpty(Antwort.Antwort.Trim()) == false) || (Antwort.Handlungsbedarf.Status.HasValue && Antwort.Handlungsbedarf.Status != 0) || Antwort.Categories.Count > 0).Count();
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Binding.DoNothing;
    }
}
