/*
 * Builds the view model for one participant form (ProfilingTnFormulare) of a profiling analysis.
 * ReadValues turns the entity's undeleted Ergebnisse and ProfilingTnWerte into child view models
 * that point back at this form, keys the values by indicator id, and then adds empty value models
 * for template indicators that have no stored value. Status, Datum and Bemerkungen are read and
 * written through the Eigenschaften object, which WriteValues stores back into the entity with
 * PropertyManager. Selecting the form notifies the owning AnalysisViewModel, and replacing Werte
 * or Eigenschaften raises change notifications for the display properties derived from them.
 */
using Raldero.Types.Enums;
using Raldero.Types.Attributes;
using DevExpress.Xpf.WindowsUI.Internal;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;

using System.Collections.ObjectModel;
using System.Windows;

using static Raldero.Infrastructure.EnumHelper;

namespace Priletra.life.Content.Doku.Profiling.ViewModels
{
    public class AnalysisFormViewModel : EntryBaseDataItemViewModel<ProfilingTnFormulare>, ISelectable
    {
        /// <summary>
        /// Keyed by competency view model; this class only creates it empty.
        /// </summary>
        internal Dictionary<BaseCompetencyViewModel, DurchschnittViewModel> Durchschnitte = [];

        /// <summary>
        /// Used by AnalysisFormValuesViewModel to save a single value; it is not assigned in this
        /// class.
        /// </summary>
        public FormsViewModel Forms;

        /// <summary>
        /// An AnalysisViewModel is built only when Item.ProfilTn is loaded; otherwise Analyse is
        /// null and selection changes notify nobody.
        /// </summary>
        public AnalysisFormViewModel(ProfilingTnFormulare Item, EntryCategories[] Categories)
            : this(Item.ProfilTn == null ? null : new AnalysisViewModel(Item.ProfilTn, Categories), Item, Categories)
        {
        }

        public AnalysisFormViewModel(AnalysisViewModel parent, ProfilingTnFormulare Item, EntryCategories[] Categories) : base(Item, Categories)
        {
            Analyse = parent;
        }

        public bool IsSelected
        {
            get => GetValue<bool>();
            set => SetValue(value, OnIsSelectedChanged);
        }

        void OnIsSelectedChanged()
        {
            Analyse?.SelectedFormsChanged(this);
        }

        public override Interfaces.DokuDataType DataType => Interfaces.DokuDataType.ProfilingTnFormulare;

        public override void ReadValues(ProfilingTnFormulare Item)
        {
            base.ReadValues(Item);
            TnId = Item.ProfilTnID;
            FormId = Item.ProfilvorlageFormularID;
            Bezeichnung = Item.Bezeichnung;
            // When Ergebnisse is null, the existing collection is kept rather than cleared. Rows
            // marked TechDaten.Geloescht are skipped, and each child gets the original items of
            // AvailableTags as its categories.
            Ergebnisse = Item.Ergebnisse == null ? Ergebnisse : new ObservableCollection<AnalysisFormResultsViewModel>(
                Item.Ergebnisse.Where(x => !x.TechDaten.Geloescht).Select(x => new AnalysisFormResultsViewModel(x, AvailableTags?.Select(y => y.OriginalItem).ToArray()) { Parent = this })
                );
            try
            {
                // GroupBy keeps the first row for each IndikatorId, so the dictionary receives one
                // value per indicator; deleted rows are dropped before grouping.
                Werte = Item.ProfilingTnWerte == null ? Werte
                    : Item.ProfilingTnWerte.Where(x => !x.TechDaten.Geloescht).Select(x => new AnalysisFormValuesViewModel(x, AvailableTags?.Select(y => y.OriginalItem).ToArray()) { Form = this })
                    .GroupBy(x => x.IndikatorId).Select(g => g.First()).ToDictionary(x => x.IndikatorId, x => x);
            }
            catch (ArgumentException ex)
            {
                // The log lists every IndikatorID/TnFormularID pair that occurs more than once,
                // deleted rows included; for example, two rows for indicator 5 in form 12 appear
                // as "5/12". The exception is then rethrown wrapped in a message for the user.
                if (Item.ProfilingTnWerte != null)
                {
                    Log.Warn("Doppelte Werte in ProfilingTnWerte (IndikatorID/TnFormularID). Wertepaare sind: " + string.Join("; ", Item.ProfilingTnWerte.GroupBy(x => (x.IndikatorID, x.TnFormularID)).Where(x => x.Count() > 1).Select(x => $"{x.Key.IndikatorID}/{x.Key.TnFormularID}")));
                }
                throw new ArgumentException("In der Datenbank sind nicht-eindeutige Schlüsselwerte enthalten. Wenden Sie sich an den Support.", ex);
            }
            catch (Exception)
            {
                throw;
            }
            // When the entity has no template loaded, the previous Vorlage is kept.
            Vorlage = Item.ProfilvorlageFormular == null ? Vorlage : new ProfileFormViewModel(Item.ProfilvorlageFormular);

            Eigenschaften = Item.EnhancedProps;

            // Missing value models are only filled in when a template is present, and Werte is
            // created first if it does not exist yet.
            if (Vorlage is not null)
            {
                Werte ??= new Dictionary<int, AnalysisFormValuesViewModel>();
                AddMissingValueModels(Vorlage, Werte, Item.ID);
            }
        }

