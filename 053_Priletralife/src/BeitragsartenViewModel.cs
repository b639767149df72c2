/*
 * Holds one row of a contribution-type summary: its label, its database key, a count and a sum.
 * Each setter stores the value and raises a change notification under its own property name, so
 * bound views update as the values are filled in. No values are derived here.
 */
using Raldero.Components.UI;



namespace Priletra.life
{
    public class BeitragsartenViewModel
        : ViewModelBase
    {
        private string _Bezeichnung = null!;
        public string Bezeichnung
        {
            get => _Bezeichnung;
            set
            {
                _Bezeichnung = value;
                Changed(nameof(Bezeichnung));
            }
        }

        private int _DbID;
        public int DbID
        {
            get => _DbID;
            set
            {
                _DbID = value;
                Changed(nameof(DbID));
            }
        }

        /// <summary>
        /// The row's count, set by whoever builds the summary.
        /// </summary>
        private int _Anzahl;
        public int Anzahl
        {
            get => _Anzahl;
            set
            {
                _Anzahl = value;
                Changed(nameof(Anzahl));
            }
        }

        /// <summary>
        /// Kept as a decimal, for money amounts without binary rounding.
        /// </summary>
        private decimal _Summe;
        public decimal Summe
        {
            get => _Summe;
            set
            {
                _Summe = value;
                Changed(nameof(Summe));
            }
        }

        protected override bool ChangeTrackingEnabled
            => false;
    }
}
