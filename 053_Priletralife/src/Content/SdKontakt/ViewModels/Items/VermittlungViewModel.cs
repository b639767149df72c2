/*
 * Shows one placement result read-only. ReadValues copies the effective date, placement kind,
 * occupation, status and tech data and builds the participant's name. WriteValues throws
 * NotSupportedException, so edits cannot be saved through it.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life.Content.SdKontakt.ViewModels.Items
{
    internal class VermittlungViewModel : SingleDbDataItemViewModel<Massnahmeergebnisse>
    {
        public VermittlungViewModel(Massnahmeergebnisse item) : base(item)
        { }

        public override bool SupportsTechDaten => true;

        /// <summary>
        /// Von holds VermittlungWirksamAb and Beruf holds Taetigkeit; these property names differ
        /// from the entity fields they are read from.
        /// </summary>
        public DateTime? Von { get => GetValue<DateTime?>(); set => SetValue(value); }

        public int? Art { get => GetValue<int?>(); set => SetValue(value); }

        public string Beruf { get => GetValue<string>(); set => SetValue(value); }

        public int? Status { get => GetValue<int?>(); set => SetValue(value); }

        public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }

        public string TeilnehmerDisplayText { get => GetValue<string>(); set => SetValue(value); }

        #region Methods

        public override void ReadValues(Massnahmeergebnisse item)
        {
            Von = item.VermittlungWirksamAb;
            Art = item.Vermittlungsart;
            Beruf = item.Taetigkeit;
            // Follows Teilnahmeverlauf to Teilnehmer to Name without null checks, so both must be
            // loaded; the name is formatted surname first.
            TeilnehmerDisplayText = item.Teilnahmeverlauf.Teilnehmer.Name.ToString(NameType.NameFormat.NachnameVorname);
            Status = item.PostVermittlungsstatus;
            TechDaten = item.TechDaten;
            ResetChangeTracker();
        }

        public override void WriteValues(Massnahmeergebnisse item) => throw new NotSupportedException();
        #endregion
    }
}
