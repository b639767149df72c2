/*
 * Describes one conflict found when a resource is booked for a period. ErrorSource holds the
 * cause, ErrorTyp says whether the planned or the real period is affected, IsWarning marks a mere
 * warning, and ErrorBy optionally holds the other booking's holder. ErrorText turns this into a
 * German message for display.
 */
using System;

namespace Priletra.common
{
    public class RessourcenZuweisungCheckErrorViewModel : ViewModelBase
    {
        public enum ErrorSources
        {
            Zuweisung, Verfügbarkeit, Anzahl
        }

        public enum ErrorTypes
        {
            GeplantZeitraum, RealZeitraum
        }

        public RessourcenZuweisungCheckErrorViewModel(ErrorSources Source, ErrorTypes Typ, bool IsWarning = false)
        {
            ErrorSource = Source;
            ErrorTyp = Typ;
            this.IsWarning = IsWarning;
        }

        /// <summary>
        /// Records ErrorBy, which only the Zuweisung text uses.
        /// </summary>
        public RessourcenZuweisungCheckErrorViewModel(ErrorSources Source, ErrorTypes Typ, String ErrorBy, bool IsWarning = false)
            : this(Source, Typ, IsWarning)
        {
            this.ErrorBy = ErrorBy;
        }

        public ErrorSources ErrorSource { get; set; }
        public ErrorTypes ErrorTyp { get; set; }
        public bool IsWarning { get; set; }

        public String ErrorBy { get; set; }

        /// <summary>
        /// Only ErrorSource picks the text; ErrorTyp and IsWarning do not change it. For Zuweisung
        /// with ErrorBy "Team A", the text reads "... einer anderen Buchung von Team A in diesem
        /// Zeitraum ...", and null ErrorBy leaves out the " von" part. A value outside the three
        /// sources gives an empty string.
        /// </summary>
        public String ErrorText
        {
            get
            {
                if (ErrorSource == ErrorSources.Verfügbarkeit)
                    return "Die Buchung in diesem Zeitraum ist aufgrund der Verfügbarkeit der Ressource nicht durchführbar.";
                else if (ErrorSource == ErrorSources.Zuweisung)
                    return "Die Buchung steht im Konflikt einer anderen Buchung" + (ErrorBy != null ? " von " + ErrorBy : string.Empty) + " in diesem Zeitraum und ist daher nicht durchführbar.";
                else if (ErrorSource == ErrorSources.Anzahl)
                    return "Die Buchung ist aufgrund der maximal möglichen Anzahl in diesem Zeitraum nicht durchführbar.";
                else
                    return string.Empty;
            }
        }
    }
}
