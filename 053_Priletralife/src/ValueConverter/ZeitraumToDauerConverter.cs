/*
 * Computes the length of a ZeitraumType as a DauerObj, which holds the span in seconds, prints it
 * in the largest fitting unit and orders by that length. Convert creates a new DauerObj on each
 * call and leaves it empty unless both Von and Bis are set. ConvertBack does nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace Priletra.life.ValueConverter {
    [ValueConversion(typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType), typeof(string))]
    public class ZeitraumToDauerConverter : IValueConverter {
        #region some logic
        public class DauerObj : IComparable {
            private readonly double? Seconds;
            /// <summary>
            /// Empty durations sort below filled ones. A DauerObj with seconds compares greater
            /// than null, a non-DauerObj or an empty one, two empty ones compare equal, and
            /// otherwise the seconds decide.
            /// </summary>
            public int CompareTo(object obj) {
                if (obj == null) return this.Seconds.HasValue ? 1 : 0;
                if (!(obj is DauerObj)  || !((DauerObj)obj).Seconds.HasValue) return this.Seconds.HasValue ? 1 : 0;
                if (!Seconds.HasValue) return -1;
                return Seconds.Value.CompareTo(((DauerObj)obj).Seconds.Value);
            }

            public override string ToString() {
                if (!Seconds.HasValue) return "";
                var Current = Einheiten.GetEnumerator();
                Tuple<int, string> Result = null;
                // Walks the units in ascending order and keeps the last one not greater than
                // Seconds. For 5400 seconds, 1, 60 and 3600 are kept and 86400 is larger, so the
                // text is 1.5 Std with the current culture's decimal mark. Below one second, or
                // for a negative span, the first unit is taken, giving for instance 0.5 Sek, and
                // beyond a year J stays chosen.
                while (Current.MoveNext()) {
                    if (Current.Current.Item1 > Seconds) {
                        if (Result != null) break; else {
                            Result = Current.Current;
                            break;
                        }
                    }
                    Result = Current.Current;

                }
                return (Seconds / Result.Item1).Value.ToString("0.0") + Result.Item2;
            }

            public DauerObj(double? Seconds = null) {
                this.Seconds = Seconds;
            }

            /// <summary>
            /// The units must stay sorted by size for the loop in ToString. A month counts as 30
            /// days and a year as 365.
            /// </summary>
            private static readonly IEnumerable<Tuple<int, string>> Einheiten = new[] {
                    new Tuple<int, string>(1, " Sek"),
                    new Tuple<int, string>(60, " Min"),
                    new Tuple<int, string>(3600, " Std"),
                    new Tuple<int, string>(3600 * 24, " Tg"),
                    new Tuple<int, string>(3600 * 24 * 7, " Wo"),
                    new Tuple<int, string>(3600 * 24 * 30, " Mon"),
                    new Tuple<int, string>(3600 * 24 * 365, " J")
            };
        }
        #endregion

        private static ZeitraumToDauerConverter _Instance;
        private ZeitraumToDauerConverter() { }
        public static ZeitraumToDauerConverter Instance {
            get {
                if (_Instance == null) {
                    _Instance = new ZeitraumToDauerConverter();
                }
                return _Instance;
            }
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (value != null && value is Priletra.life.data.ValueTypeClasses.ZeitraumType) {
                var d = (Priletra.life.data.ValueTypeClasses.ZeitraumType)value;
                if (d.Von.HasValue && d.Bis.HasValue) {
                    return new DauerObj((d.Bis - d.Von).Value.TotalSeconds);
                } else {
                    return new DauerObj();
                }
            } else {
                return new DauerObj();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return Binding.DoNothing;
        }
    }
}
