using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Raldero.Infrastructure;
using Raldero.Types;

namespace Priletra.life.data.ValueTypeClasses
{
    /// <summary>
    /// Date range from Von to Bis. Either side may be null, which leaves that side open, and both
    /// null means no range at all. The text forms that ToString writes are the ones ParseString and
    /// TryParseString read back.
    /// </summary>
    [Serializable, DataContract(IsReference = true)]
    public class ZeitraumType : CommonValueTypeBase, IComparable, IDateRangeEditValue, INotifyPropertyChanged, IConvertible
    {
        [DataMember()]
        public DateTime? Bis
        {
            get
            {
                return bis;
            }
            set
            {
                SetValue(ref bis, value, nameof(Bis));

                // Always automatically invoke the following check methods whenever the properties of Zeitraum changes.
                UpdateDependentProperties();
                // Bis is also exposed as End, so bindings on the alias need their own
                // notification.
                RaisePropertyChanged(nameof(End));
            }
        }

        private DateTime? bis;
        [DataMember()]
        public DateTime? Von
        {
            get
            {
                return von;
            }
            set
            {
                SetValue(ref von, value, nameof(Von));

                // Always automatically invoke the following check methods whenever the properties of Zeitraum changes.
                UpdateDependentProperties();
                // Von is also exposed as Start, so bindings on the alias need their own
                // notification.
                RaisePropertyChanged(nameof(Start));
            }
        }

        private DateTime? von;

        public ZeitraumType()
        {
        }

        public ZeitraumType(ZeitraumType Zeitraum)
        {
            // A null source gives an empty range.
            this.Von = Zeitraum?.Von;
            this.Bis = Zeitraum?.Bis;
        }

        public ZeitraumType(DateTime? From, DateTime? To)
        {
            this.Von = From;
            this.Bis = To;
        }

        /// <summary>
        /// A range from From on, with an open end.
        /// </summary>
        public ZeitraumType(DateTime? From) : this(From, null)
        {
        }

        /// <summary>
        /// Dates go through DateTime.Parse with the current culture, so text that is not a date
        /// throws FormatException. "ab dem" and "seit dem" both give an open end; the wording only
        /// reflects whether the start lay in the future when the text was written.
        /// </summary>
        public static ZeitraumType ParseString(string value)
        {
            if (string.IsNullOrWhiteSpace(value) || value == "keine Angabe" || value == "keine Zeitraumangabe")
            {
                return new ZeitraumType();
            }
            else if (value.StartsWith("ab dem "))
            {
                return new ZeitraumType(DateTime.Parse(value.Substring(7)), null);
            }
            else if (value.StartsWith("seit dem "))
            {
                return new ZeitraumType(DateTime.Parse(value.Substring(9)), null);
            }
            else if (value.StartsWith("bis zum "))
            {
                return new ZeitraumType(null, DateTime.Parse(value.Substring(8)));
            }
            else if (value.StartsWith("am "))
            {
                // "am" and a single date without '-' both set both sides to the same value.
                return new ZeitraumType(DateTime.Parse(value.Substring(3)), DateTime.Parse(value.Substring(3)));
            }
            else if (!value.Contains("-"))
            {
                return new ZeitraumType(DateTime.Parse(value), DateTime.Parse(value));
            }
            else
            {
                // Splits on every '-' and uses only the first two pieces, so the dates themselves
                // must not contain '-'.
                var Splits = value.Split('-');

                var V = Splits[0].Trim();
                var B = Splits[1].Trim();

                // Bei einem kurzen String ist davon auszugehen dass es sich letztendlich bei z.B. 27.01.2012 - 17:00 nur
                // um eine Zeitangabe handelt
                // Exakt kann aber auch sein wenn das Startdatum nur wenig kürzer ist und ein Versehen vorliegt z.B.  
                // "von '01.01.2010 - 1.1.2010' nach '01.01.2010 - 01.01.2010' 
                if ((V.Length - B.Length) > (4) && !DateTime.TryParseExact(B, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.CurrentCulture, DateTimeStyles.None, out _))
                {
                    DateTime V1 = DateTime.Parse(V);

                    // The start keeps its own time. The end takes the start's date plus the time
                    // of day parsed from the second piece.
                    return new ZeitraumType(V1, V1.Date.AddTicks(DateTime.Parse(B).TimeOfDay.Ticks));
                }
                else
                {
                    return new ZeitraumType(DateTime.Parse(V), DateTime.Parse(B));
                }
            }
        }

