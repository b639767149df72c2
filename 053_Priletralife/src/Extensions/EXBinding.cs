using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using Priletra.life.Enumerations;
using Raldero.Types.Enums;

namespace Priletra.life.Extensions;

/// <summary>
/// The converters of the export columns (RechnungBerechneteTnPage's ExileColumn bindings): each turns
/// a row's value into the text the export writes.
/// </summary>
public static class EXBinding
{
    /// <summary>The participant number as the grid shows it.</summary>
    public static IValueConverter AnPlanTnGrid { get; } = new TextConverter(v => v?.ToString() ?? string.Empty);

    /// <summary>The gender's text (männlich (M), ...).</summary>
    public static IValueConverter GenderInfo { get; } = new TextConverter(v => v is int g && Enum.IsDefined(typeof(Geschlecht), g)
        ? ((Geschlecht)g).GetEnumAttribute<DescriptionAttribute>()?.Description : string.Empty);

    public static IValueConverter Date { get; } = new TextConverter(v => v is DateTime d ? d.ToString("dd.MM.yyyy") : string.Empty);

    /// <summary>A gross amount with two decimals.</summary>
    public static IValueConverter BruttoToGross { get; } = new TextConverter(v => v is IConvertible c ? Convert.ToDecimal(c).ToString("0.00") : string.Empty);

    /// <summary>A corrected row shows "Korr.".</summary>
    public static IValueConverter KorrAnzeige { get; } = new TextConverter(v => v is true ? "Korr." : string.Empty);

    private sealed class TextConverter(Func<object, string> Convert) : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture) => Convert(value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}
