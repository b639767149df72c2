/*
 * Builds grouped editors for a list of filter-field values. Assigning EditValue runs
 * EditValueChanged, which selects the filter fields that apply to the current EditType through
 * GetPredicate and picks an editor view model for each one. Each editor is paired with the field's
 * entry in EditValue, and missing entries are created and appended. The editors are grouped by
 * category into a new dictionary that is assigned to Attributes. Only EditValue has a change
 * callback, so EditType must already be set when EditValue is assigned; changing EditType
 * afterwards rebuilds nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Raldero.Components.Editors;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Content.Views.Editing.ViewModels;
using Priletra.life.Enumerations;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Views.Editing
{
    public partial class MerkmaleEditView
    {
        /// <summary>
        /// Registered as IEnumerable, but the callback accepts only an IList; assigning null or any
        /// other value throws.
        /// </summary>
        public static DependencyProperty EditValueProperty =
            DependencyProperty.Register(
                nameof(EditValue), typeof(IEnumerable), typeof(MerkmaleEditView),
                new PropertyMetadata(propertyChangedCallback: (EditValueChanged)));

        /// <summary>
        /// Has no change callback; its value is read only when EditValue changes.
        /// </summary>
        public static DependencyProperty EditTypeProperty =
            DependencyProperty.Register(
                nameof(EditType), typeof(EditType), typeof(MerkmaleEditView),
                new PropertyMetadata());

        /// <summary>
        /// Result of each rebuild: it maps a category name to the editors in that category, and it
        /// is replaced as a whole rather than updated.
        /// </summary>
        public static DependencyProperty AttributesProperty =
            DependencyProperty.Register(
                nameof(Attributes), typeof(Dictionary<string, List<FilterFieldEditorViewModel>>),
                typeof(MerkmaleEditView), new PropertyMetadata());

        public MerkmaleEditView()
        {
            InitializeComponent();
        }

        public Dictionary<string, List<FilterFieldEditorViewModel>> Attributes
        {
            get => (Dictionary<string, List<FilterFieldEditorViewModel>>)GetValue(AttributesProperty);
            set => SetValue(AttributesProperty, value);
        }

        public EditType EditType
        {
            get => (EditType)GetValue(EditTypeProperty);
            set => SetValue(EditTypeProperty, value);
        }

        public IList EditValue
        {
            get => (IList)GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        private static void EditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = (MerkmaleEditView)d;

            if (e.NewValue is not IList)
                throw new Exception("EditValue has to be typeof IList");

            if (editor == null)
                throw new ArgumentNullException(nameof(editor));

            editor.UpdateEditValue();
        }

        /// <summary>
        /// The query is deferred. Filterfelder is filtered and wrapped only when the matching
        /// UpdateEditValueFor method enumerates it, which creates fresh FilterFieldViewModel
        /// objects.
        /// </summary>
        private void UpdateEditValue()
        {
            IEnumerable<FilterFieldViewModel> data =
                Enumerations.Listings.Filterfelder
                    .Where(GetPredicate(EditType))
                    .Select(x => new FilterFieldViewModel(x));

            // Only Teilnehmer and Vorgang rebuild; for every other EditType the fields are never
            // enumerated and Attributes keeps its earlier value.
            switch (EditType)
            {
                case Editing.EditType.Teilnehmer:
                    UpdateEditValueForTn(data);
                    break;

                case Editing.EditType.Vorgang:
                    UpdateEditValueForVorgang(data);
                    break;
            }
        }

        /// <summary>
        /// For each Vorgang field, this finds or creates its FilterFieldProcessViewModel and
        /// attaches it to a new editor. For example, with applicable fields 3 and 5 and EditValue
        /// holding only an entry for 3, an entry for 5 is appended and both editors land under
        /// their categories.
        /// </summary>
        private void UpdateEditValueForVorgang(IEnumerable<FilterFieldViewModel> data)
        {
            var editValue = GetCorrectListType<FilterFieldProcessViewModel>(EditValue);

            var dict = new Dictionary<string, List<FilterFieldEditorViewModel>>();

            foreach (FilterFieldViewModel item in data)
            {
                FilterFieldEditorViewModel fieldVm = GetViewModelForField(item);

                // Entries are matched by FilterfeldID; if several entries share one ID, only the
                // first is used.
                FilterFieldProcessViewModel vm =
                    editValue.FirstOrDefault(x => x.FilterfeldID == item.ID);

                var srcExists = vm != null;

                if (vm == null)
                {
                    vm = new FilterFieldProcessViewModel(
                        new FilterfelderVorgänge { FilterfeldID = item.ID });
                }

                // This appends to the list passed in as EditValue, so afterwards it holds an entry
                // for every applicable field.
                if (!srcExists)
                {
                    editValue.Add(vm);
                }

                // Starts a new list the first time a category appears; later fields of that
                // category are added to the same list.
                var list = dict.GetValueOrDefault(fieldVm.Category);
                list ??= new List<FilterFieldEditorViewModel>();

                list.Add(fieldVm);
                dict[fieldVm.Category] = list;

                fieldVm.FilterFieldVm = vm;
                // Unlike the participant variant, this editor is seeded with the entry's current
                // Eintrag as text.
                fieldVm.Value = vm.Eintrag.ToString();
            }

            Attributes = dict;
        }

        /// <summary>
        /// Uses the same pairing and grouping as the Vorgang variant, backed by FilterfelderTn
        /// entries, but does not seed the editor's Value.
        /// </summary>
        private void UpdateEditValueForTn(IEnumerable<FilterFieldViewModel> data)
        {
            var editValue = GetCorrectListType<FilterFieldParticipantEntryViewModel>(EditValue);

            var dict = new Dictionary<string, List<FilterFieldEditorViewModel>>();

            foreach (var item in data)
            {
                FilterFieldEditorViewModel fieldVm = GetViewModelForField(item);

                var vm = editValue.FirstOrDefault(x => x.FilterfeldID == item.ID);

                var srcExists = vm != null;

                if (vm == null)
                {
                    vm = new FilterFieldParticipantEntryViewModel(
                        new FilterfelderTn { FilterfeldID = item.ID });
                }

                if (!srcExists)
                {
                    editValue.Add(vm);
                }

                var list = dict.GetValueOrDefault(fieldVm.Category);
                list ??= new List<FilterFieldEditorViewModel>();

                list.Add(fieldVm);
                dict[fieldVm.Category] = list;

                fieldVm.FilterFieldVm = vm;
            }

            Attributes = dict;
        }

        /// <summary>
        /// Reads the EditValue property and requires its runtime type to be exactly List&lt;T&gt;.
        /// A different IList implementation or element type throws, which signals an EditValue that
        /// does not match EditType.
        /// </summary>
        private List<T> GetCorrectListType<T>(IList editValue)
        {
            if (EditValue is not List<T> result)
            {
                throw new Exception("Type of EditValue doesn't fit the EditType");
            }

            return result;
        }

        /// <summary>
        /// A non-link field with no predefined Eintraege gets an editor specific to its Datentyp.
        /// Link fields, or fields with at least one entry, get a selection editor. For example, a
        /// Text field with no entries gets a TextFilterFieldEditorViewModel, while a Text field
        /// with two entries gets a SelectFilterFieldViewModel.
        /// </summary>
        private FilterFieldEditorViewModel GetViewModelForField(FilterFieldViewModel item)
        {
            FilterFieldEditorViewModel result = null;

            if (item.DatentypIsLink is false && item.Eintraege.Count < 1)
            {
                // A Datentyp without a matching arm falls to the default and yields null.
                result = item.Datentyp switch
                {
                    Raldero.Types.Enums.FilterfeldDatentyp.Text =>
                        new TextFilterFieldEditorViewModel(item),

                    Raldero.Types.Enums.FilterfeldDatentyp.Boolean =>
                        new BoolFilterFieldEditorViewModel(item),

                    Raldero.Types.Enums.FilterfeldDatentyp.Integer =>
                        new IntegerFilterFieldEditorViewModel(item),

                    Raldero.Types.Enums.FilterfeldDatentyp.Decimal =>
                        new DecimalFilterFieldEditorViewModel(item),

                    Raldero.Types.Enums.FilterfeldDatentyp.Date =>
                        new DateFilterFieldEditorViewModel(item),

                    Raldero.Types.Enums.FilterfeldDatentyp.Time =>
                        new TimeFilterFieldEditorViewModel(item),

                    Raldero.Types.Enums.FilterfeldDatentyp.DateTime =>
                        new DateTimeFilterFieldEditorViewModel(item),

                    Raldero.Types.Enums.FilterfeldDatentyp.DateRange =>
                        new DateRangeFilterFieldEditorViewModel(item),

                    Raldero.Types.Enums.FilterfeldDatentyp.TimeRange =>
                        new TimeRangeFilterFieldEditorViewModel(item),

                    Raldero.Types.Enums.FilterfeldDatentyp.TimeDateRange =>
                        new TimeDateRangeFilterFieldEditorViewModel(item),

                    Raldero.Types.Enums.FilterfeldDatentyp.DateTimeRange =>
                        new DateTimeRangeFilterFieldEditorViewModel(item),

                    Raldero.Types.Enums.FilterfeldDatentyp.Password =>
                        new PasswordFilterFieldEditorViewModel(item),

                    Raldero.Types.Enums.FilterfeldDatentyp.Token =>
                        new TokenFilterFieldEditorViewModel(item),

                    _ => result
                };

                return result;
            }

            result = new SelectFilterFieldViewModel(item);
            return result;
        }

        /// <summary>
        /// Maps each EditType to the filter-field flag that marks a field as applying to it.
        /// Teilnehmer accepts person or participant fields, and Maßnahme accepts person fields.
        /// Resource keeps only fields whose ID appears as RessourcenartEintragFilterfeldID among
        /// the FilterfelderRessourcenEinträge items in EditValue, and rebuilds that ID array for
        /// every field tested. Unlisted types map to null.
        /// </summary>
        private Func<Filterfelder, bool> GetPredicate(EditType type)
            => type switch
            {
                Editing.EditType.Teilnehmer => x => x.IstPersonenfilter || x.IstTeilnehmerfilter,
                Editing.EditType.Mitarbeiter => x => x.IstMitarbeiterfilter,
                Editing.EditType.Fall => x => x.IstFallfilter,
                Editing.EditType.Mitglied => x => x.IstMitgliederfilter,
                Editing.EditType.Ansprechpartner => x => x.IstAnsprechpartnerfilter,
                Editing.EditType.Maßnahme => x => x.IstPersonenfilter,
                Editing.EditType.Kontakt => x => x.IstKontaktefilter,
                Editing.EditType.Gruppe => x => x.IstGruppenfilter,
                Editing.EditType.Mitgliedschaft => x => x.IstMitgliedschaftsfilter,
                Editing.EditType.Vorgang => x => x.IstVorgängefilter,
                Editing.EditType.Arbeitsschritt => x => x.IstVorgängeArbeitsschrittefilter,
                Editing.EditType.Unterricht => x => x.IstUnterrichtsfilter,
                Editing.EditType.Vertrag => x => x.IstVerträgefilter,
                Editing.EditType.Auftrag => x => x.IstAuftragsfilter,
                Editing.EditType.Resource => x =>
                    (EditValue.OfType<FilterfelderRessourcenEinträge>().Select(z => z.RessourcenartEintragFilterfeldID)).ToArray()
                    .Contains(x.ID),
                Editing.EditType.PersonenAdresse => x => x.IstPersonenAdressfilter,
                Editing.EditType.FirmenaAdresse => x => x.IstFirmenAdressfilter,
                _ => null
            };
    }
}
