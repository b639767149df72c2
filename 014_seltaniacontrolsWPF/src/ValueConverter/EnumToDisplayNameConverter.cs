/*
 * Produces a display name for an enum value in bindings. Nine framework and library enum types get
 * fixed German texts from the TryLocalizeEnumValue overloads. Any other enum gets its name from
 * the attributes read by EnumToDisplayAttributeConverter. The value may be an enum, or a string or
 * number together with the enum Type as parameter; it is turned into a member before the lookup.
 * The converter is one-way and shared through Instance.
 */
using System;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.Editors;
using DevExpress.Data.Filtering.Helpers;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToDisplayNameConverter : IValueConverter
    {
        private EnumToDisplayNameConverter()
        {

        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null returns null at once, before the Type parameter is checked.
            if (value == null)
                return null;

            // A value that is not an enum, a string included, can only be resolved through a Type
            // parameter; without one the result is null.
            if (!(value is Enum) && !(parameter is Type))
                return null;

            // Numeric text is looked up by value, so "2" with a Type parameter selects the member
            // whose value is 2. Other text is parsed as a member name.
            if (value is string && int.TryParse(value.ToString(), out int tempVale))
                value = tempVale;
            else if (value is string)
                value = Enum.Parse((Type)parameter, value.ToString());

            // Numbers, including those parsed from text, go through Enum.GetName. If the parameter
            // type has members with values 0, 1 and 2, the value 2 selects the third member. The
            // value 7 has no name and throws InvalidOperationException.
            Enum tempEnumValue = (value is Enum) ? (Enum)value : (Enum)Enum.Parse((Type)parameter, Enum.GetName((Type)parameter, value) ?? throw new InvalidOperationException());

            // Localized text comes first. Otherwise the attribute converter returns a
            // Display2Attribute ahead of a DisplayAttribute, so a member carrying a
            // Display2Attribute gives null from the first lookup and its Display2Attribute name is
            // used. With neither attribute the result is null.
            return TryLocalizeEnumValue(tempEnumValue.GetType(), tempEnumValue) ?? (EnumToDisplayAttributeConverter.Instance.Convert(tempEnumValue)?.Name ?? EnumToDisplayAttributeConverter.Instance.Convert2(tempEnumValue)?.Name);
        }


        /// <summary>
        /// Chooses the overload by the exact runtime type of value and returns its text. Any
        /// unlisted type returns null, which lets Convert fall back to the attributes. The casts
        /// through object unbox the Enum into the concrete type that the test selected.
        /// </summary>
        private string TryLocalizeEnumValue(Type type, Enum value)
        {
            if (type == typeof(ClauseType))
                return TryLocalizeEnumValue((ClauseType)(object)value);
            if (type == typeof(DefaultBoolean))
                return TryLocalizeEnumValue((DefaultBoolean)(object)value);
            if (type == typeof(Visibility))
                return TryLocalizeEnumValue((Visibility)(object)value);
            if (type == typeof(TextTrimming))
                return TryLocalizeEnumValue((TextTrimming)(object)value);
            if (type == typeof(TextWrapping))
                return TryLocalizeEnumValue((TextWrapping)(object)value);
            if (type == typeof(HorizontalAlignment))
                return TryLocalizeEnumValue((HorizontalAlignment)(object)value);
            if (type == typeof(VerticalAlignment))
                return TryLocalizeEnumValue((VerticalAlignment)(object)value);
            if (type == typeof(Stretch))
                return TryLocalizeEnumValue((Stretch)(object)value);
            if (type == typeof(RatingPrecision))
                return TryLocalizeEnumValue((RatingPrecision)(object)value);
            return null;
        }

        /// <summary>
        /// Gives ClauseType filter operators German phrases. A value outside the listed members
        /// throws ArgumentOutOfRangeException instead of returning null, so it never falls back to
        /// the attributes; the same holds for every overload below.
        /// </summary>
        private string TryLocalizeEnumValue(ClauseType value)
        {
            switch (value)
            {
                case ClauseType.Equals:
                    return "Ist gleich";
                case ClauseType.DoesNotEqual:
                    return "Ist ungleich";
                case ClauseType.Greater:
                    return "Ist größer";
                case ClauseType.GreaterOrEqual:
                    return "Ist größer oder gleich";
                case ClauseType.Less:
                    return "ist kleiner";
                case ClauseType.LessOrEqual:
                    return "ist kleiner oder gleich";
                case ClauseType.InRange:
                    return "liegt im Bereich";
                case ClauseType.NotInRange:
                    return "liegt nicht im Bereich";
                case ClauseType.Between:
                    return "ist zwischen";
                case ClauseType.NotBetween:
                    return "ist nicht zwischen";
                case ClauseType.Contains:
                    return "enthält";
                case ClauseType.DoesNotContain:
                    return "enthält nicht";
                case ClauseType.BeginsWith:
                    return "beginnt mit";
                case ClauseType.EndsWith:
                    return "endet mit";
                case ClauseType.Like:
                    return "ist ähnlich";
                case ClauseType.NotLike:
                    return "ist nicht ähnlich";
                case ClauseType.IsNull:
                    return "hat keinen Wert";
                case ClauseType.IsNotNull:
                    return "hat einen null";
                case ClauseType.AnyOf:
                    return "ist eines von";
                case ClauseType.NoneOf:
                    return "ist keines von";
                case ClauseType.IsNullOrEmpty:
                    return "ist leer";
                case ClauseType.IsNotNullOrEmpty:
                    return "ist nicht leer";
                case ClauseType.InDateRange:
                    return "liegt im Datumsbereich";
                case ClauseType.NotInDateRange:
                    return "liegt nicht im Datumsbereich";
                case ClauseType.InTimeRange:
                    return "liegt im Zeitbereich";
                case ClauseType.NotInTimeRange:
                    return "liegt nicht im Zeitbereichs";
                // The relative date cases name periods as seen from today: IsBeyondThisYear means
                // from next year on, and IsPriorThisYear means before this year.
                case ClauseType.IsBeyondThisYear:
                    return "ab dem nächsten Jahr";
                case ClauseType.IsLaterThisYear:
                    return "noch in diesem Jahr";
                case ClauseType.IsLaterThisMonth:
                    return "noch in diesem Monat";
                case ClauseType.IsNextWeek:
                    return "nächste Woche";
                case ClauseType.IsLaterThisWeek:
                    return "noch in dieser Woche";
                case ClauseType.IsTomorrow:
                    return "Morgen";
                case ClauseType.IsToday:
                    return "Heute";
                case ClauseType.IsYesterday:
                    return "Gestern";
                case ClauseType.IsEarlierThisWeek:
                    return "war in dieser Woche";
                case ClauseType.IsLastWeek:
                    return "letzte Woche";
                case ClauseType.IsEarlierThisMonth:
                    return "war in diesem Monat";
                case ClauseType.IsEarlierThisYear:
                    return "war in diesem Jahr";
                case ClauseType.IsPriorThisYear:
                    return "Vor diesem Jahr";
                case ClauseType.Function:
                    return "Funktion";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// DefaultBoolean gives "(Voreinstellung)", "Ja" or "Nein" for Default, True and False.
        /// </summary>
        private string TryLocalizeEnumValue(DefaultBoolean value)
        {
            switch (value)
            {
                case DefaultBoolean.Default:
                    return "(Voreinstellung)";
                case DefaultBoolean.True:
                    return "Ja";
                case DefaultBoolean.False:
                    return "Nein";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
        /// <summary>
        /// The Visibility texts say whether a hidden element keeps its layout space, which is what
        /// separates Hidden from Collapsed.
        /// </summary>
        private string TryLocalizeEnumValue(Visibility value)
        {
            switch (value)
            {
                case Visibility.Collapsed:
                    return "ausgeblendet ohne Platzbedarf";
                case Visibility.Visible:
                    return "sichtbar";
                case Visibility.Hidden:
                    return "versteckt mit Platzbedarf";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
        /// <summary>
        /// The TextTrimming texts separate trimming per character or per word, with ellipsis, from
        /// no trimming.
        /// </summary>
        private string TryLocalizeEnumValue(TextTrimming value)
        {
            switch (value)
            {
                case TextTrimming.CharacterEllipsis:
                    return "zeichenweise mit Auslassungspunkten";
                case TextTrimming.WordEllipsis:
                    return "wortweise mit Auslassungspunkten";
                case TextTrimming.None:
                    return "nicht kürzen";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
        /// <summary>
        /// TextWrapping values get German texts for no wrapping and for the two wrapping modes.
        /// </summary>
        private string TryLocalizeEnumValue(TextWrapping value)
        {
            switch (value)
            {
                case TextWrapping.NoWrap:
                    return "kein Umbruch";
                case TextWrapping.Wrap:
                    return "Umbruch an Wortgrenzen";
                case TextWrapping.WrapWithOverflow:
                    return "Umbruch innerhalb von Wörtern";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
        /// <summary>
        /// HorizontalAlignment and VerticalAlignment share their Stretch and Center texts, so both
        /// show "gestreckt" and "zentriert".
        /// </summary>
        private string TryLocalizeEnumValue(HorizontalAlignment value)
        {
            switch (value)
            {
                case HorizontalAlignment.Left:
                    return "links";
                case HorizontalAlignment.Right:
                    return "rechts";
                case HorizontalAlignment.Stretch:
                    return "gestreckt";
                case HorizontalAlignment.Center:
                    return "zentriert";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
        private string TryLocalizeEnumValue(VerticalAlignment value)
        {
            switch (value)
            {
                case VerticalAlignment.Top:
                    return "oben";
                case VerticalAlignment.Bottom:
                    return "unten";
                case VerticalAlignment.Stretch:
                    return "gestreckt";
                case VerticalAlignment.Center:
                    return "zentriert";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
        /// <summary>
        /// The Stretch texts separate filling the area, scaling proportionally with or without
        /// filling, and no scaling.
        /// </summary>
        private string TryLocalizeEnumValue(Stretch value)
        {
            switch (value)
            {
                case Stretch.Fill:
                    return "Fläche ausfüllen";
                case Stretch.UniformToFill:
                    return "Proportional skalieren und füllen";
                case Stretch.Uniform:
                    return "Proportional skalieren";
                case Stretch.None:
                    return "nicht skalieren";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
        /// <summary>
        /// RatingPrecision gets texts for half, full and exact rating steps.
        /// </summary>
        private string TryLocalizeEnumValue(RatingPrecision value)
        {
            switch (value)
            {
                case RatingPrecision.Half:
                    return "halb";
                case RatingPrecision.Full:
                    return "voll";
                case RatingPrecision.Exact:
                    return "exact";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Overload of Convert that takes an Enum directly and hands it to
        /// EnumToDisplayAttributeConverter. It returns null when the member has no DisplayAttribute
        /// or when a Display2Attribute is found first.
        /// </summary>
        public DisplayAttribute Convert(Enum value)
        {
            return EnumToDisplayAttributeConverter.Instance.Convert(value);
        }
        /// <summary>
        /// Reads the Display2Attribute the same way; a member with only a DisplayAttribute gives
        /// null.
        /// </summary>
        public Display2Attribute Convert2(Enum value)
        {
            return EnumToDisplayAttributeConverter.Instance.Convert2(value);
        }

        /// <summary>
        /// Display names are not mapped back, so a two-way binding through this converter throws.
        /// </summary>
        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Shared instance for XAML and code, since the constructor is private.
        /// </summary>
        public static readonly EnumToDisplayNameConverter Instance = new EnumToDisplayNameConverter();
    }
}
