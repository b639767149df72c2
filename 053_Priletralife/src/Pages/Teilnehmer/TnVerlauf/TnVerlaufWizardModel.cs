/*
 * Wraps a responsibility database entry so its fields can be bound as view-model properties. Each
 * property reads and writes straight through to DbEntry. While DbEntry is null, every setter does
 * nothing and the getters return fallbacks: null, a placeholder text, a new empty period or status
 * 0. Successful writes call Changed, and change tracking is switched off. WizardOperations is
 * declared here as an empty partial class.
 */
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    internal partial class WizardOperations
    {
    }

    public class ZuständigkeitenViewModel : ViewModelBase
    {
        /// <summary>
        /// Leaves DbEntry null, so every setter is ignored until an entry is assigned.
        /// </summary>
        public ZuständigkeitenViewModel()
        {

        }

        public ZuständigkeitenViewModel(ZustaendigkeitenBase DbEntry)
        {
            this.DbEntry = DbEntry;
        }

        /// <summary>
        /// Stored through the base class's GetValue and SetValue rather than a field of its own.
        /// </summary>
        public ZustaendigkeitenBase DbEntry
        {
            get { return GetValue<ZustaendigkeitenBase>(); }
            set { SetValue(value); }
        }

        public Zustaendigkeiten Zustaendigkeit
        {
            get { return DbEntry?.Zustaendigkeit; }
            set
            {
                if (DbEntry != null)
                {
                    DbEntry.Zustaendigkeit = value;
                    // Signals the change only after the entry itself has been updated.
                    Changed();
                }
            }
        }

        public string Bezeichnung
        {
            // The placeholder is only displayed. Setting a value without an entry still stores
            // nothing.
            get { return DbEntry == null ? "Bezeichnung konnte nicht geladen werden!" : DbEntry.Bezeichnung; }
            set
            {
                if (DbEntry != null)
                {
                    DbEntry.Bezeichnung = value;
                    Changed();
                }
            }
        }

        public Mitarbeiter Mitarbeiter
        {
            get { return DbEntry?.Mitarbeiter; }
            set
            {
                if (DbEntry != null)
                {
                    DbEntry.Mitarbeiter = value;
                    Changed();
                }
            }

        }
        public ZeitraumType Zeitraum
        {
            // Without an entry, each read returns a new ZeitraumType, so changes made to the
            // returned value are lost.
            get { return DbEntry == null ? new ZeitraumType() : DbEntry.Zeitraum; }
            set
            {
                if (DbEntry != null)
                {
                    DbEntry.Zeitraum = value;
                    Changed();
                }
            }
        }

        public int Status
        {
            // Status is 0 when no entry is loaded.
            get { return DbEntry == null ? 0 : DbEntry.Status; }
            set
            {
                if (DbEntry != null)
                {
                    DbEntry.Status = value;
                    Changed();
                }
            }
        }

        public TechDatenType TechDaten
        {
            get { return DbEntry?.TechDaten; }
            set
            {
                if (DbEntry != null)
                {
                    DbEntry.TechDaten = value;
                    Changed();
                }
            }
        }

        /// <summary>
        /// Change tracking is switched off here, unlike in the deadline editor, which turns it on.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }

}
