using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Priletra.life
{
    /// <summary>
    /// Datentype für die asynchrone Ermittlung der Users
    /// </summary>
    public class MaEinAusteigType : INotifyPropertyChanged
    {
        /// <summary>
        /// Person ID -> für Drill Down
        /// </summary>
        public int PersonID { get; set; }

        /// <summary>
        /// Name des Teilnehmers
        /// </summary>
        public NameType TnName { get; set; }

        /// <summary>
        /// Null when TnName is null.
        /// </summary>
        public string? TnNameDisplay
        {
            get
            {
                return TnName?.ToString(NameType.NameFormat.VornameNachname);
            }
        }

        /// <summary>
        /// Bezeichung der Maßnahme
        /// </summary>
        public string Maßnahme { get; set; }

        /// <summary>
        /// Zeitraum in dem die Maßnahme statt findet
        /// </summary>
        public ZeitraumType FörderZeitraum { get; set; }

        /// <summary>
        /// Ein oder Ausstiegsdatum des Teilnehmers
        /// </summary>
        public DateTime EinAusstiegsDatum { get; set; }

        /// <summary>
        /// SVNummer des Einsteigers
        /// </summary>
        public string SvNummer { get; set; }

        /// <summary>
        /// Legt fest, ob es sich um eine Rehamaßnahme handelt
        /// </summary>
        public bool Reha { get; set; }

        /// <summary>
        /// zeigt die jeweils ausgewählte Nummer an
        /// </summary>
        public string Nr
        {
            get
            {
                // Null when no reference number of the selected kind exists; SingleOrDefault
                // throws if the list holds that kind more than once.
                return RefNrList.Where(r => r.Item1 == (int)CurrentRefNrArt).Select(r => r.Item2).SingleOrDefault();
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Starts on this kind until the view model's RefNrArt setter changes it.
        /// </summary>
        private RefNrArten _currentRefNrArt = RefNrArten.IndividuelleSynchronisationsnummer;
        /// <summary>
        /// Die ausgewählte Referenznummerart
        /// </summary>
        public RefNrArten CurrentRefNrArt
        {
            get
            {
                return _currentRefNrArt;
            }
            set
            {
                _currentRefNrArt = value;
                // Only Nr is reported, since Nr is the value computed from this setting.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Nr"));
            }
        }

        private List<WritableTuple<int, string>> _RefNrList = new();
        /// <summary>
        /// zugehörige Referenznummern
        /// </summary>
        public List<WritableTuple<int, string>> RefNrList
        {
            get
            {
                return _RefNrList;
            }
            set
            {
                _RefNrList = value;
                // Nr also depends on this list but is not reported as changed here.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RefNrList"));
            }
        }
    }
}
