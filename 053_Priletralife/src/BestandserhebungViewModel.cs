/*
 * Stores one inventory-survey entry for a DOSB page: club, association and sport identifiers, the
 * survey year, four member counts and a date. Each setter stores its value without checking it and
 * raises Changed for that property, even when the value is the same. Parent ties the entry to its
 * page view model.
 */
using Raldero.Components.UI;

namespace Priletra.life {
    public class BestandserhebungViewModel : ViewModelBase {
        DosbPageViewModel _Parent;
        string _Vereinsnummer;
        string _Verbandsnummer;
        string _Sportartennummer;
        int? _Jahrgang;
        int _Maktiv;
        int _Mpassiv;
        int _Waktiv;
        int _Wpassiv;
        /// <summary>
        /// Defaults to the local time at which the entry is created, so a new entry has a date
        /// before anyone edits it.
        /// </summary>
        private System.DateTime _Datum = System.DateTime.Now;

        /// <summary>
        /// Leaves Parent null until it is set later.
        /// </summary>
        public BestandserhebungViewModel() { }
        public BestandserhebungViewModel(DosbPageViewModel Parent) {
            // Goes through the Parent setter, so the change notification is raised from within the
            // constructor as well.
            this.Parent= Parent;
        }

        public DosbPageViewModel Parent {
            get => _Parent;
            set {
                _Parent = value;
                Changed(nameof(Parent));
            }
        }

        /// <summary>
        /// Der vollständige 10-stellige Code der Vereinsnummer
        /// </summary>
        public string Vereinsnummer {
            get => _Vereinsnummer;
            set {
                _Vereinsnummer = value;
                Changed(nameof(Vereinsnummer));
            }
        }

        /// <summary>
        /// Die mit dem 2-stellge Kennzeichen des Verbands ergänzte Vereinsnummer
        /// </summary>
        public string Verbandsnummer {
            get => _Verbandsnummer;
            set {
                _Verbandsnummer = value;
                Changed(nameof(Verbandsnummer));
            }
        }

        /// <summary>
        /// Die Verbandsnummer ergänzt um die 2-stellenge Sportartennumnmer der hier angezeigten Sportart
        /// </summary>
        public string Sportartennummer {
            get => _Sportartennummer;
            set {
                _Sportartennummer = value;
                Changed(nameof(Sportartennummer));
            }
        }

        /// <summary>
        /// Das Jahr, für das Daten erfasst werden soll - sollte dem Vorjahr des aktuellen Jahres gleich sein
        /// </summary>
        public int? Jahrgang {
            // Null means no year has been entered yet; nothing here enforces that it is the
            // previous year.
            get => _Jahrgang;
            set {
                _Jahrgang = value;
                Changed(nameof(Jahrgang));
            }
        }
        /// <summary>
        /// The four counts start at zero and accept any int value, including negative ones.
        /// </summary>
        public int Maktiv {
            get => _Maktiv;
            set {
                _Maktiv = value;
                Changed(nameof(Maktiv));
            }
        }

        public int Mpassiv {
            get => _Mpassiv;
            set {
                _Mpassiv = value;
                Changed(nameof(Mpassiv));
            }
        }

        public int Waktiv {
            get => _Waktiv;
            set {
                _Waktiv = value;
                Changed(nameof(Waktiv));
            }
        }

        public int Wpassiv {
            get => _Wpassiv;
            set {
                _Wpassiv = value;
                Changed(nameof(Wpassiv));
            }
        }

        public System.DateTime Datum {
            get => _Datum;
            set {
                _Datum = value;
                Changed(nameof(Datum));
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
