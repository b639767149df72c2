using DevExpress.Mvvm;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

using Raldero.Components;
using Raldero.Components.Extensions;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Wpf;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Controls;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.ViewModel.Attributes;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{

    public class AttributeItemViewModel : SingleDbDataItemViewModel<Filterfelder>
    {
        private const string StandardGruppe = "Weitere Merkmale";

        #region Fields
        /// <summary>
        /// The same separator is used for both splitting and joining selected values.
        /// </summary>
        public const char TokenSeperator = ';';

        private FilterfeldDatentyp[] NotChoosableDataTypes;
        private Dictionary<FilterfeldDatentyp, string> StdDict;
        #endregion

        #region Properties
        public override bool SupportsTechDaten => false; // Hidden, because drag&drop textboxes are not supported throw custom controls.
        public string Bezeichnung
        {
            get { return GetValue<string>(nameof(Bezeichnung)); }
            set
            {
                SetValue(value, () => BezeichnungChanged(), nameof(Bezeichnung));
            }
        }

        private void BezeichnungChanged()
        {
            // Feldname may be derived from Bezeichnung, so bindings to it must refresh too.
            RaisePropertyChanged(nameof(Feldname));
        }
        public string Kurzname
        {
            get { return GetValue<string>(nameof(Kurzname)); }
            set { SetValue(value, nameof(Kurzname)); }
        }
        public int? MandantID { get; set; }
        public string Feldname
        {
            get
            {
                // With no stored field name, it is derived from Bezeichnung as a variable name cut
                // to 50 characters. A null Bezeichnung gives null.
                return GetValue<string>(nameof(Feldname)) ??
                       Bezeichnung?.AsVariableName().TrimString(50);
            }
            set
            {
                // Assigning null stores the derived name instead, so the backing value is empty
                // only while Bezeichnung is null.
                SetValue((value ?? Bezeichnung?.AsVariableName().TrimString(50)), nameof(Feldname));
            }
        }
        public string Gruppierung
        {
            // A null group reads as the standard group.
            get { return GetValue<string>(nameof(Gruppierung)) ?? StandardGruppe; }
            // The standard group is stored as null, matched without regard to case. For example,
            // "weitere merkmale" is saved as null and read back as "Weitere Merkmale".
            set { SetValue(string.Compare(value, StandardGruppe, true) == 0 ? null : value, nameof(Gruppierung)); }
        }
        public int ID { get { return GetValue<int>(nameof(ID)); } private set { SetValue(value, nameof(ID)); } }
        public bool InFilterSichtbar
        {
            get { return GetValue<bool>(nameof(InFilterSichtbar)); }
            set { SetValue(value, nameof(InFilterSichtbar)); }
        }
        public bool InListenSichtbar
        {
            get { return GetValue<bool>(nameof(InListenSichtbar)); }
            set { SetValue(value, nameof(InListenSichtbar)); }
        }
        public string InterneBemerkungen
        {
            get { return GetValue<string>(nameof(InterneBemerkungen)); }
            set { SetValue(value, nameof(InterneBemerkungen)); }
        }
        public bool IstAnsprechpartnerfilter
        {
            get { return GetValue<bool>(nameof(IstAnsprechpartnerfilter)); }
            set { SetValue(value, nameof(IstAnsprechpartnerfilter)); }
        }
        public bool IstAuftragsfilter
        {
            get { return GetValue<bool>(nameof(IstAuftragsfilter)); }
            set { SetValue(value, nameof(IstAuftragsfilter)); }
        }
        public bool IstFallfilter
        {
            get { return GetValue<bool>(nameof(IstFallfilter)); }
            set { SetValue(value, nameof(IstFallfilter)); }
        }
        public bool IstFirmenAdressfilter
        {
            get { return GetValue<bool>(nameof(IstFirmenAdressfilter)); }
            set { SetValue(value, nameof(IstFirmenAdressfilter)); }
        }
        public bool IstGruppenfilter
        {
            get { return GetValue<bool>(nameof(IstGruppenfilter)); }
            set { SetValue(value, nameof(IstGruppenfilter)); }
        }
        public bool IstKontaktefilter
        {
            get { return GetValue<bool>(nameof(IstKontaktefilter)); }
            set { SetValue(value, nameof(IstKontaktefilter)); }
        }
        public bool IstMitarbeiterfilter
        {
            get { return GetValue<bool>(nameof(IstMitarbeiterfilter)); }
            set { SetValue(value, nameof(IstMitarbeiterfilter)); }
        }
        public bool IstMitgliederfilter
        {
            get { return GetValue<bool>(nameof(IstMitgliederfilter)); }
            set { SetValue(value, nameof(IstMitgliederfilter)); }
        }
        public bool IstMitgliedschaftsfilter
        {
            get { return GetValue<bool>(nameof(IstMitgliedschaftsfilter)); }
            set { SetValue(value, nameof(IstMitgliedschaftsfilter)); }
        }
        public bool IstPersonenAdressfilter
        {
            get { return GetValue<bool>(nameof(IstPersonenAdressfilter)); }
            set { SetValue(value, nameof(IstPersonenAdressfilter)); }
        }
        public bool IstPersonenfilter
        {
            get { return GetValue<bool>(nameof(IstPersonenfilter)); }
            set { SetValue(value, nameof(IstPersonenfilter)); }
        }
        public bool IstRessourcenartFilter
        {
            get { return GetValue<bool>(nameof(IstRessourcenartFilter)); }
            set { SetValue(value, nameof(IstRessourcenartFilter)); }
        }
        public bool IstTeilnehmerfilter
        {
            get { return GetValue<bool>(nameof(IstTeilnehmerfilter)); }
            set { SetValue(value, nameof(IstTeilnehmerfilter)); }
        }
        public bool IstUnterrichtsfilter
        {
            get { return GetValue<bool>(nameof(IstUnterrichtsfilter)); }
            set { SetValue(value, nameof(IstUnterrichtsfilter)); }
        }
        public bool IstVerträgefilter
        {
            get { return GetValue<bool>(nameof(IstVerträgefilter)); }
            set { SetValue(value, nameof(IstVerträgefilter)); }
        }
        public bool IstVorgängeArbeitsschrittefilter
        {
            get { return GetValue<bool>(nameof(IstVorgängeArbeitsschrittefilter)); }
            set { SetValue(value, nameof(IstVorgängeArbeitsschrittefilter)); }
        }
        public bool IstVorgängefilter
        {
            get { return GetValue<bool>(nameof(IstVorgängefilter)); }
            set { SetValue(value, nameof(IstVorgängefilter)); }
        }
        public int Gruppensortierung
        {
            get { return GetValue<int>(nameof(Gruppensortierung)); }
            set { SetValue(value, () => GruppensortierungChanged(), nameof(Gruppensortierung)); }
        }
        private void GruppensortierungChanged()
        {
            // Sort orders are written straight into the entity as well, not only into the view
            // model's value store.
            OriginalItem.Gruppensortierung = Gruppensortierung;
        }
        public int Feldsortierung
        {
            get { return GetValue<int>(nameof(Feldsortierung)); }
            set { SetValue(value, () => FeldsortierungChanged(), nameof(Feldsortierung)); }
        }
        private void FeldsortierungChanged()
        {
            OriginalItem.Feldsortierung = Feldsortierung;
        }
        public string Merkmalart
        {
            get { return GetValue<string>(nameof(Merkmalart)); }
            set { SetValue(value, nameof(Merkmalart)); }
        }
        public string Nutzungshinweis
        {
            get { return GetValue<string>(nameof(Nutzungshinweis)); }
            set { SetValue(value, nameof(Nutzungshinweis)); }
        }

        public string DatenquelleText => Raldero.Infrastructure.EnumHelper<FilterfeldDatentypLink>.GetDescription(Datenquelle);
        /// <summary>
        /// A null type is shown as automatic.
        /// </summary>
        public string DatentypText => Datentyp == null ? "Automatisch" : EnumHelper<FilterfeldDatentyp>.GetDescription((FilterfeldDatentyp)Datentyp);
        public FilterfeldDatentypLink Datenquelle
        {
            get { return GetValue<FilterfeldDatentypLink>(nameof(Datenquelle)); }
            set
            {
                SetValue(value, () => DatenquelleChanged(), nameof(Datenquelle));
            }
        }
        private void DatenquelleChanged()
        {
            // Switching back to no data source only resets the type if the field was linked
            // before. It then becomes Text, with free input only when no entries exist.
            if (Datenquelle == FilterfeldDatentypLink.Keine)
            {
                if (DatentypIsLink)
                {
                    Datentyp = FilterfeldDatentyp.Text;
                    DatentypIsLink = false;
                    FreieEingabe = !ItemEntries.Any();
                }
            }
            else
            {
                // A linked source supplies its own values, so the field has no own data type and
                // input is always free.
                DatentypIsLink = true;
                Datentyp = null;
                FreieEingabe = true;
            }

            // Every property derived from the source or the type is re-announced here, because
            // none of them are stored.
            RaisePropertiesChanged(nameof(ContentMode), nameof(IsSpecialDataSource), nameof(Datentyp), nameof(Typ), nameof(SelectableEntries), nameof(FreieEingabe), nameof(FreieEingabeVisibility), nameof(HasNoEinträgeVisibility), nameof(DefaultValue), nameof(DefaultValueFrom), nameof(DefaultValueTo));
            // Entries read properties of this parent, so each one is told to refresh.
            ItemEntriesPropertyChanged();
        }
        private void ItemEntriesPropertyChanged()
        {
            foreach (var item in ItemEntries)
                item.RefreshParentProperties();
        }
        /// <summary>
        /// True only when no special chooser control exists for the source, and either a linked
        /// source is set, or a fixed choice list is used for a type that allows choosing. A null
        /// Datentyp counts as the enum's default value.
        /// </summary>
        public bool IsSpecialDataSource => ContentMode == TextboxWithChoosing.ContentModes.Unknown && (Datenquelle != FilterfeldDatentypLink.Keine || (Datenquelle == FilterfeldDatentypLink.Keine && !FreieEingabe && !(NotChoosableDataTypes.Contains(Datentyp.GetValueOrDefault()))));
        public TextboxWithChoosing.ContentModes ContentMode
        {
            get
            {
                // Only these sources have a dedicated chooser mode. Every other source maps to
                // Unknown.
                switch (Datenquelle)
                {
                    case FilterfeldDatentypLink.Ausbildung:
                        return TextboxWithChoosing.ContentModes.Ausbildung;
                    case FilterfeldDatentypLink.Tätigkeit:
                        return TextboxWithChoosing.ContentModes.Tätigkeit;
                    case FilterfeldDatentypLink.Weiterbildung:
                        return TextboxWithChoosing.ContentModes.Weiterbildung;
                    case FilterfeldDatentypLink.Kontakt:
                        return TextboxWithChoosing.ContentModes.Kontakt;
                    case FilterfeldDatentypLink.Standort:
                        return TextboxWithChoosing.ContentModes.Standort;
                    case FilterfeldDatentypLink.Ansprechpartnerfirma:
                        return TextboxWithChoosing.ContentModes.KontakteAnsprechpartnerWithoutParent;
                    default:
                        return TextboxWithChoosing.ContentModes.Unknown;
                }
            }
        }
        public AttributeCreatedType Typ
        {
            get { return GetValue<AttributeCreatedType>(nameof(Typ)); }
            set { SetValue(value, nameof(Typ)); }
        }
        /// <summary>
        /// Shown only to development database or support users.
        /// </summary>
        public Visibility SupportVisibility => (MainModule.ActUser.IsSeltaniaDevDb || MainModule.ActUser.IsSeltaniaSupport).ToVisibility();
        public FilterfeldDatentyp? Datentyp
        {
            get { return GetValue<FilterfeldDatentyp?>(nameof(Datentyp)); }
            set { SetValue(value, () => DatentypChanged(), nameof(Datentyp)); }
        }
        private void DatentypChanged()
        {
            // Text lists and multiple-choice fields always allow free input. Other types allow it
            // only when no entries are defined.
            if (Datentyp == FilterfeldDatentyp.Textliste || Datentyp == FilterfeldDatentyp.Multiple)
                FreieEingabe = true;
            else
                FreieEingabe = !ItemEntries.Any();
            // Without a standard-value table, the current default value is kept.
            if (StdDict != null)
            {
                if (StdDict.ContainsKey(Datentyp.Value))
                    DefaultValue = StdDict[Datentyp.Value];
                else
                    DefaultValue = null;
            }

            RaisePropertiesChanged(nameof(Typ), nameof(FreieEingabeVisibility), nameof(IsSpecialDataSource));
            ItemEntriesPropertyChanged();
        }

        public bool DatentypIsLink { get; set; }
        public string Eigenschaften { get; set; }
        public ObservableCollection<AttributeItemEntryViewModel> ItemEntries
        {
            get { return GetValue<ObservableCollection<AttributeItemEntryViewModel>>(nameof(ItemEntries)); }
            private set { SetValue(value, nameof(ItemEntries)); }
        }
        public bool FreieEingabe
        {
            get { return GetValue<bool>(nameof(FreieEingabe)); }
            set { SetValue(value, () => FreieEingabeChanged(), nameof(FreieEingabe)); }
        }
        private void FreieEingabeChanged()
        {
            RaisePropertiesChanged(nameof(SelectionEditorVisibility), nameof(IsSpecialDataSource));
        }
        public virtual string Eintrag
        {
            get { return GetValue<string>(nameof(Eintrag)); }
            set { SetValue(value, nameof(Eintrag)); }
        }
        public string[] TokenValues
        {
            get { return GetValue<string[]>(nameof(TokenValues)); }
            set { SetValue(value, nameof(TokenValues)); }
        }
        public List<object> SelectedTokenValues
        {
            get { return GetValue<List<object>>(nameof(SelectedTokenValues)); }
            set { SetValue(value, () => OnSelectedTokenValuesChanged(), nameof(SelectedTokenValues)); }
        }
        private void OnSelectedTokenValuesChanged()
        {
            WriteSelectedTokenValues();
        }
        public bool IsReadOnly
        {
            get { return GetValue<bool>(nameof(IsReadOnly)); }
            set { SetValue(value, () => IsReadOnlyChanged(), nameof(IsReadOnly)); }
        }
        private void IsReadOnlyChanged()
        {
            RaisePropertiesChanged(nameof(ReadOnlyHintVisibility), nameof(ReadOnlyHint));
        }
        public virtual string DefaultValue
        {
            get { return GetValue<string>(nameof(DefaultValue)); }
            set { SetValue(value, () => DefaultValueChanged(), nameof(DefaultValue)); }
        }
        public virtual string DefaultValueFrom
        {
            get
            {
                ZeitraumType zeitraum = null;
                // A default value that cannot be parsed as a period is treated like an empty one.
                // Both bounds are then missing.
                try { zeitraum = ZeitraumType.ParseString(DefaultValue); }
                catch (Exception) { }
                var dt = (zeitraum ?? new ZeitraumType())?.Von;
                return GetParsedDateTimeValue(dt);
            }
            // Read-only derived value. Any write attempt fails, so it never reaches the database.
            set { throw new InvalidOperationException(); } // Prevent database update.
        }
        public virtual string DefaultValueTo
        {
            get
            {
                ZeitraumType zeitraum = null;
                try { zeitraum = ZeitraumType.ParseString(DefaultValue); }
                catch (Exception) { }
                var dt = (zeitraum ?? new ZeitraumType())?.Bis;
                return GetParsedDateTimeValue(dt);
            }
            set { throw new InvalidOperationException(); } // Prevent database update.
        }
        private string GetParsedDateTimeValue(DateTime? DateTimeValue)
        {
            switch (Datentyp)
            {
                // A missing date shows as "-". Types that are not date or time show an empty
                // string.
                case FilterfeldDatentyp.Datum: return DateTimeValue?.ToShortDateString() ?? "-";
                case FilterfeldDatentyp.DatumZeit: return DateTimeValue?.ToString() ?? "-";
                case FilterfeldDatentyp.Zeit: return DateTimeValue?.ToShortTimeString() ?? "-";
                case FilterfeldDatentyp.ZeitIntervall: return DateTimeValue?.ToShortTimeString() ?? "-";
                default: return "";
            }
        }
        private void DefaultValueChanged()
        {

        }
        public TechDatenType TechDaten { get; set; }
        public IEnumerable<string> SelectableEntries
        {
            get
            {
                if (DatentypIsLink)
                {
                    switch (Datenquelle)
                    {
                        case FilterfeldDatentypLink.Sprachen:
                            return Listings.Sprachen.Select(x => x.NameGerman).OrderBy(x => x).ToArray();
                        case FilterfeldDatentypLink.Sportart:
                            return Listings.Sportarten.Select(x => x.Bezeichnung).OrderBy(x => x).ToArray();
                        case FilterfeldDatentypLink.Fachverbände:
                            return Listings.Fachverbände.Select(x => x.Bezeichnung).OrderBy(x => x).ToArray();
                        case FilterfeldDatentypLink.Staatsangehörigkeit:
                            return Listings.Staatsangehörigkeiten.Select(x => x.Name).OrderBy(x => x).ToArray();
                        case FilterfeldDatentypLink.Staaten:
                            return Länder.Select(x => x.Kurzname).OrderBy(x => x).ToArray();
                        case FilterfeldDatentypLink.Branchen:
                            return Listings.Berufsfelder.Select(x => x.Bezeichnung).OrderBy(x => x).ToArray();
                        default:
                            // Sources with their own chooser control return null, because that
                            // control supplies its values. Any other unlisted source throws.
                            if (ContentMode == TextboxWithChoosing.ContentModes.Unknown)
                                throw new NotImplementedException($"Data source '{Datenquelle}' is not implemented yet.");
                            else
                                return null;
                    }
                }
                else
                {
                    // Own entries are returned in collection order, unsorted.
                    return ItemEntries.Select(x => x.Eintrag).ToArray();
                }
            }
        }

        /// <summary>
        /// With no entry collection yet, the "no entries" hint is shown.
        /// </summary>
        public Visibility HasNoEinträgeVisibility => ItemEntries?.Any().ToVisibilityReverse() ?? Visibility.Visible;
        public Visibility FreieEingabeVisibility
        {
            get
            {
                // Free input is hidden for linked fields and for types that cannot offer a choice
                // list.
                if (DatentypIsLink || NotChoosableDataTypes.Contains(Datentyp.GetValueOrDefault()))
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
            // Ignores any value; visibility is always derived.
            set { }
        }
        /// <summary>
        /// The selection editor is shown only while free input is off.
        /// </summary>
        public Visibility SelectionEditorVisibility => FreieEingabe.ToVisibilityReverse();
        /// <summary>
        /// Field names treated as read-only regardless of Typ.
        /// </summary>
        private static string[] AutomaticGeneratedFields = new string[] { "BamfKursortkennung", "DeuFoeV_Anmeldedatum", "DeuFoeV_Besonderheit", "DeuFoeV_BesonderheitDatum" };
        public IEnumerable<string> Gruppierungen { get; set; }
        #endregion

        #region Constructors
        #endregion

        #region Private Methods
        internal void RefreshSelectableEntries()
        {
            RaisePropertyChanged(nameof(SelectableEntries));
        }
        /// <summary>
        /// System-generated fields and the listed fixed field names count as read-only. The check
        /// is on Feldname, so a derived name counts as well.
        /// </summary>
        internal bool GetIsReadOnly()
        {
            return (Typ == AttributeCreatedType.SystemGenerated || AutomaticGeneratedFields.Contains(Feldname));
        }
        #endregion

        #region Public Methods
        public AttributeItemViewModel() : base() { }

        public AttributeItemViewModel(Filterfelder Item) : base(Item) { }

        /// <summary>
        /// The mirror of ReadValues: a linked field stores its source in the Datentyp column, any
        /// other field its data type; the entries write themselves.
        /// </summary>
        public override void WriteValues(Filterfelder Item)
        {
            if (Item == null)
                return;
            WriteSelectedTokenValues();
            Item.Bezeichnung = Bezeichnung;
            Item.Eigenschaften = Eigenschaften;
            Item.Feldname = Feldname;
            Item.Feldsortierung = Feldsortierung;
            Item.FreieEingabe = FreieEingabe;
            Item.Gruppensortierung = Gruppensortierung;
            Item.Gruppierung = Gruppierung;
            Item.InFilterSichtbar = InFilterSichtbar;
            Item.InListenSichtbar = InListenSichtbar;
            Item.InterneBemerkungen = InterneBemerkungen;
            Item.IstAnsprechpartnerfilter = IstAnsprechpartnerfilter;
            Item.IstAuftragsfilter = IstAuftragsfilter;
            Item.IstFallfilter = IstFallfilter;
            Item.IstFirmenAdressfilter = IstFirmenAdressfilter;
            Item.IstGruppenfilter = IstGruppenfilter;
            Item.IstKontaktefilter = IstKontaktefilter;
            Item.IstMitarbeiterfilter = IstMitarbeiterfilter;
            Item.IstMitgliederfilter = IstMitgliederfilter;
            Item.IstMitgliedschaftsfilter = IstMitgliedschaftsfilter;
            Item.IstPersonenAdressfilter = IstPersonenAdressfilter;
            Item.IstPersonenfilter = IstPersonenfilter;
            Item.IstRessourcenartFilter = IstRessourcenartFilter;
            Item.IstTeilnehmerfilter = IstTeilnehmerfilter;
            Item.IstUnterrichtsfilter = IstUnterrichtsfilter;
            Item.IstVerträgefilter = IstVerträgefilter;
            Item.IstVorgängeArbeitsschrittefilter = IstVorgängeArbeitsschrittefilter;
            Item.IstVorgängefilter = IstVorgängefilter;
            Item.Kurzname = Kurzname;
            Item.MandantID = MandantID;
            Item.Nutzungshinweis = Nutzungshinweis;
            Item.Standardwert = DefaultValue;
            Item.TechDaten = TechDaten;
            Item.Datentyp = DatentypIsLink ? (int)Datenquelle : (int)(Datentyp ?? FilterfeldDatentyp.Text);
            Item.Typ = (int)Typ;
            Item.DatentypIsLink = DatentypIsLink;
            foreach (var entry in ItemEntries)
                entry.WriteValues(entry.OriginalItem);
        }

        /// <summary>
        /// Shown on read-only (system-generated or fixed) fields.
        /// </summary>
        public Visibility ReadOnlyHintVisibility => IsReadOnly.ToVisibility();
        public string ReadOnlyHint => IsReadOnly ? "Dieses Merkmal wird vom System verwaltet und kann nicht geändert werden." : null;

        public override void ReadValues(Filterfelder Item)
        {
            // A null item leaves all current values unchanged.
            if (Item == null)
                return;

            // Entries are built before Datentyp and Datenquelle are assigned. Their change
            // handlers read ItemEntries.Any() and refresh every entry, so the collection must
            // already exist.
            ItemEntries = new ObservableCollection<AttributeItemEntryViewModel>(Item.Eintraege.Select(x => new AttributeItemEntryViewModel(this, x)).ToList());

            Bezeichnung = Item.Bezeichnung;
            DatentypIsLink = Item.DatentypIsLink ?? false;
            // For linked fields the stored Datentyp column holds a FilterfeldDatentypLink value,
            // not a FilterfeldDatentyp. That is why it is cast to the link enum, and why Datentyp
            // stays null.
            if (DatentypIsLink)
            {
                Datentyp = null;
                Datenquelle = (FilterfeldDatentypLink)Item.Datentyp;
            }
            else
            {
                // A stored Standard type is loaded as Text, so the editor never shows Standard as
                // a choice.
                Datentyp = (FilterfeldDatentyp)(Item.Datentyp == (int)FilterfeldDatentyp.Standard ? (int)FilterfeldDatentyp.Text : Item.Datentyp);
                Datenquelle = FilterfeldDatentypLink.Keine;
            }

            Eigenschaften = Item.Eigenschaften;
            Feldname = Item.Feldname;
            Feldsortierung = Item.Feldsortierung;
            // FreieEingabe is assigned after Datentyp and Datenquelle. Their change handlers
            // derive FreieEingabe themselves, and this line lets the stored value win over that
            // derived one.
            FreieEingabe = Item.FreieEingabe;
            Gruppensortierung = Item.Gruppensortierung;
            Gruppierung = Item.Gruppierung;
            ID = Item.ID;
            InFilterSichtbar = Item.InFilterSichtbar;
            InListenSichtbar = Item.InListenSichtbar;
            InterneBemerkungen = Item.InterneBemerkungen;
            IstAnsprechpartnerfilter = Item.IstAnsprechpartnerfilter;
            IstAuftragsfilter = Item.IstAuftragsfilter;
            IstFallfilter = Item.IstFallfilter;
            IstFirmenAdressfilter = Item.IstFirmenAdressfilter;
            IstGruppenfilter = Item.IstGruppenfilter;
            IstKontaktefilter = Item.IstKontaktefilter;
            IstMitarbeiterfilter = Item.IstMitarbeiterfilter;
            IstMitgliederfilter = Item.IstMitgliederfilter;
            IstMitgliedschaftsfilter = Item.IstMitgliedschaftsfilter;
            IstPersonenAdressfilter = Item.IstPersonenAdressfilter;
            IstPersonenfilter = Item.IstPersonenfilter;
            IstRessourcenartFilter = Item.IstRessourcenartFilter;
            IstTeilnehmerfilter = Item.IstTeilnehmerfilter;
            IstUnterrichtsfilter = Item.IstUnterrichtsfilter;
            IstVerträgefilter = Item.IstVerträgefilter;
            IstVorgängeArbeitsschrittefilter = Item.IstVorgängeArbeitsschrittefilter;
            IstVorgängefilter = Item.IstVorgängefilter;
            Kurzname = Item.Kurzname;
            MandantID = Item.MandantID;
            Nutzungshinweis = Item.Nutzungshinweis;
            DefaultValue = Item.Standardwert;
            // Must run after the values it reads are loaded. It goes through SetValue directly, so
            // loading does not write Eintrag back.
            ReadSelectedTokenValues();
            Typ = (AttributeCreatedType)Item.Typ;
            TechDaten = Item.TechDaten;
            // Runs last, so that loading the record is not counted as user edits.
            ResetChangeTracker();
        }
        protected virtual void ReadSelectedTokenValues()
        {
            // Splits on the separator. For example, "a;b" becomes ["a", "b"]. Empty or null
            // Eintrag leaves the current selection as it is.
            if (!string.IsNullOrEmpty(Eintrag))
                SetValue(Eintrag.Split(TokenSeperator).OfType<object>().ToList(), nameof(SelectedTokenValues));
        }
        protected virtual void WriteSelectedTokenValues()
        {
            // Joins the selection with the separator. For example, ["a", "b"] becomes "a;b", and
            // no selection gives null.
            Eintrag = SelectedTokenValues != null ? string.Join(TokenSeperator.ToString(), SelectedTokenValues) : null;
        }
        public override string ToString()
        {
            return Bezeichnung;
        }
        #endregion
    }
}
