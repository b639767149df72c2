/*
 * Defines the common shape of a statistic query. A subclass supplies display metadata and a Load
 * method that fills Wert and Einzelposten for a date range. The base raises change notifications
 * when either is set, so bound views refresh after Load. WertEinheit renders Wert through the
 * subclass's Format string.
 */
using System.Collections.Generic;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    /// <summary>
    /// Holds one line item behind a query result: an ID, a text, an optional number and its unit
    /// text, which SubEntryConverter formats for display.
    /// </summary>
    public class BaseSubEntry : ISubEntry
    {
        public string Beschreibung { get; set; }
        public int ID { get; set; }
        public double? Wert { get; set; }
        public string Einheit { get; set; }
    }

    public abstract class QmAbfrageBase : ViewModelBase
    {
        #region "Weitere Abfragebeschreibungen"
        public abstract int OrderIndex { get; set; }
        public abstract string Gruppe { get; set; }
        public abstract string Name { get; set; }
        public abstract string Format { get; set; }
        public abstract string Beschreibung { get; set; }
        #endregion

        #region "Laden der Abfrage"
        public abstract void Load(ZeitraumType Zeitraum);
        #endregion

        #region "WPF Bindung"

        private double? _Wert;
        public virtual double? Wert
        {
            get => _Wert;
            set
            {
                _Wert = value;
                // WertEinheit is also announced because it is computed from Wert and has no setter
                // to raise its own notification.
                Changed(nameof(Wert));
                Changed(nameof(WertEinheit));

            }
        }

        /// <summary>
        /// Starts as an empty array, so bindings see an empty list rather than null before Load
        /// runs.
        /// </summary>
        private IEnumerable<ISubEntry> _Einzelposten = new BaseSubEntry[0];
        public virtual IEnumerable<ISubEntry> Einzelposten
        {
            get => _Einzelposten;
            set
            {
                _Einzelposten = value;
                Changed(nameof(Einzelposten));

            }
        }
        #endregion

        /// <summary>
        /// Gibt die Abfragen zurück welche Untereinträge sind (Standard = this)
        /// </summary>
        public virtual IEnumerable<QmAbfrageBase> Abfragen()
        {
            return new[] { this };
        }
        public string WertEinheit
        {
            get
            {
                // With no value a single space is returned instead of formatting null. For
                // example, Format "{0:N0}" with Wert 12 gives "12".
                if (Wert.HasValue == false)
                    return " ";
                return string.Format(Format, Wert);
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
