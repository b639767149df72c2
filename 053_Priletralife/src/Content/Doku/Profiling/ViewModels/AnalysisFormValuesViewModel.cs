/*
 * Edit model for one ProfilingTnWerte row, which is the value of a single indicator within an
 * analysis form. ReadValues copies the form id, indicator id, chosen PunkteID and Bemerkungen, and
 * WriteValues writes them back. When the Handlungsbedarf popup closes, the row is saved through
 * the owning form's Forms collection.
 */
using System.Collections.ObjectModel;

using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Profiling.ViewModels
{
    public class AnalysisFormValuesViewModel : EntryBaseDataItemViewModel<ProfilingTnWerte>
    {
        /// <summary>
        /// Set by AnalysisFormViewModel whenever it creates a value model;
        /// HandlungsbedarfPopupClosed reaches the save path through it.
        /// </summary>
        public AnalysisFormViewModel? Form;

        public AnalysisFormValuesViewModel(ProfilingTnWerte Item, EntryCategories[] Categories) : base(Item, Categories)
        {
        }

        public async override void HandlungsbedarfPopupClosed()
        {
            // The save is awaited first, so the base handler runs only after the update has
            // finished.
            await Form!.Forms.UpdateItemAsync(this);
            base.HandlungsbedarfPopupClosed();
        }

        public override Interfaces.DokuDataType DataType => Interfaces.DokuDataType.ProfilingTnWerte;

        public override void ReadValues(ProfilingTnWerte Item)
        {
            base.ReadValues(Item);
            FormularId = Item.TnFormularID;
            IndikatorId = Item.IndikatorID;
            PunkteId = Item.PunkteID;
            Bemerkungen = Item.Bemerkungen;
        }

        public long FormularId { get => GetValue<long>(); set => SetValue(value); }

        public int IndikatorId { get => GetValue<int>(); set => SetValue(value); }

        public int? PunkteId { get => GetValue<int?>(); set => SetValue(value); }

        public string? Bemerkungen { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// ReadValues does not fill this collection; it stays null until it is assigned from
        /// outside.
        /// </summary>
        public ObservableCollection<ProfilePointsViewModel> Punkte { get; set; }

        public override void WriteValues(ProfilingTnWerte Item)
        {
            base.WriteValues(Item);
            WriteValue(FormularId, Item.TnFormularID, (v) => Item.TnFormularID = v);
            WriteValue(IndikatorId, Item.IndikatorID, (v) => Item.IndikatorID = v);
            WriteValue(PunkteId, Item.PunkteID, (v) => Item.PunkteID = v);
            // The text is trimmed into the property itself, so the view shows what gets saved;
            // whitespace-only text becomes empty and null stays null.
            Bemerkungen = Bemerkungen?.Trim();
            WriteValue(Bemerkungen, Item.Bemerkungen, (v) => Item.Bemerkungen = v);
        }
    }
}
