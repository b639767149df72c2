/*
 * Holds one participant's row in a BAMF transaction list: participation history, current stage,
 * file numbers, test dates, admission status, billing and participation status. Values live in
 * ViewModelBase storage via GetValue/SetValue. The TnV and Abschnitt setters pass callbacks, so
 * the derived properties Tn and AktAbschnittBezeichnung are re-announced when their source
 * changes.
 */
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.IngeManager;
using System;

namespace Priletra.life
{
    public class BamfTransaktionenTnViewModel : ViewModelBase
    {
        public PersonenBase Tn
        {
            // Reads through TnV without a null check, so TnV must be set before Tn is read.
            get => TnV.Teilnehmer;
        }

        public Teilnahmeverlauf TnV
        {
            get => GetValue<Teilnahmeverlauf>();
            set => SetValue(value, TnvChanged);
        }

        /// <summary>
        /// Runs after TnV is set, because Tn has no storage of its own.
        /// </summary>
        void TnvChanged()
        {
            Changed(nameof(Tn));
        }

        public String Aktenzeichen
        {
            get => GetValue<String>();
            set => SetValue(value);
        }

        public DateTime? Geburtsdatum
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }

        /// <summary>The day the participant changed payer; null while the payer has not changed.</summary>
        public DateTime? ZahlerWechselAm
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public DateTime? DatumEinstufungstest
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public DateTime? DatumAbschlusstestOrientierungskurs
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public DateTime? DatumAbschlusstestSprache
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public TeilnahmeverlaufsStufen Abschnitt
        {
            get => GetValue<TeilnahmeverlaufsStufen>();
            set => SetValue(value, AbschnittChanged);
        }

        /// <summary>
        /// Re-announces the derived stage name whenever Abschnitt is replaced.
        /// </summary>
        void AbschnittChanged()
        {
            Changed(nameof(AktAbschnittBezeichnung));
        }

        public String AktAbschnittBezeichnung
        {
            get
            {
                // Uses the stage's name when a stage is assigned; otherwise it shows the stored
                // reason for having no stage. Abschnitt must be set first.
                if (Abschnitt.Auftragsstufe != null)
                {
                    return Abschnitt.Auftragsstufe.Bezeichnung;
                }
                else
                {
                    return Abschnitt.GrundKeineStufe;
                }
            }

        }

        public String AktenzeichenHerkunft
        {
            get => GetValue<String>();
            set => SetValue(value);
        }

        public Boolean Anmelden
        {
            get => GetValue<Boolean>();
            set => SetValue(value);
        }

        public BamfZulassungsstatus? Zulassungsstatus
        {
            get => GetValue<BamfZulassungsstatus?>();
            set => SetValue(value);
        }

        public TnAbrAwModel Abrechnung
        {
            get => GetValue<TnAbrAwModel>();
            set => SetValue(value);
        }

        public Teilnahmestatus TnStatus
        {
            get => GetValue<Teilnahmestatus>();
            set => SetValue(value);
        }

        protected override bool ChangeTrackingEnabled => false;
    }

}
