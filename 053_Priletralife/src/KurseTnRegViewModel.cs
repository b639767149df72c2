using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.executor;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    #region KurseTnRegViewModel

    /// <summary>
    /// Presents one participant registration for a lesson, with attendance, status, lateness and
    /// primary caregiver.
    /// </summary>
    public class KurseTnRegViewModel : ViewModelBase
    {
        private UnterrichteTnReg _DbEntry;
        /// <summary>
        /// Null means no attendance has been recorded yet.
        /// </summary>
        private UnterrichtAnwesenheitenStatus? _Anwesenheit;
        private string _PrimärerBetreuer;

        #region [ViewModel]

        /// <summary>
        /// Change tracking is switched off; edits are raised only through Changed.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region [c'tor]

        public KurseTnRegViewModel()
        {
        }

        /// <summary>
        /// Wraps the registration loaded from the database; without an entry, Status falls back to
        /// Registriert and TechDaten is null.
        /// </summary>
        public KurseTnRegViewModel(UnterrichteTnReg DbEntry)
        {
            this._DbEntry = DbEntry;
        }
        #endregion

        #region [Properties]

        /// <summary>
        /// Ruft den Datenbankeintrag der Teilnehmerregistrierung ab oder legt ihn fest.
        /// </summary>
        public UnterrichteTnReg DbEntry
        {
            get
            {
                return this._DbEntry;
            }
            set
            {
                this._DbEntry = value;
                // Status and TechDaten are read from DbEntry, so their changes are raised as well.
                Changed(nameof(DbEntry));
                Changed(nameof(Status));
                Changed(nameof(TechDaten));
            }
        }

        /// <summary>
        /// Ruft die Anwesenheit ab oder legt sie fest.
        /// </summary>
        public UnterrichtAnwesenheitenStatus? Anwesenheit
        {
            get
            {
                return this._Anwesenheit;
            }
            set
            {
                this._Anwesenheit = value;
                Changed(nameof(Anwesenheit));
            }
        }
        /// <summary>
        /// Ruft den Status des Registrierungseintrages ab.
        /// </summary>
        public KursteilnehmerStatus Status { get { return (KursteilnehmerStatus)(DbEntry?.Status ?? (int)KursteilnehmerStatus.geplant); } }
        /// <summary>
        /// Ruft die technischen Daten des Eintrages ab.
        /// </summary>
        public TechDatenType TechDaten { get { return DbEntry?.TechDaten; } }

        /// <summary>
        /// Ruft die Verspätungszeit ab oder legt sie fest.
        /// </summary>
        public int Verspätungszeit { get; set; }
        /// <summary>
        /// Ruft den Auftragsnamen ab oder legt ihn fest.
        /// </summary>
        public string Auftragname { get; set; }
        /// <summary>
        /// Ruft den Namen des Kursteilnehmers ab oder legt ihn fest.
        /// </summary>
        public NameType TeilnehmerName { get; set; }
        /// <summary>
        /// Ruft den Zeitraum des Teilnehmers ab oder legt ihn fest.
        /// </summary>
        public ZeitraumType TnZeitraum { get; set; }
        /// <summary>
        /// Ruft den formatierten Namen des Kursteilnehmers ab.
        /// </summary>
        public string Teilnehmer => TeilnehmerName == null ? string.Empty : TeilnehmerName.ToString(NameType.NameFormat.VornameNachname);

        /// <summary>
        /// Ruft den primären Betreuer ab oder legt ihn fest.
        /// </summary>
        public string PrimärerBetreuer
        {
            get { return this._PrimärerBetreuer; }
            set
            {
                this._PrimärerBetreuer = value;
                Changed(nameof(PrimärerBetreuer));
            }
        }
        #endregion
    }
    #endregion
}
