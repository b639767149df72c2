/*
 * Models a duration as a nullable integer unit plus a nullable double amount, with change
 * notification through the base class's RaisePropertyChanged. GetWertInEinheit converts the amount
 * between units by stepping one unit at a time along the ZeitraumEinheiten order. The ordering
 * operators, the CompareTo overloads and == all build on that conversion, bringing both sides to
 * the smaller of the two units or to minutes. A missing amount or unit makes a value incomplete:
 * incomplete values sort below filled ones, and the conversion reads a missing unit as minutes and
 * a missing amount as 0. The DateTime + operator applies the duration to a point in time, using
 * calendar months for the larger units.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Priletra.life.data.ValueTypeClasses
{
    /// <summary>
    /// für Standzeit, Dauer, etc. die aus Ganzzahl & Einheit bestehen.
    /// </summary>
    [DataContract(IsReference = true), Serializable]
    public class RelativerZeitraumType : CommonValueTypeBase, IComparable, IComparable<RelativerZeitraumType>, IComparable<Double>
    {
        #region --- Variablen ---
        /// <summary>
        /// Integer value of a ZeitraumEinheiten member. Null is read as minutes by GetWertInEinheit
        /// and ToString, and 8 is shown as UE by ToString.
        /// </summary>
        private Nullable<Int32> _einheit;
        /// <summary>
        /// Amount in the unit held by _einheit. Null marks the whole value as empty (see IsEmpty).
        /// </summary>
        private Nullable<Double> _wert;
        #endregion --- Variablen ---
        #region --- Konstruktoren ---
        public RelativerZeitraumType() :
            base() { }

        /// <summary>
        /// Assigns through the properties, so each assignment that changes a field raises its
        /// change notification.
        /// </summary>
        public RelativerZeitraumType(Int32 einheit, Double? wert)
        {
            Einheit = einheit;
            Wert = wert;
        }

        /// <summary>
        /// Copies unit and amount from another instance. A null source leaves both null, giving an
        /// empty value.
        /// </summary>
        public RelativerZeitraumType(RelativerZeitraumType Zeitraum)
        {
            Einheit = Zeitraum?.Einheit;
            Wert = Zeitraum?.Wert;
        }
        #endregion --- Konstruktoren ---

        #region --- Methoden ---
        /// <summary>
        /// Berechnung der Zeit in anderer Einheit
        /// </summary>
        /// <param name="TargetEinheit">gewünschte Einheit</param>
        /// <returns>Berechneter Zeitraum in der gewünschten Einheit</returns>
        public Double GetWertInEinheit(ZeitraumEinheiten TargetEinheit)
        {
            ZeitraumEinheiten Einheit1;
            Double OwnWert;
            // A missing unit is treated as minutes, so an amount with no unit converts like
            // Minuten. An empty amount returns 0.0 before any conversion.
            Einheit1 = (ZeitraumEinheiten)(Einheit ?? ((int)ZeitraumEinheiten.Minuten));
            if (!Wert.HasValue) return 0.0;
            OwnWert = Wert.Value;
            // To reach a larger unit, the amount is divided once per step while TargetEinheit
            // walks down to the source unit. Each case divides by the factor between TargetEinheit
            // and the unit just below it. Example: 90 Minuten to Stunden divides once by 60,
            // giving 1.5.
            while (TargetEinheit > Einheit1)
            {
                switch (TargetEinheit)
                {
                    case ZeitraumEinheiten.Stunden:
                        OwnWert = OwnWert / 60.0;
                        break;
                    case ZeitraumEinheiten.Tage:
                        OwnWert = OwnWert / 24;
                        break;
                    case ZeitraumEinheiten.Wochen:
                        OwnWert = OwnWert / 7;
                        break;
                    case ZeitraumEinheiten.Monate:
                        // From weeks, the conversion to months uses 7 days per week and 30.434375
                        // days per month. From days or smaller, the extra decrement skips the week
                        // step, so the days are divided by 30.434375 directly.
                        if (Einheit1 == ZeitraumEinheiten.Wochen)
                            OwnWert = OwnWert * 7 / 30.434375;
                        else
                        {
                            OwnWert = OwnWert / 30.434375;
                            TargetEinheit--;
                        }
                        break;
                    case ZeitraumEinheiten.Quartale:
                        OwnWert = OwnWert / 3;
                        break;
                    case ZeitraumEinheiten.Halbjahre:
                        OwnWert = OwnWert / 2;
                        break;
                    case ZeitraumEinheiten.Jahre:
                        OwnWert = OwnWert / 2;
                        break;
                }
                TargetEinheit--;
            }
            // To reach a smaller unit, the amount is multiplied once per step while TargetEinheit
            // walks up to the source unit. Each case multiplies by the factor between the unit
            // just above and TargetEinheit. Example: 2 Tage to Minuten multiplies by 60 at Minuten
            // and by 24 at Stunden, giving 2880.
            while (TargetEinheit < Einheit1)
            {
                switch (TargetEinheit)
                {
                    case ZeitraumEinheiten.Minuten:
                        OwnWert = OwnWert * 60.0;
                        break;
                    case ZeitraumEinheiten.Stunden:
                        OwnWert = OwnWert * 24;
                        break;
                    case ZeitraumEinheiten.Tage:
                        // From weeks, a day step is a factor of 7. From months or larger, the
                        // extra increment skips Wochen, so 1 Monat becomes 30.434375 Tage.
                        if (Einheit1 == ZeitraumEinheiten.Wochen)
                            OwnWert = OwnWert * 7;
                        else
                        {
                            OwnWert = OwnWert * 30.434375;
                            TargetEinheit++;
                        }
                        break;
                    case ZeitraumEinheiten.Wochen:
                        // Converts months to weeks: 30.434375 days per month, divided by 7 days
                        // per week.
                        OwnWert = OwnWert * 30.434375 / 7;
                        break;
                    case ZeitraumEinheiten.Monate:
                        OwnWert = OwnWert * 3;
                        break;
                    case ZeitraumEinheiten.Quartale:
                        OwnWert = OwnWert * 2;
                        break;
                    case ZeitraumEinheiten.Halbjahre:
                        OwnWert = OwnWert * 2;
                        break;
                }
                TargetEinheit++;
            }
            return OwnWert;
        }
        #endregion --- Methoden ---

        #region --- Eigenschaften ---
        /// <summary>
        /// Wert in Einheit formatiert
        /// </summary>
        public String WertEinheit
        {
            // Returns the same text as ToString, exposed as a property.
            get { return ToString(); }
        }
        /// <summary>
        /// Feld ist nicht ausgefüllt und hat keinen Wert
        /// </summary>
        [JsonIgnore]
        public Boolean IsEmpty
        {
            // Depends only on Wert, so an amount without a unit does not count as empty.
            get { return !Wert.HasValue; }
        }
        /// <summary>
        /// Formatierte Ausgabe von Wert + Einheit
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (!Wert.HasValue) return "keine Angabe";
            // An amount without a unit is labelled with the Minuten name, matching how
            // GetWertInEinheit reads a missing unit. Unit 8 has no enum member and is shown as UE;
            // other integers use the enum's ToString.
            if (Wert.HasValue && !Einheit.HasValue)
                return $"{Wert.Value} {ZeitraumEinheiten.Minuten}";
            if (Wert.HasValue && Einheit.HasValue)
            {
                var Einheit1 = Einheit.Value == 8 ? "UE" : ((ZeitraumEinheiten)Einheit.Value).ToString();
                return $"{Wert.Value} {Einheit1}";
            }
            return "--";
        }
        #endregion --- Eigenschaften ---

        #region --- Operatoren ---
        public static Boolean operator >(RelativerZeitraumType Zeit1, RelativerZeitraumType Zeit2)
        {
            // Defined as the negation of <=. An incomplete or null left side is therefore never
            // greater, and a filled left side is greater than an incomplete or null right side.
            return !(Zeit1 <= Zeit2);
        }

        public static Boolean operator <(RelativerZeitraumType Zeit1, RelativerZeitraumType Zeit2)
        {
            // Defined as the negation of >=. An incomplete left side is less than any filled right
            // side, and two incomplete sides are not less than each other.
            return !(Zeit1 >= Zeit2);
        }

        public static Boolean operator >=(RelativerZeitraumType Zeit1, RelativerZeitraumType Zeit2)
        {
            // Holds whenever the right side is null or incomplete, even if the left is also empty.
            // Otherwise both sides are converted to the smaller unit. Example: 2 Stunden >= 90
            // Minuten compares 120 with 90 in Minuten.
            if (ReferenceEquals(Zeit1, Zeit2) || Zeit2 is null || (!Zeit2.Einheit.HasValue || !Zeit2.Wert.HasValue)) return true;
            if (Zeit1 is null || (!Zeit1.Einheit.HasValue || !Zeit1.Wert.HasValue)) return false;
            var Einheit = (ZeitraumEinheiten)System.Math.Min(Zeit1.Einheit.Value, Zeit2.Einheit.Value);
            return Zeit1.GetWertInEinheit(Einheit) >= Zeit2.GetWertInEinheit(Einheit);
        }

        public static Boolean operator <=(RelativerZeitraumType Zeit1, RelativerZeitraumType Zeit2)
        {
            // Mirror of >=: a null or incomplete left side always satisfies <=.
            if (ReferenceEquals(Zeit1, Zeit2) || Zeit1 is null || (!Zeit1.Einheit.HasValue || !Zeit1.Wert.HasValue)) return true;
            if (Zeit2 is null || (!Zeit2.Einheit.HasValue || !Zeit2.Wert.HasValue)) return false;
            var Einheit = (ZeitraumEinheiten)System.Math.Min(Zeit1.Einheit.Value, Zeit2.Einheit.Value);
            return Zeit1.GetWertInEinheit(Einheit) <= Zeit2.GetWertInEinheit(Einheit);
        }

        public static Boolean operator ==(RelativerZeitraumType Zeit1, RelativerZeitraumType Zeit2)
        {
            if (ReferenceEquals(Zeit1, Zeit2)) return true;
            if (Zeit1 is null || Zeit2 is null) return false;
            // Two values are equal when unit and amount match exactly, or when both convert to the
            // same number of minutes, so 1 Stunde == 60 Minuten. An empty side converts to 0.0 and
            // so matches a zero duration, and a missing unit counts as minutes.
            return (Zeit1.Einheit == Zeit2.Einheit && Equals(Zeit1.Wert, Zeit2.Wert)) ||
                    Equals(Zeit1.GetWertInEinheit(ZeitraumEinheiten.Minuten), Zeit2.GetWertInEinheit(ZeitraumEinheiten.Minuten));
        }

        public static Boolean operator !=(RelativerZeitraumType Address1, RelativerZeitraumType Address2)
        {
            return !(Address1 == Address2);
        }
        #endregion --- Operatoren ---


        /// <summary>
        /// Without an amount or a unit, the date comes back unchanged. Units 0 to 3 are added as
        /// exact minutes or days.
        /// </summary>
        public static DateTime operator +(DateTime Von, RelativerZeitraumType Dauer)
        {
            if (!Dauer.Wert.HasValue) return Von;
            if (!Dauer.Einheit.HasValue) return Von;
            switch (Dauer.Einheit.Value)
            {
                case 0:
                    return Von.AddMinutes(Dauer.Wert.Value);
                case 1:
                    return Von.AddMinutes(Dauer.Wert.Value * 60);
                case 2:
                    return Von.AddDays(Dauer.Wert.Value);
                case 3:
                    return Von.AddDays(Dauer.Wert.Value * 7);
                default:
                    // Units 4 to 7 become a month count. Any other unit leaves diff at 0, so the
                    // date is returned unchanged.
                    double diff = 0;
                    switch (Dauer.Einheit.Value)
                    {
                        case 4:
                            diff = Dauer.Wert.Value;
                            break;
                        case 5:
                            diff = Dauer.Wert.Value * 3;
                            break;
                        case 6:
                            diff = Dauer.Wert.Value * 6;
                            break;
                        case 7:
                            diff = Dauer.Wert.Value * 12;
                            break;
                    }

                    // The int cast drops the fraction, which is then added as that share of the
                    // days in the month reached. Example: 1.5 Monate first adds one month, then
                    // half of that month's length, which is 15 days for a 30-day month.
                    var newDate = Von.AddMonths((int)diff);
                    return newDate.AddDays(DateTime.DaysInMonth(newDate.Year, newDate.Month) * (diff % 1));
            }
        }

        #region --- IComparable ---

        /* Die Klasse ist implementiere mit IComparable
         *  
         * obj < 0 == this precedes obj in the sort order
         * obj = 0 == the same sort order
         * obj > 0 == this follows obj in the sort order
         * 
         */
        /// <summary>
        /// Gleichheit liegt nur bei demselben Objekt vor
        /// </summary>
        /// <param name="o">Das Objekt, das verglichen wird</param>
        /// <returns>true, wenn es sich um dasselbe Objekt handelt</returns>
        public override Boolean Equals(Object o)
        {
            // Matches only the same instance, while == also compares unit and amount. Two equal
            // durations held in distinct instances are therefore == but not Equals.
            if (ReferenceEquals(o, this)) return true;
            return false;
        }

        /// <summary>
        /// Vergleich von RelativerZeitraumType-Werten mit IComparable
        /// </summary>
        /// <param name="obj">Die Objekte, die verglichen werden</param>
        /// <returns>Gibt das Ergebnis an, ob einzelne Werte kleiner, gleich oder größer verglichen werden</returns>
        public Int32 CompareTo(Object obj)
        {
            // A null, foreign-typed or incomplete argument sorts before a filled instance (returns
            // 1) and level with an empty one (returns 0).
            if (obj == null || !(obj is RelativerZeitraumType) ||
                (!((RelativerZeitraumType)obj).Einheit.HasValue || !((RelativerZeitraumType)obj).Wert.HasValue))
            {
                if (Einheit.HasValue && Wert.HasValue) return 1;
                return 0;
            }
            // Otherwise the < and > operators decide, converting both sides to the smaller unit.
            if (this < (RelativerZeitraumType)obj) return -1;
            if (this > (RelativerZeitraumType)obj) return 1;
            return 0;
        }

        /// <summary>
        /// Vergleich von RelativerZeitraumType-Werten mit IComparable
        /// </summary>
        /// <param name="other">Die Objekte, die verglichen werden</param>
        /// <returns>Gibt das Ergebnis an, ob einzelne Werte kleiner, gleich oder größer verglichen werden</returns>
        public Int32 CompareTo(RelativerZeitraumType other)
        {
            // Follows the same rules as CompareTo(Object), without the type check.
            if (other is null || (!other.Einheit.HasValue || !other.Wert.HasValue))
            {
                if (Einheit.HasValue && Wert.HasValue) return 1;
                return 0;
            }
            if (this < other) return -1;
            if (this > other) return 1;
            return 0;
        }

        /// <summary>
        /// Vergleich von RelativerZeitraumType-Werten mit IComparable
        /// </summary>
        /// <param name="other">Die Objekte, die verglichen werden</param>
        /// <returns>Gibt das Ergebnis an, ob einzelne Werte kleiner, gleich oder größer verglichen werden</returns>
        public Int32 CompareTo(Double other)
        {
            // NaN is handled like an empty argument. Any other number is read as minutes, so 2
            // Stunden compared with 100 gives 1 (120 against 100).
            if (Double.IsNaN(other))
            {
                if (Einheit.HasValue && Wert.HasValue) return 1;
                return 0;
            }
            return GetWertInEinheit(ZeitraumEinheiten.Minuten).CompareTo(other);
        }
        #endregion --- IComparable ---
        /// <summary>
        /// Hashwert muss über Properties einzeln ermittelt werden, da Kindklasse für Werte nicht mehr Vergleich als komplettes Objekt möglich ist!
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Adds the hash codes of Wert and Einheit, with a null part contributing 0.
            return Wert.GetHashCode() + Einheit.GetHashCode();
        }

        #region ++++ Eigenschaften ++++
        /// <summary>
        /// The members must keep their numeric order from smallest to largest unit.
        /// GetWertInEinheit steps through the units with ++ and --, and the operators pick the
        /// smaller unit with Math.Min, so inserting or reordering members changes every conversion.
        /// </summary>
        public enum ZeitraumEinheiten
        {
            Minuten = 0,
            Stunden = 1,
            Tage = 2,
            Wochen = 3,
            Monate = 4,
            Quartale = 5,
            Halbjahre = 6,
            Jahre = 7
        }

        /// <summary>
        /// Einheit des Zeitraums oder System.Nullable<Enums.ZeitEinheiten> + Wert 
        /// </summary>
        [DataMember, MaxLength(20)]
        public Nullable<Int32> Einheit
        {
            set
            {
                // Returns early for an unchanged value so that no change notification is raised
                // for it.
                if (value == _einheit) return;
                _einheit = value;
                RaisePropertyChanged(nameof(Einheit));
            }
            get { return _einheit; }
        }
        /// <summary>
        /// Wert der Zeitdauer oder System.Nullable<Double> ohne weitere Angaben
        /// </summary>
        [DataMember]
        public Nullable<Double> Wert
        {
            set
            {
                if (Nullable.Equals(value, _wert)) return;
                _wert = value;
                RaisePropertyChanged(nameof(Wert));
                // IsEmpty is derived from Wert, so its notification is raised here as well.
                RaisePropertyChanged(nameof(IsEmpty));
            }
            get { return _wert; }
        }
        #endregion ++++ Eigenschaften ++++
    }
}
