/*
 * A user control that owns a collection of MerkmalEditViewModel through the two-way bindable
 * EditValue property. Whenever EditValue receives a new collection, EnsureMerkmale adds an empty
 * entry for each Filterfeld that applies to the current EditType and is not yet present.
 * GetPredicate maps every EditType to the Filterfelder flag that decides which fields apply.
 */
namespace Priletra.life.Content.Seltania.Vorgänge.Controls
{
    using Priletra.life.data.EntityClasses;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public partial class MerkmaleEditor : UserControl
    {
        public MerkmaleEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// No change callback is registered, so changing EditType does not refill the collection.
        /// Set EditType before assigning EditValue, or the fill runs with the old type.
        /// </summary>
        public static readonly DependencyProperty EditTypeProperty =
        DependencyProperty.Register(
            nameof(EditType),
            typeof(Priletra.life.Content.Views.Editing.EditType),
            typeof(MerkmaleEditor),
            new FrameworkPropertyMetadata(Priletra.life.Content.Views.Editing.EditType.Teilnehmer));

        public Priletra.life.Content.Views.Editing.EditType EditType
        {
            get => (Priletra.life.Content.Views.Editing.EditType)GetValue(EditTypeProperty);
            set => SetValue(EditTypeProperty, value);
        }


        /// <summary>
        /// The default collection is created once at registration, so every control that never gets
        /// its own EditValue reads that same instance. The change callback does not fire for that
        /// default, so it is not filled until a value is assigned.
        /// </summary>
        public static readonly DependencyProperty EditValueProperty =
        DependencyProperty.Register(
            nameof(EditValue),
            typeof(ObservableCollection<MerkmalEditViewModel>),
            typeof(MerkmaleEditor),
            new FrameworkPropertyMetadata(
                new ObservableCollection<MerkmalEditViewModel>(),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnEditValueChanged));

        public ObservableCollection<MerkmalEditViewModel> EditValue
        {
            get => (ObservableCollection<MerkmalEditViewModel>)GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }


        /// <summary>
        /// Fires only when the EditValue reference changes, not when items are added to or removed
        /// from the collection.
        /// </summary>
        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as MerkmaleEditor)?.EnsureMerkmale();
        }


        /// <summary>
        /// Adds, and never removes, entries. Existing entries keep their values and new ones go to
        /// the end in Filterfelder order with Wert null and no DefaultValue. For example, if the
        /// collection holds ids 3 and 7 and the matching fields are 3, 5 and 7, only an entry for 5
        /// is appended.
        /// </summary>
        private void EnsureMerkmale()
        {
            if (EditValue is null)
                return;

            // GetPredicate returns null for an EditType it does not map, and Where with a null
            // predicate throws ArgumentNullException.
            foreach (var feld in Enumerations.Listings.Filterfelder.Where(GetPredicate(EditType)))
            {
                // Matching is by field id only, so an id is never added twice by this loop.
                var exists = EditValue
                    .Any(m => m.MerkmalFeldId == feld.ID);

                if (!exists)
                {
                    var newitem = new MerkmalEditViewModel
                    {
                        MerkmalFeldId = feld.ID,
                        Bezeichnung = feld.Bezeichnung,

                        Typ = feld.Datentyp,
                        Wert = null,
                        Gruppe = feld.Gruppierung,
                        SortOrder = feld.Gruppensortierung,
                    };

                    EditValue.Add(newitem);
                }
            }
        }

        /// <summary>
        /// Teilnehmer accepts fields flagged either as person or as participant filters, and
        /// Maßnahme reuses the person flag. Each lambda is evaluated once per Filterfeld during the
        /// loop in EnsureMerkmale.
        /// </summary>
        private Func<Filterfelder, bool> GetPredicate(Priletra.life.Content.Views.Editing.EditType type) => type switch
        {
            Priletra.life.Content.Views.Editing.EditType.Teilnehmer => (x) => x.IstPersonenfilter || x.IstTeilnehmerfilter,
            Priletra.life.Content.Views.Editing.EditType.Mitarbeiter => (x) => x.IstMitarbeiterfilter,
            Priletra.life.Content.Views.Editing.EditType.Fall => (x) => x.IstFallfilter,
            Priletra.life.Content.Views.Editing.EditType.Mitglied => (x) => x.IstMitgliederfilter,
            Priletra.life.Content.Views.Editing.EditType.Ansprechpartner => (x) => x.IstAnsprechpartnerfilter,
            Priletra.life.Content.Views.Editing.EditType.Maßnahme => (x) => x.IstPersonenfilter,
            Priletra.life.Content.Views.Editing.EditType.Kontakt => (x) => x.IstKontaktefilter,
            Priletra.life.Content.Views.Editing.EditType.Gruppe => (x) => x.IstGruppenfilter,
            Priletra.life.Content.Views.Editing.EditType.Mitgliedschaft => (x) => x.IstMitgliedschaftsfilter,
            Priletra.life.Content.Views.Editing.EditType.Vorgang => (x) => x.IstVorgängefilter,
            Priletra.life.Content.Views.Editing.EditType.Arbeitsschritt => (x) => x.IstVorgängeArbeitsschrittefilter,
            Priletra.life.Content.Views.Editing.EditType.Unterricht => (x) => x.IstUnterrichtsfilter,
            Priletra.life.Content.Views.Editing.EditType.Vertrag => (x) => x.IstVerträgefilter,
            Priletra.life.Content.Views.Editing.EditType.Auftrag => (x) => x.IstAuftragsfilter,
            Priletra.life.Content.Views.Editing.EditType.Resource => (x) => EditValue.OfType<FilterfelderRessourcenEinträge>().Select(z => z.RessourcenartEintragFilterfeldID).ToArray().Contains(x.ID),
            Priletra.life.Content.Views.Editing.EditType.PersonenAdresse => (x) => x.IstPersonenAdressfilter,
            Priletra.life.Content.Views.Editing.EditType.FirmenaAdresse => (x) => x.IstFirmenAdressfilter,
            _ => null
        };
    }
}
