/*
 * Wraps one ProfilingTnErgebnisse1 record for editing in a profiling analysis form. ReadValues
 * copies the form and competency keys, the competency's Bezeichnung and Beschreibung, and the
 * Förderbedarf and Bewertung text into bound properties. WriteValues copies the keys and the two
 * text fields back to the entity. Editing is allowed only when both write-access checks in the
 * constructor pass.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Profiling.ViewModels
{
    public class AnalysisFormResultsViewModel : EntryBaseDataItemViewModel<ProfilingTnErgebnisse1>
    {
        /// <summary>
        /// Set by AnalysisFormViewModel.ReadValues when it builds its Ergebnisse collection, so
        /// each result points back to the form that owns it.
        /// </summary>
        public AnalysisFormViewModel? Parent;

        public AnalysisFormResultsViewModel(ProfilingTnErgebnisse1 Item, EntryCategories[] Categories) : base(Item, Categories)
        {
            // Both checks ask for L02_WriteAccess on different IDs, and a failure in either one
            // makes the item read-only, so write access is needed on both.
            IsReadOnly =
                !Managers.Permissions.PermissionManager.ProtectView(Managers.Permissions.AccessLevelPage.L02_WriteAccess, "241E3278-20FE-40DA-A34D-25F190117135", true) ||
                !Managers.Permissions.PermissionManager.ProtectView(Managers.Permissions.AccessLevelPage.L02_WriteAccess, "9ACFF8B5-A335-466A-8504-025A444F790A", true);
        }

        public override Interfaces.DokuDataType DataType => Interfaces.DokuDataType.ProfilingTnErgebnisse1;

        public override void ReadValues(ProfilingTnErgebnisse1 Item)
        {
            base.ReadValues(Item);
            FormularId = Item.TnFormularID;
            KompetenzId = Item.KompetenzID;
            // Both values come from the linked Kompetenz and stay null when it is not loaded;
            // WriteValues does not write them back, so they are display-only.
            Bezeichnung = Item.Kompetenz?.Bezeichnung;
            Beschreibung = Item.Kompetenz?.Beschreibung;
            Förderbedarf = Item.Foerderbedarf;
            Bewertung = Item.Bewertung;
        }

        /// <summary>
        /// A fixed text that is returned whatever IsReadOnly is.
        /// </summary>
        public string IsReadOnlyReason => "Ihre Berechtigungen reichen nicht aus, um dieses Formular zu bearbeiten.";

        public long FormularId { get => GetValue<long>(); set => SetValue(value); }

        public int KompetenzId { get => GetValue<int>(); set => SetValue(value); }

        public string? Förderbedarf { get => GetValue<string>(); set => SetValue(value); }

        public string? Bewertung { get => GetValue<string>(); set => SetValue(value); }

        public string? Bezeichnung { get => GetValue<string>(); set => SetValue(value); }

        public string? Beschreibung { get => GetValue<string>(); set => SetValue(value); }

        public override void WriteValues(ProfilingTnErgebnisse1 Item)
        {
            base.WriteValues(Item);
            WriteValue(FormularId, Item.TnFormularID, (v) => Item.TnFormularID = v);
            WriteValue(KompetenzId, Item.KompetenzID, (v) => Item.KompetenzID = v);
            WriteValue(Förderbedarf, Item.Foerderbedarf, (v) => Item.Foerderbedarf = v);
            WriteValue(Bewertung, Item.Bewertung, (v) => Item.Bewertung = v);
        }
    }
}