        /// <summary>
        /// A null zeitraum is replaced by a new instance. An existing instance is changed in place,
        /// and only the parsed sides are assigned. For example, "ab dem 01.02.2014" sets Von and
        /// leaves a previous Bis as it was. Empty or placeholder text returns true without touching
        /// the instance.
        /// </summary>
        public static bool TryParseString(string value, ref ZeitraumType zeitraum)
        {
            var successfullyParsed = false;
            if (zeitraum == null)
            {
                zeitraum = new ZeitraumType();
            }

            if (string.IsNullOrWhiteSpace(value) || value == "keine Angabe" || value == "keine Zeitraumangabe")
            {
                successfullyParsed = true;
            }


            else if (value.StartsWith("ab dem "))
            {
                successfullyParsed = DateTime.TryParse(value.Substring(7), out var result);
                if (successfullyParsed)
                {
                    zeitraum.Von = result;
                }
            }
            else if (value.StartsWith("seit dem "))
            {
                successfullyParsed = DateTime.TryParse(value.Substring(9), out var result);
                if (successfullyParsed)
                {
                    zeitraum.Von = result;
                }
            }
            else if (value.StartsWith("bis zum "))
            {
                successfullyParsed = DateTime.TryParse(value.Substring(8), out var result);
                if (successfullyParsed)
                {
                    zeitraum.Bis = result;
                }
            }
            else if (value.StartsWith("am "))
            {
                successfullyParsed = DateTime.TryParse(value.Substring(3), out var result);
                if (successfullyParsed)
                {
                    zeitraum.Von = result;
                    zeitraum.Bis = result;
                }
            }
            else if (!value.Contains("-"))
            {
                successfullyParsed = DateTime.TryParse(value, out var result);
                if (successfullyParsed)
                {
                    zeitraum.Von = result;
                    zeitraum.Bis = result;
                }
            }

            else
            {
                var Splits = value.Split('-');

                var V = Splits[0].Trim();
                var B = Splits[1].Trim();

                // Bei einem kurzen String ist davon auszugehen dass es sich letztendlich bei z.B. 27.01.2012 - 17:00 nur
                // um eine Zeitangabe handelt
                // Exakt kann aber auch sein wenn das Startdatum nur wenig kürzer ist und ein Versehen vorliegt z.B.  
                // "von '01.01.2010 - 1.1.2010' nach '01.01.2010 - 01.01.2010' 
                if ((V.Length - B.Length) > (4) && !DateTime.TryParseExact(B, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.CurrentCulture, DateTimeStyles.None, out _))
                {
                    successfullyParsed = DateTime.TryParse(V, out var V1);
                    // If the start parses but the end does not, false is returned and neither side
                    // is assigned.
                    if (successfullyParsed && DateTime.TryParse(B, out var B1))
                    {
                        zeitraum.Von = V1;
                        zeitraum.Bis = V1.Date.AddTicks(B1.TimeOfDay.Ticks);
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    successfullyParsed = DateTime.TryParse(V, out var V1);
                    if (successfullyParsed && DateTime.TryParse(B, out var B1))
                    {
                        zeitraum.Von = V1;
                        zeitraum.Bis = B1;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return successfullyParsed;
        }

        /// <summary>
        /// Wenn Start- und Enddatum gleich sind wird Date zurückgeliefert ansonsten NULL. Nimmt beim Setzen die Start- und Endzeiten mit.
        /// </summary>
        [Browsable(false)]
        [NotMapped()]
        public DateTime? Date
        {
            get
            {
                // Times are ignored in the comparison: 01.02.2014 08:00 to 01.02.2014 17:00 gives
                // 01.02.2014.
                if (Von.HasValue && Bis.HasValue && Von.Value.Date == Bis.Value.Date)
                {
                    return Von.Value.Date;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Moves both sides to the new day and keeps each existing time of day. A side that
                // was null becomes midnight of that day, and a null value clears both sides. Von
                // is assigned first, so its notifications fire while Bis still holds the old
                // value.
                Von = Von.HasValue && value.HasValue ? value.Value.Date.AddTicks(Von.Value.TimeOfDay.Ticks) : value?.Date;
                Bis = Bis.HasValue && value.HasValue ? value.Value.Date.AddTicks(Bis.Value.TimeOfDay.Ticks) : value?.Date;
            }
        }

        public string ToString(bool withTime)
        {
            // The default placeholder is one of the texts ParseString maps back to an empty range.
            return ToString(withTime, "keine Zeitraumangabe");
        }

        public string ToString(bool withTime, string NullText)
        {
            if (!Von.HasValue && !Bis.HasValue)
            {
                return NullText;
            }
            else if (Von.HasValue && !Bis.HasValue)
            {
                // The wording depends on the clock at formatting time: a start after DateTime.Now
                // reads "ab dem", otherwise "seit dem". Dates are written in the current culture's
                // short format.
                if (Von.Value > DateTime.Now)
                {
                    // A time is appended only when withTime is set and the time of day is not
                    // exactly midnight.
                    return "ab dem " + Von.Value.ToShortDateString() + (withTime && Von.Value.TimeOfDay.Ticks > 0 ? " " + Von.Value.ToShortTimeString() : "");
                }
                else
                {
                    return "seit dem " + Von.Value.ToShortDateString() + (withTime && Von.Value.TimeOfDay.Ticks > 0 ? " " + Von.Value.ToShortTimeString() : "");
                }
            }
            else if (!Von.HasValue && Bis.HasValue)
            {
                return "bis zum " + Bis.Value.ToShortDateString() + (withTime && Bis.Value.TimeOfDay.Ticks > 0 ? " " + Bis.Value.ToShortTimeString() : "");
            }
            else if (Von.Value == Bis.Value)
            {
                // Exact equality including time. The same day with different times falls through
                // to the next branch.
                return "am " + Bis.Value.ToShortDateString() + (withTime && Bis.Value.TimeOfDay.Ticks > 0 ? " " + Bis.Value.ToShortTimeString() : "");
            }
            else if (Von.Value.Date == Bis.Value.Date)
            {
                // Both times are always written here, regardless of withTime, in the short form
                // that the length rule in ParseString reads back.
                return string.Format("{0} {1} - {2}", Von.Value.ToShortDateString(), Von.Value.ToShortTimeString(), Bis.Value.ToShortTimeString());
            }
            else
            {
                return string.Format("{0} - {1}", Von.Value.ToShortDateString() + (withTime && Von.Value.TimeOfDay.Ticks > 0 ? " " + Von.Value.ToShortTimeString() : ""), Bis.Value.ToShortDateString() + (withTime && Bis.Value.TimeOfDay.Ticks > 0 ? " " + Bis.Value.ToShortTimeString() : ""));
            }
        }

        public override string ToString()
        {
            return ToString(false);
        }

        public string ToString(string NullText)
        {
            return ToString(false, NullText);
        }

        /// <summary>
        /// Prüft ob die Datumsangabe innerhalb des Zeitraumes, oder bei Vorhandensein von Enddatum auch wie bei
        /// Dekantiernachweisen am Zieltag, eingehalten ist.
        /// </summary>
        /// <param name="CheckDate">
        /// Das Prüfdatum.
        /// </param>
        /// <param name="SupressExceptionsWithValue">
        /// Nullable und gibt somit im folgenden Fall das Ergebnis zurück:
        ///   Enddatum ist vor Startdatum.
        /// </param>
        /// <param name="AllowOverlappingStartAndEndingDay">
        /// Bei TRUE sind gemeinsame Tagesgrenzen möglich wie z.B. der im Dekantiernachweis bestehende Fall dass der
        /// Vorgang am Zieltag beendet wird.
        /// </param>
        /// <param name="MustContainFullTimespan">
        /// Das Prüfdatum muss, speziell bei Bereichen mit Zeit, den kompletten Zeitraum überspannen. Meist will man ja
        /// nur bestimmte Tage greifen.
        /// </param>
        public bool Contains(DateTime CheckDate, bool? SupressExceptionsWithValue = null, bool AllowOverlappingStartAndEndingDay = false, bool MustContainFullTimespan = false)
        {
            // An inverted range throws ArgumentException, or returns SupressExceptionsWithValue
            // when that has a value. A missing Von or Bis leaves that side unbounded.
            if (Von.HasValue && Bis.HasValue)
            {
                if (Von.Value > Bis.Value)
                {
                    if (SupressExceptionsWithValue.HasValue)
                    {
                        return SupressExceptionsWithValue.Value;
                    }
                    else
                    {
                        throw new ArgumentException("Der Zeitraum ist ungültig. Das Enddatum liegt vor dem Beginndatum.", nameof(CheckDate));
                    }
                }
            }

            // With MustContainFullTimespan the full date and time are compared, otherwise only the
            // dates. If AllowOverlappingStartAndEndingDay is false, both ends are inclusive. If it
            // is true, both comparisons are strict, so the boundary itself lies outside. Example
            // for 01.02.2014 to 28.02.2014 with CheckDate 28.02.2014: false gives true, and true
            // gives false.
            if (MustContainFullTimespan)
            {
                if ((Von.HasValue && ((!AllowOverlappingStartAndEndingDay && CheckDate >= Von.Value) || (AllowOverlappingStartAndEndingDay && CheckDate > Von.Value))) || !Von.HasValue)
                {
                    if ((Bis.HasValue && ((!AllowOverlappingStartAndEndingDay && CheckDate <= Bis.Value) || (AllowOverlappingStartAndEndingDay && CheckDate < Bis.Value))) || !Bis.HasValue)
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                if ((Von.HasValue && ((!AllowOverlappingStartAndEndingDay && CheckDate.Date >= Von.Value.Date) || (AllowOverlappingStartAndEndingDay && CheckDate.Date > Von.Value.Date))) || !Von.HasValue)
                {
                    if ((Bis.HasValue && ((!AllowOverlappingStartAndEndingDay && CheckDate.Date <= Bis.Value.Date) || (AllowOverlappingStartAndEndingDay && CheckDate.Date < Bis.Value.Date))) || !Bis.HasValue)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Prüft ob der Zeitraum CheckZeitraum mit seinem Beginn- oder Enddatum in diesem Zeitraum enthalten ist.
        /// Fehlt beim zu prüfenden Zeitraum das Beginn- oder Enddatum, gilt er als enthalten.
        /// </summary>
        /// <param name="CheckZeitraum">
        /// Der Zeitraum der geprüft werden soll.
        /// </param>
        /// <param name="MustContainFullTimespan">
        /// Bei TRUE werden Beginn- und Enddatum des zu prüfenden Zeitraumes mit Zeit übergeben.
        /// </param>
        /// <param name="SupressExceptionsWithValue">
        /// Nullable und gibt somit in den folgenden Fällen das Ergebnis zurück:
        /// 1) wenn der zu prüfende Zeitraum invalide ist, z.B. bei Startdatum nach Enddatum (wenn Start- und Enddatum
        /// vorhanden sind).
        /// 2) Bei Vergleich 'zu diesem Zeitpunkt' handelt es sich um einen Stichtagsvergleich und läuft hier somit in die
        /// Exception 'Datum liegt als Enddatum vor Beginndatum'. Hier wird auf diesen Rückgabewert gelaufen.
        /// </param>
        /// <param name="AllowOverlappingEndingDay">
        /// Bei TRUE sind gemeinsame Endtage für den gegenüberzustellenden Zeitraum WIE DEKANTIERNACHWEIS möglich.
        /// </param>
        public bool Contains(ZeitraumType CheckZeitraum, bool MustContainFullTimespan = false, bool? SupressExceptionsWithValue = null, bool AllowOverlappingEndingDay = false)
        {
            if (CheckZeitraum == null)
            {
                throw new ArgumentNullException(nameof(CheckZeitraum));
            }

            // Only the checked range's order is tested here. An inverted own range is handled by
            // the inner Contains(DateTime) calls.
            if (CheckZeitraum.Von.HasValue && CheckZeitraum.Bis.HasValue)
            {
                if (CheckZeitraum.Von.Value > CheckZeitraum.Bis.Value)
                {
                    if (SupressExceptionsWithValue.HasValue)
                    {
                        return SupressExceptionsWithValue.Value;
                    }
                    else
                    {
                        throw new ArgumentException("Der zu prüfende Zeitraum ist ungültig. Das Enddatum liegt vor dem Beginndatum.", nameof(CheckZeitraum));
                    }
                }
            }
            if (MustContainFullTimespan)
            {
                // Returns false only when both ends of CheckZeitraum lie outside this range; a
                // missing end, or one end inside, is enough for true. Example with this range as
                // 2014: 15.12.2013 to 15.01.2014 gives true, and 2013 to 2015 gives false.
                if (CheckZeitraum.Von.HasValue && !Contains(CheckZeitraum.Von.Value, SupressExceptionsWithValue, AllowOverlappingEndingDay, false))
                {
                    if (CheckZeitraum.Bis.HasValue && !Contains(CheckZeitraum.Bis.Value, SupressExceptionsWithValue, AllowOverlappingEndingDay, false))
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                if (CheckZeitraum.Von.HasValue && !Contains(CheckZeitraum.Von.Value.Date, SupressExceptionsWithValue, AllowOverlappingEndingDay, false))
                {
                    if (CheckZeitraum.Bis.HasValue && !Contains(CheckZeitraum.Bis.Value.Date, SupressExceptionsWithValue, AllowOverlappingEndingDay, false))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Gibt den Zeitraum komplett ohne Zeit zurück.
        /// </summary>
        public ZeitraumType WithoutTime()
        {
            // Returns a new instance and leaves this one unchanged.
            return new ZeitraumType(Von?.Date, Bis?.Date);
        }

        public static bool operator ==(ZeitraumType left, ZeitraumType right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if ((object)left == null || (object)right == null)
            {
                return false;
            }

            // Compares exact values including time. Two null sides count as equal.
            return left.Von == right.Von && left.Bis == right.Bis;
        }

        public static bool operator !=(ZeitraumType left, ZeitraumType right) => !(left == right);

        public override bool Equals(object obj)
        {
            if (!(obj is ZeitraumType other))
            {
                return false;
            }

            return this == other;
        }

        /// <summary>
        /// Matches ==, but follows the mutable Von and Bis, so changing them while the instance is
        /// a hash key changes its hash.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(Von, Bis);

        int IComparable.CompareTo(object obj)
        {

            if (obj == null)
            {
                return 1;
            }
            if (!(obj is ZeitraumType zeitraumType))
            {
                throw new ArgumentException("ZeitRaumType kann nicht mit " + obj.GetType().FullName + " verglichen werden", nameof(obj));
            }

            // A fully open range sorts after everything. Otherwise ranges order by Von, where a
            // missing Von counts as DateTime.MinValue so open starts come first. Ties order by
            // Bis, where a missing Bis counts as DateTime.MaxValue so open ends come last.
            var thisIsInfinity = Von == null && Bis == null;
            var zeitraumTypeIsInfinity = zeitraumType.Von == null && zeitraumType.Bis == null;

            if (thisIsInfinity && zeitraumTypeIsInfinity)
            {
                return 0;
            }
            else if (thisIsInfinity)
            {
                return 1;
            }
            else if (zeitraumTypeIsInfinity)
            {
                return -1;
            }

            var thisVon = Von ?? DateTime.MinValue;
            var zeitraumTypeVon = zeitraumType.Von ?? DateTime.MinValue;

            var result = thisVon.CompareTo(zeitraumTypeVon);
            if (result != 0)
            {
                return result;
            }

            var thisBis = Bis ?? DateTime.MaxValue;
            var zeitraumTypeBis = zeitraumType.Bis ?? DateTime.MaxValue;

            return thisBis.CompareTo(zeitraumTypeBis);
        }

        /// <summary>
        /// Gibt an ob es sich um ein gültiges Zeitraum handelt, also ob Von&lt;=Bis ist
        /// </summary>
        [JsonIgnore]
        public bool IsValidTimespan
        {
            get
            {
                // A range with an open side is never valid here.
                return Von.HasValue && Bis.HasValue && Von.Value <= Bis.Value;
            }
        }

        /// <summary>
        /// Prüft ob der Zeitraum unbegrenzt ist, also kein Beginn oder kein Ende definiert ist
        /// </summary>
        [JsonIgnore]
        public bool IsInfinityTimespan
        {
            get
            {
                return !Von.HasValue || Bis == null;
            }
        }

        /// <summary>
        /// Zeitspanne zwischen Von und Bis, wird DateTime.MaxValue angenommen wenn Bis leer ist
        /// </summary>
        [JsonIgnore]
        public TimeSpan TimeSpan
        {
            get
            {
                // Missing sides become DateTime.MinValue and MaxValue, so an open range yields a
                // very large span and an inverted range a negative one.
                return (Bis ?? DateTime.MaxValue) - (Von ?? DateTime.MinValue);
            }
        }

        /// <summary>
        /// Gesamtzahl der innerhalb des Zeitraumes enthaltenen Monate.
        /// </summary>
        public int GetTotalMonths()
        {
            // Counts the calendar months touched, with both end days included. 31.01.2014 to
            // 01.02.2014 gives 2, and 15.01.2014 to 14.01.2015 gives 13. currentMonth starts at 0,
            // which no Month value has, so the first day always counts. When Bis falls on an
            // earlier day than Von, the loop does not run and 0 is returned. An open side makes
            // the loop walk every day to DateTime.MinValue or MaxValue.
            DateTime x = Von.GetValueOrDefault(DateTime.MinValue);
            DateTime y = Bis.GetValueOrDefault(DateTime.MaxValue);
            double totaldays = (y.Date - x.Date).TotalDays + 1;
            int iteration = 0;
            int currentMonth = 0;
            for (int i = 0; i < totaldays; i++)
            {
                DateTime testDate = x.AddDays(i);
                if (currentMonth != testDate.Month)
                {
                    iteration++;
                    currentMonth = testDate.Month;
                }
            }
            return iteration;
        }

        /// <summary>
        ///   Berechnet alle Tage des Zeitraums. Wenn Von oder Bis nicht angegeben ist bzw. Bis kleiner als StartDate ist, bekommt man eine leere ListeZurück.
        /// </summary>
        /// <param name="StartDate">Rückgabe kommt erst ab diesem Tag. Für unendliche Zeiträume notwendig</param>
        public System.Collections.Generic.IEnumerable<DateTime> GetDays(DateTime StartDate = default)
        {
            // An iterator: nothing runs until enumeration, and Von and Bis are read at that time.
            // An explicit StartDate is not clamped to Von.
            if (StartDate == default(DateTime))
            {
                StartDate = Von.GetValueOrDefault();
            }

            // Either side missing yields nothing, since an open range has no last day.
            if (!Von.HasValue || !Bis.HasValue)
            {
                yield break;
            }
            if (StartDate > Bis.GetValueOrDefault())
            {
                yield break;
            }

            // Each day keeps the time of day of StartDate. Von 01.02.2014 08:00 and Bis 03.02.2014
            // 00:00 give a span of 1.67 days, so only 01.02 08:00 and 02.02 08:00 are returned.
            for (int i = 0; i <= (Bis.GetValueOrDefault() - StartDate).TotalDays; i++)
            {
                yield return StartDate.AddDays(i);
            }
        }

        /// <summary>
        /// Gibt FALSE zurück wenn ein Datum gesetzt ist.
        /// </summary>
        [JsonIgnore]
        public bool IsEmpty
        {
            get
            {
                return !Von.HasValue && !Bis.HasValue;
            }
        }

        /// <summary>
        /// Gibt an, ob die Zeiträume irgendeinen Zeitraum gemeinsam haben, z.B. ist 2014 Überschneidung mit 2014-2015.
        /// </summary>
        public bool Intersect(ZeitraumType Zeitraum)
        {
            // Each Contains only checks whether an end of one range falls inside the other, so the
            // second call is needed when Zeitraum spans this range completely. Passing false makes
            // an inverted range give false instead of throwing. A null Zeitraum throws
            // ArgumentNullException from the first call.
            return Contains(Zeitraum, false, false) || Zeitraum.Contains(this, false, false);
        }

        /// <summary>
        /// Gives back if this is a valid month timespan from the first to the last day of the month, e.g. 01.2.2014 - 28.2.2014
        /// </summary>
        [JsonIgnore]
        public bool IsExactlyOneMonth
        {
            get
            {
                // Compares with ==, so Von and Bis must equal exactly what the helpers return, and
                // both must fall in the same month and year.
                return Von.HasValue && Bis.HasValue && DateTimeHelper.FirstDayInMonth(Von.Value) == Von.Value && DateTimeHelper.LastDayInMonth(Bis.Value) == Bis.Value && Von.Value.Month == Bis.Value.Month && Von.Value.Year == Bis.Value.Year;
            }
        }

        /// <summary>
        /// Prüft ob der Zeitraum aus exakt einem Monat besteht, also z.B. auch 1.2.2014 - 14.2.2014 gültig
        /// </summary>
        public bool IsOneMonth()
        {
            // Days and times are ignored: 01.02.2014 to 14.02.2014 counts, as does 01.02.2014 to
            // 28.02.2014.
            return Von.HasValue && Bis.HasValue && Von.Value.Month == Bis.Value.Month && Von.Value.Year == Bis.Value.Year;
        }

        [NotMapped()]
        public DateTime? Start
        {
            get
            {
                return Von;
            }
            set
            {
                // Writes go through Von, whose setter raises the Start and derived notifications.
                this.Von = value;
            }
        }

        [NotMapped()]
        public DateTime? End
        {
            get
            {
                return Bis;
            }
            set
            {
                // Writes go through Bis, whose setter raises the End and derived notifications.
                this.Bis = value;
            }
        }

        /// <summary>
        /// Erzeugt eine ZeitraumType Instanz, die im Designer als IDateRangeEditValue verwendet wird.
        /// </summary>
        /// <returns></returns>
        public static IDateRangeEditValue CreateInstance()
        {
            return new ZeitraumType();
        }

        /// <summary>
        /// Only ToString(IFormatProvider) and ToType are supported. Every other conversion throws
        /// NotSupportedException.
        /// </summary>
        public TypeCode GetTypeCode()
        {
            return System.TypeCode.Object;
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        public byte ToByte(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        public char ToChar(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        public double ToDouble(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        public short ToInt16(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        public int ToInt32(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        public long ToInt64(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        public float ToSingle(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        public string ToString(IFormatProvider provider)
        {
            // The provider is not used; formatting uses the current culture.
            return ToString();
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            // Returns this whatever conversionType is asked for.
            return this;
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        public ulong ToUInt64(IFormatProvider provider)
        {

            throw new NotSupportedException();
        }

        private void UpdateDependentProperties()
        {
            // Every property derived from Von or Bis must be listed here, or bindings on it will
            // not refresh when a side changes.
            RaisePropertyChanged(nameof(Date));
            RaisePropertyChanged(nameof(IsValidTimespan));
            RaisePropertyChanged(nameof(IsInfinityTimespan));
            RaisePropertyChanged(nameof(TimeSpan));
            RaisePropertyChanged(nameof(IsEmpty));
            RaisePropertyChanged(nameof(IsExactlyOneMonth));
        }
    }
}