        /// <summary>
        /// Adds a new, unsaved ProfilingTnWerte model for every template indicator that is not
        /// already a key, and leaves existing keys untouched. For example, template indicators 1, 2
        /// and 3 with a stored value for 2 produce new models for 1 and 3.
        /// </summary>
        private void AddMissingValueModels(ProfileFormViewModel template, Dictionary<int, AnalysisFormValuesViewModel> values, long ProfilingTnFormulareID)
        {
            foreach (var indicator in template.Indikatoren.Where(i => !values.ContainsKey(i.IndikatorId)))
            {
                values.Add(indicator.IndikatorId, new AnalysisFormValuesViewModel(new ProfilingTnWerte()
                {
                    TnFormularID = ProfilingTnFormulareID,
                    IndikatorID = indicator.IndikatorId,
                }, AvailableTags?.Select(y => y.OriginalItem).ToArray())
                { Form = this });
            }
        }

        public long TnId { get => GetValue<long>(); set => SetValue(value); }

        public int FormId { get => GetValue<int>(); set => SetValue(value); }

        public string? Bezeichnung { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Replacing Eigenschaften raises notifications for every property derived from it:
        /// StatusText, StatusVisibility, Datum, Status and Bemerkungen.
        /// </summary>
        public ProfilingTnFormulareEnhancedProperties? Eigenschaften { get => GetValue<ProfilingTnFormulareEnhancedProperties>(); set => SetValue(value, OnEigenschaftenChanged); }

        void OnEigenschaftenChanged()
        {
            RaisePropertiesChanged("StatusText", "StatusVisibility", "Datum", "Status", "Bemerkungen");
        }

        public ObservableCollection<AnalysisFormResultsViewModel>? Ergebnisse { get => GetValue<ObservableCollection<AnalysisFormResultsViewModel>>(); set => SetValue(value); }

        public Dictionary<int, AnalysisFormValuesViewModel>? Werte { get => GetValue<Dictionary<int, AnalysisFormValuesViewModel>>(); set => SetValue(value, OnWerteChanged); }

        [DontShowInReport]
        public ProfileFormViewModel? Vorlage { get => GetValue<ProfileFormViewModel>(); set => SetValue(value); }

        [DontShowInReport]
        public AnalysisViewModel? Analyse { get => GetValue<AnalysisViewModel>(); set => SetValue(value); }

        /// <summary>
        /// A fresh array of the dictionary's values is built on every read, in the dictionary's
        /// enumeration order.
        /// </summary>
        public AnalysisFormValuesViewModel[] DisplayWerte => Werte!.Values.ToArray();

        void OnWerteChanged()
        {
            RaisePropertyChanged("DisplayWerte");
        }

        /// <summary>
        /// Bemerkungen, Status and Datum each write into Eigenschaften only when the value differs,
        /// then raise "Eigenschaften" so that bindings to it refresh.
        /// </summary>
        public string? Bemerkungen { get => Eigenschaften?.Bemerkungen; set { if (!object.Equals(value, Eigenschaften.Bemerkungen)) { Eigenschaften.Bemerkungen = value; RaisePropertyChanged("Eigenschaften"); } } }

        /// <summary>
        /// A null Status is stored as ProfilingFormState.None, and a null Datum is stored as
        /// DateTime.MinValue, so the getters return those values rather than null afterwards.
        /// </summary>
        public ProfilingFormState? Status { get => Eigenschaften?.Status; set { if (!object.Equals(value, Eigenschaften.Status)) { Eigenschaften.Status = value ?? ProfilingFormState.None; RaisePropertiesChanged("Eigenschaften", "StatusText", "StatusVisibility"); } } }

        public DateTime? Datum { get => Eigenschaften?.Datum; set { if (!object.Equals(value, Eigenschaften.Datum)) { Eigenschaften.Datum = value ?? DateTime.MinValue; RaisePropertyChanged("Eigenschaften"); } } }

        /// <summary>
        /// Null when there is no Eigenschaften or the status is None; otherwise it is the enum's
        /// display name from EnumHelper.
        /// </summary>
        public string StatusText => Eigenschaften == null || Eigenschaften.Status == ProfilingFormState.None ? null : Raldero.Infrastructure.EnumHelper<ProfilingFormState>.GetDisplayName(Eigenschaften.Status);

        /// <summary>
        /// Hidden only when the status is None; without Eigenschaften the comparison is false, so
        /// the result is Visible.
        /// </summary>
        public Visibility StatusVisibility => Eigenschaften?.Status == ProfilingFormState.None ? Visibility.Hidden : Visibility.Visible;

        public override void WriteValues(ProfilingTnFormulare Item)
        {
            base.WriteValues(Item);
            WriteValue(Bezeichnung, Item.Bezeichnung, (v) => Item.Bezeichnung = v);
            WriteValue(TnId, Item.ProfilTnID, (v) => Item.ProfilTnID = v);
            WriteValue(FormId, Item.ProfilvorlageFormularID, (v) => Item.ProfilvorlageFormularID = v);
            // Eigenschaften is written into the entity after the plain fields.
            PropertyManager.SetPropertyString(Item, Eigenschaften);
        }
    }
}
