/*
 * Wraps one BetriebeTätigkeiten row for editing. ReadValues copies the entity's fields into
 * observable properties and resets change tracking, and WriteValues copies the edited values back
 * field by field. Two helper methods keep readable texts for the minimum age and the minimum
 * school qualification in step with their numeric values.
 */
using Priletra.life.data.EntityClasses;
using static Priletra.life.Enumerations.Listings;
using System.Linq;

namespace Priletra.life.Content.SdKontakt.ViewModels.Items
{
    public class BetriebTätigkeitViewModel : SingleDbDataItemViewModel<BetriebeTätigkeiten>
    {
        public BetriebTätigkeitViewModel()
        { }

        public BetriebTätigkeitViewModel(BetriebeTätigkeiten item) : base(item)
        { }

        public override bool SupportsTechDaten => true;

        #region Properties

        public int Id { get => GetValue<int>(); set => SetValue(value); }

        public string Tätigkeit { get => GetValue<string>(); set => SetValue(value); }

        public string DKZ { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Setting MinAlter also passes UpdateMinAlterDisplayText to SetValue, so
        /// MinAlterDisplayText follows the number; MinSchulabschluss below does the same with its
        /// own display text.
        /// </summary>
        public int? MinAlter { get => GetValue<int?>(); set => SetValue(value, UpdateMinAlterDisplayText); }

        public int? MinSchulabschluss { get => GetValue<int?>(); set => SetValue(value, UpdateMinSchulabschlussDisplayText); }

        public string Führerscheinklassen { get => GetValue<string>(); set => SetValue(value); }

        public string Bemerkungen { get => GetValue<string>(); set => SetValue(value); }

        public string MinSchulabschlussDisplayText { get => GetValue<string>(); set => SetValue(value); }

        public string MinAlterDisplayText { get => GetValue<string>(); set => SetValue(value); }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Id is read here, but WriteValues never writes it back, so the key is not edited through
        /// this model.
        /// </summary>
        public override void ReadValues(BetriebeTätigkeiten item)
        {
            Id = item.ID;
            Tätigkeit = item.Tätigkeit;
            DKZ = item.DKZ;
            MinAlter = item.MinAlter;
            MinSchulabschluss = item.MinSchulabschluss;
            Führerscheinklassen = item.Führerscheinklassen;
            Bemerkungen = item.Bemerkungen;
            ResetChangeTracker();
        }

        public override void WriteValues(BetriebeTätigkeiten item)
        {
            // The static Equals compares boxed values and accepts null on either side, so each
            // field is assigned only when it actually differs; every field below follows this
            // pattern.
            if (!Equals(item.Tätigkeit, Tätigkeit))
            {
                item.Tätigkeit = Tätigkeit;
            }

            if (!Equals(item.DKZ, DKZ))
            {
                item.DKZ = DKZ;
            }

            if (!Equals(item.MinAlter, MinAlter))
            {
                item.MinAlter = MinAlter;
            }

            if (!Equals(item.MinSchulabschluss, MinSchulabschluss))
            {
                item.MinSchulabschluss = MinSchulabschluss;
            }

            if (!Equals(item.Führerscheinklassen, Führerscheinklassen))
            {
                item.Führerscheinklassen = Führerscheinklassen;
            }

            if (!Equals(item.Bemerkungen, Bemerkungen))
            {
                item.Bemerkungen = Bemerkungen;
            }

            ResetChangeTracker();
        }

        private void UpdateMinSchulabschlussDisplayText()
        {
            // Looks the ID up in the Schulabschlüsse listing; with no match, or with
            // MinSchulabschluss null, FirstOrDefault yields null and the text is cleared.
            MinSchulabschlussDisplayText = Schulabschlüsse.Where(x => x.ID == MinSchulabschluss).Select(x => x.Bezeichnung).FirstOrDefault();
        }

        private void UpdateMinAlterDisplayText()
        {
            // Interpolation turns null into an empty string, so 16 gives "16 Jahre" but null gives
            // " Jahre".
            MinAlterDisplayText = $"{MinAlter} Jahre";
        }

        #endregion Methods
    }
}
