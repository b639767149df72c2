/*
 * WPF value converters that translate the domain's value types (time of day, date, a number split
 * into whole and hundredths strings, J/N flags, planning kinds) to and from the plain types that
 * controls bind to, plus two small binding helpers. Six of the seven converters have a private
 * constructor and a static Instance property that creates one shared object on first read.
 * AsaBegleitungZeitraumTextConverter instead exposes an eagerly created public static field.
 * Arbeitstag represents one weekday and reads and replaces the weekday array on the
 * AGHZusageTraegerTyp it is given, so several Arbeitstag objects that share one TraegerTyp edit
 * the same array.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Priletra.emaw.Core.emaw218;

using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.emawUi
{    
    [ValueConversion(typeof(UhrzeitTyp), typeof(DateTime))]
    public class UhrzeitTypToDateConverter : IValueConverter
    {
        /// <summary>
        /// Stays null until Instance is first read; the private constructor forces all callers
        /// through that property.
        /// </summary>
        private static UhrzeitTypToDateConverter _Instance = null;

        private UhrzeitTypToDateConverter()
            : base()
        {
        }

        public static UhrzeitTypToDateConverter Instance
        {
            get
            {
                if (_Instance == null)
                { _Instance = new UhrzeitTypToDateConverter(); }

                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter,
       System.Globalization.CultureInfo culture)
        {
            var uhrzeit = value as UhrzeitTyp;
            // Any value that is not an UhrzeitTyp, including null, makes the binding target
            // receive null.
            if (uhrzeit == null) return null;
            return uhrzeit.ToDate();
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Only a DateTime yields a new UhrzeitTyp; the date part and the seconds are dropped,
            // and hour and minute are padded to two digits, so 7:05 becomes stunde "07" and minute
            // "05".
            if (value is DateTime d)
            {
                return new UhrzeitTyp
                {
                    stunde = d.Hour.ToString("00"),
                    minute = d.Minute.ToString("00")
                };
            }
            // Any other input, including null, produces null for the source.
            return null;
        }
    }

    [ValueConversion(typeof(DatumTyp), typeof(DateTime))]
    public class DatumTypeToDateConverter : IValueConverter
    {
        private static DatumTypeToDateConverter _Instance = null;

        private DatumTypeToDateConverter()
            : base()
        {
        }

        public static DatumTypeToDateConverter Instance
        {
            get
            {
                return _Instance ?? (_Instance = new DatumTypeToDateConverter());
            }
        }

        public object Convert(object value, Type targetType, object parameter,
       System.Globalization.CultureInfo culture)
        {
            // A DatumTyp is turned into a date through its own ToDate; any other value, null
            // included, yields null.
            return (value is DatumTyp datumTyp) ? datumTyp.ToDate() : (null as Nullable<DateTime>); ;
        }


        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Only a DateTime is wrapped in a new DatumTyp; every other value yields null.
            return (value is DateTime dt) ? new DatumTyp(dt) : null;
        }


    }

    [ValueConversion(typeof(VorkommaNachkommaTyp), typeof(double))]
    public class VorkommaNachkommaTypToDoubleConverter : IValueConverter
    {
        private static VorkommaNachkommaTypToDoubleConverter _Instance = null;

        private VorkommaNachkommaTypToDoubleConverter()
            : base()
        {
        }

        public static VorkommaNachkommaTypToDoubleConverter Instance
        {
            get
            {
                return _Instance ?? (_Instance = new VorkommaNachkommaTypToDoubleConverter());
            }
        }

        public object Convert(object value, Type targetType, object parameter,
       System.Globalization.CultureInfo culture)
        {
            var vkNk = value as VorkommaNachkommaTyp;
            // The nachkomma string is read as hundredths, so vorkomma "12" with nachkomma "5"
            // gives 12.05, and nachkomma "50" gives 12.5. Null input yields 0 as a double, while a
            // non-numeric part makes int.Parse throw.
            return (vkNk == null) ? 0
                : int.Parse(vkNk.vorkomma) + (int.Parse(vkNk.nachkomma) / 100.0);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // A value that is not a double is written back as the zero value "0" and "00" rather
            // than null.
            if (!(value is double d))
                return new VorkommaNachkommaTyp() { vorkomma = "0", nachkomma = "00" };

            // "F2" formats with the current culture and exactly two decimals after a one-character
            // separator, which the two slices below rely on. For example, 3.5 becomes "3.50", so
            // vorkomma is "3" (everything except the last three characters) and nachkomma is "50".
            var txt = System.Convert.ToDouble(value).ToString("F2");
            var vkNk = new VorkommaNachkommaTyp()
            {
                vorkomma = txt[..^3],
                nachkomma = txt[^2..]
            };
            return vkNk;
        }
    }

    [ValueConversion(typeof(AsAAblehnungMeldungBegleitungsstundenTyp), typeof(string))]
    public class AsaBegleitungZeitraumTextConverter : IValueConverter
    {
        /// <summary>
        /// Created once when the class is initialised; unlike the others, this class keeps its
        /// default public constructor.
        /// </summary>
        public static AsaBegleitungZeitraumTextConverter Instance = new AsaBegleitungZeitraumTextConverter();

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The range runs from the first day of the start month to the last day of the end
            // month, built from the jahr and monat strings, which int.Parse must accept.
            if (value is AsAAblehnungMeldungBegleitungsstundenTyp ablehnung)
            {
                // Convert start and end months from year and month strings
                ZeitraumType kurszeit = new ZeitraumType(
                    Raldero.Infrastructure.DateTimeHelper.FirstDayInMonth(int.Parse(ablehnung.begleitungsmonatvon.jahr),
                        int.Parse(ablehnung.begleitungsmonatvon.monat)),
                    Raldero.Infrastructure.DateTimeHelper.LastDayInMonth(int.Parse(ablehnung.begleitungsmonatbis.jahr),
                        int.Parse(ablehnung.begleitungsmonatbis.monat))
                    );

                // Months and years are printed without padding, so a range over several months
                // shows as "3/<year> bis 5/<year>", and a single month shows only once.
                if (!kurszeit.IsOneMonth())
                {
                    return $"{kurszeit.Von.Value.Month}/{kurszeit.Von.Value.Year} bis {kurszeit.Bis.Value.Month}/{kurszeit.Bis.Value.Year}";
                }
                else
                {
                    return $"{kurszeit.Von.Value.Month}/{kurszeit.Von.Value.Year}";
                }
            }
            else if (value is AsAAenderungStundenFoerderdauerTyp aenderung)
            {
                // Same range and text as the branch above, built from the change record's start
                // and end months.
                ZeitraumType kurszeit = new ZeitraumType(
                    Raldero.Infrastructure.DateTimeHelper.FirstDayInMonth(int.Parse(aenderung.begleitungsmonatvon.jahr),
                        int.Parse(aenderung.begleitungsmonatvon.monat)),
                    Raldero.Infrastructure.DateTimeHelper.LastDayInMonth(int.Parse(aenderung.begleitungsmonatbis.jahr),
                        int.Parse(aenderung.begleitungsmonatbis.monat))
                    );

                if (!kurszeit.IsOneMonth())
                {
                    return $"{kurszeit.Von.Value.Month}/{kurszeit.Von.Value.Year} bis {kurszeit.Bis.Value.Month}/{kurszeit.Bis.Value.Year}";
                }
                else
                {
                    return $"{kurszeit.Von.Value.Month}/{kurszeit.Von.Value.Year}";
                }
            }
            // Any other type, null included, leaves the target's current value untouched.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Text cannot be parsed back, so the source is never updated.
            return Binding.DoNothing;
        }
    }

    [ValueConversion(typeof(string), typeof(string))]
    public class PlanungTypToKürzelConverter : IValueConverter
    {
        private static PlanungTypToKürzelConverter _Instance = null;

        private PlanungTypToKürzelConverter()
            : base()
        {
        }

        public static PlanungTypToKürzelConverter Instance
        {
            get
            {
                return _Instance ?? (_Instance = new PlanungTypToKürzelConverter());
            }
        }

        public object Convert(object value, Type targetType, object parameter,
       System.Globalization.CultureInfo culture)
        {
            // The empty string maps to null and the three known kinds map to one letter. A null
            // value matches no constant and falls to the last arm, so null and any unknown string
            // both throw ArgumentException.
            return (value as string) switch
            {
                "" => null,
                "Ferien" => "F",
                "Berufsschule" => "S",
                "Pruefungstag" => "P",
                _ => throw new ArgumentException($"{value} is not implemented", "value")
            };
        }


        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The letter is never turned back; the source receives null.
            return null;
        }
    }

    [ValueConversion(typeof(BooleanStringTyp), typeof(bool))]
    public class BooleanStringTypToBooleanConverter : IValueConverter
    {
        private static BooleanStringTypToBooleanConverter _Instance = null;

        private BooleanStringTypToBooleanConverter()
            : base()
        {
        }

        public static BooleanStringTypToBooleanConverter Instance
        {
            get
            {
                if (_Instance == null)
                { _Instance = new BooleanStringTypToBooleanConverter(); }

                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter,
       System.Globalization.CultureInfo culture)
        {
            // The direct cast requires a boxed BooleanStringTyp, so any other type throws. J gives
            // true and every other member gives false.
            return (BooleanStringTyp)value == BooleanStringTyp.J;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The value must be a bool; true maps to J and false to N.
            return ((bool)value) ? BooleanStringTyp.J : BooleanStringTyp.N;
        }
    }

    [ValueConversion(typeof(BooleanStringTyp), typeof(string))]
    public class BooleanStringTypToStringConverter : IValueConverter
    {
        private static BooleanStringTypToStringConverter _Instance = null;

        private BooleanStringTypToStringConverter()
            : base()
        {
        }

        public static BooleanStringTypToStringConverter Instance
        {
            get
            {
                if (_Instance == null)
                { _Instance = new BooleanStringTypToStringConverter(); }

                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter,
       System.Globalization.CultureInfo culture)
        {
            // Only J shows as "Ja"; every other member shows as "Nein".
            return ((BooleanStringTyp)value != BooleanStringTyp.J) ? "Nein" : "Ja";
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Only the exact text "Ja" maps to J; null, other casing or any other text maps to N.
            return (value?.ToString() == "Ja") ? BooleanStringTyp.J : BooleanStringTyp.N;
        }      
    }

    public class Arbeitstag
    {
        /// <summary>
        /// Must be set before IsChecked is read or written, because both accessors dereference it
        /// without a null check.
        /// </summary>
        public AGHZusageTraegerTyp TraegerTyp;

        public WochentagTyp Wochentag { get; set; }

        public bool IsChecked
        {
            get
            {
                // A null weekday array counts as unchecked for every day.
                return TraegerTyp.regelmaessigearbeitstageneu != null
                    && TraegerTyp.regelmaessigearbeitstageneu.Contains(this.Wochentag);
            }

            set
            {
                // A lazy sequence over the current array without this weekday, with null treated
                // as empty. It is only run by the ToArray calls below, after the IsChecked read,
                // and before the array is replaced.
                var oldValue = (TraegerTyp.regelmaessigearbeitstageneu ?? Array.Empty<WochentagTyp>()).Where(x => x != Wochentag);

                if (value)
                {
                    // If the weekday is already present, the array is left as it is, so setting
                    // true twice does not replace it.
                    if (!IsChecked)
                    {
                        // Adds the weekday back and sorts by WochentagTyp's default ordering, so
                        // the array stays ordered whatever order days are checked in.
                        TraegerTyp.regelmaessigearbeitstageneu = oldValue
                    .Concat(new[] { Wochentag })
                    .OrderBy(x => x).ToArray();
                    }
                }
                else
                {
                    // Removing a day always stores a new array, so after unchecking the last day
                    // the property holds an empty array, not null.
                    TraegerTyp.regelmaessigearbeitstageneu = oldValue
                        .OrderBy(x => x).ToArray();
                }
            }
        }
    }

    /// <summary>
    /// Holds three settable values for binding and has no logic of its own.
    /// </summary>
    public class EmawRefAuftragMapping
    {
        public EmawRefAuftragMapping()
        {
        }

        public TeilnehmerEmawDaten TnEd { get; set; }

        public AuftraegeEmawNummern AuftragEd { get; set; }

        public string AuftragKürzel { get; set; }
    }
}
