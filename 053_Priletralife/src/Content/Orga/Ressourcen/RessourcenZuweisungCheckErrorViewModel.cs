/*
 * Describes one conflict found while checking a resource booking. It records where the conflict
 * came from (another booking, the resource's availability or the maximum count), which period kind
 * it concerns, whether it is only a warning, and optionally who made the conflicting booking.
 * ErrorText builds the German message from ErrorSource alone. ErrorTyp and IsWarning do not change
 * the text.
 */
using DevExpress.Mvvm.DataAnnotations;
using Raldero.Components.UI;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Orga.Ressourcen
{
    public class RessourcenZuweisungCheckErrorViewModel : ViewModelBase
    {
        public RessourcenZuweisungCheckErrorViewModel(ErrorSources Source, ErrorTypes Typ, bool IsWarning = false)
        {
            ErrorSource = Source;
            ErrorTyp = Typ;
            this.IsWarning = IsWarning;
        }
        /// <summary>
        /// ErrorBy appears in ErrorText only when the source is Zuweisung. For the other sources it
        /// is ignored.
        /// </summary>
        public RessourcenZuweisungCheckErrorViewModel(ErrorSources Source, ErrorTypes Typ, string ErrorBy, bool IsWarning = false) : this(Source, Typ, IsWarning)
        {
            this.ErrorBy = ErrorBy;
        }

        public ErrorSources ErrorSource { get; set; } = ErrorSources.Zuweisung;
        public ErrorTypes ErrorTyp { get; set; } = ErrorTypes.GeplantZeitraum;
        public bool IsWarning { get; set; } = false;
        public string? ErrorBy { get; set; } = null;
        public string ErrorText
        {
            get
            {
                // For example, Zuweisung with ErrorBy "A" yields "...einer anderen Buchung von A
                // in diesem Zeitraum...". With ErrorBy null, the " von" part is left out. A value
                // outside the three enum members gives an empty string.
                return ErrorSource == ErrorSources.Verfügbarkeit ? "Die Buchung in diesem Zeitraum ist aufgrund der Verfügbarkeit der Ressource nicht durchführbar."
                    : ErrorSource == ErrorSources.Zuweisung ? "Die Buchung steht im Konflikt einer anderen Buchung" + (ErrorBy != null ? " von " + ErrorBy : string.Empty) + " in diesem Zeitraum und ist daher nicht durchführbar."
                    : ErrorSource == ErrorSources.Anzahl ? "Die Buchung ist aufgrund der maximal möglichen Anzahl in diesem Zeitraum nicht durchführbar."
                    : string.Empty;
            }
        }

        public enum ErrorSources
        {
            Zuweisung,
            Verfügbarkeit,
            Anzahl
        }

        public enum ErrorTypes
        {
            GeplantZeitraum,
            RealZeitraum
        }
        protected override bool ChangeTrackingEnabled => false;
    }
}
