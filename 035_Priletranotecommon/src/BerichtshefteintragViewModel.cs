/*
 * Wraps one stored report-entry text record as a bindable view model. The entity constructor
 * copies the record's values into properties, taking the period from the parent entry and the
 * attendance type from the record or, failing that, the parent. Every property setter stores its
 * value and then calls the base class's Changed().
 */
namespace Priletra.note.common
{
    public class BerichtshefteintragViewModel : Raldero.Components.UI.ViewModelBase
    {
        public BerichtshefteintragViewModel()
        {
        }

        /// <summary>
        /// Always returns false to the base class.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// Chains to the parameterless constructor first; dbEntry and dbEntry.Eintrag must both be
        /// non-null, or the reads below throw NullReferenceException.
        /// </summary>
        public BerichtshefteintragViewModel(Priletra.life.data.EntityClasses.BerichtshefteEinträgeTexte dbEntry) : this()
        {
            this.BerichtsheftEintragText = dbEntry;
            // The period is read from the parent entry (dbEntry.Eintrag), not from the text record
            // itself.
            this.Zeitraum = dbEntry.Eintrag.Zeitraum;
            this.Zeit = dbEntry.Zeit;
            // The stored unit is cast straight to the nullable enum, so a number that is not a
            // defined member passes through unchanged.
            this.ZeitEinheit = (Raldero.Types.Enums.BerichtsheftZeitraumEinheit?)dbEntry.ZeitEinheit;
            this.Eintrag = dbEntry.Inhalt;
            // Same unchecked cast for the status value.
            this.Status = (Raldero.Types.Enums.BerichtshefteintragStatus)dbEntry.Status;
            // The record's own deviating attendance type wins; for example, with
            // AbweichenderAnwesenheitstyp null and Eintrag.Anwesenheitstyp 2, Anwesenheitstyp
            // becomes 2.
            this.Anwesenheitstyp = dbEntry.AbweichenderAnwesenheitstyp ?? dbEntry.Eintrag.Anwesenheitstyp;
        }

        private Priletra.life.data.EntityClasses.BerichtshefteEinträgeTexte _BerichtsheftEintragText;
        public Priletra.life.data.EntityClasses.BerichtshefteEinträgeTexte BerichtsheftEintragText
        {
            get => _BerichtsheftEintragText;
            // Changed() runs on every assignment, even when the new value equals the old one.
            set { _BerichtsheftEintragText = value; Changed(); }
        }

        private Priletra.life.data.ValueTypeClasses.ZeitraumType _Zeitraum;
        public Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum
        {
            get => _Zeitraum;
            set { _Zeitraum = value; Changed(); }
        }

        private Raldero.Types.Enums.BerichtsheftZeitraumEinheit? _ZeitEinheit;
        public Raldero.Types.Enums.BerichtsheftZeitraumEinheit? ZeitEinheit
        {
            get => _ZeitEinheit;
            set { _ZeitEinheit = value; Changed(); }
        }

        private double? _Zeit;
        public double? Zeit
        {
            get => _Zeit;
            set { _Zeit = value; Changed(); }
        }

        private Raldero.Types.Enums.BerichtshefteintragStatus _Status;
        public Raldero.Types.Enums.BerichtshefteintragStatus Status
        {
            get => _Status;
            set { _Status = value; Changed(); }
        }

        private string _Eintrag;
        public string Eintrag
        {
            get => _Eintrag;
            set { _Eintrag = value; Changed(); }
        }

        private int _Anwesenheit;
        public int Anwesenheitstyp
        {
            get => _Anwesenheit;
            set { _Anwesenheit = value; Changed(); }
        }

    }
}
