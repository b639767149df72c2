/*
 * Binds one AuftraegeKursNetVeranstaltungen row to editable properties and, through a second
 * class, binds that row's contact people. ReadValues copies the row into the view model, and
 * WriteValues copies it back, assigning each column only when its value differs. The Ablauf
 * collection round-trips through a text column of ';'-separated entries with ','-separated parts.
 * The parent page view model is shared state: it supplies location lookups, the responsibilities
 * list, and the Bildungsart that decides whether the ZulassungFörderung column is read as a flag
 * or as a BamfZulassungStatus.
 */
using Ql.Base.String;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Types;
using Priletra.life.data.Extensions;
using Priletra.openQcat.Enumerations;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using DevExpress.Mvvm;
using NLog;

namespace Priletra.life
{
    /// <summary>
    /// Most properties keep their values in the base class store through GetValue/SetValue. Parent
    /// must be set before ReadValues or WriteValues run, because both read from it.
    /// </summary>
    public class VeranstaltungViewModel : SingleDbDataItemViewModel<AuftraegeKursNetVeranstaltungen>, ISupportParentViewModel
    {
        /// <summary>
        /// Backing field for Ansprechpartner. It stays null until FillZuständigkeiten runs, which
        /// happens during ReadValues.
        /// </summary>
        IEnumerable<VeranstaltungZuständigkeitViewModel>? _Ansprechpartner;
        /// <summary>
        /// Edited by the add and delete commands and filled from the entity by DeserializeAblauf;
        /// WriteValues turns it back into text with SerializeAblauf.
        /// </summary>
        public ObservableCollection<VeranstaltungsablaufViewModel> Ablauf { get; set; } = [];

        /// <summary>
        /// Properties gets a fresh instance here, so it is not null before ReadValues replaces it
        /// with the entity's EnhancedProps.
        /// </summary>
        public VeranstaltungViewModel(AuftraegeKursnetPageViewModel Parent)
        {
            Properties = new KursnetVeranstaltungProperties();

            // Appends an empty entry. HasNotAblaufVisibility is computed from Ablauf, so its
            // change has to be raised by hand after every change to the collection.
            AddAblaufCommand = new RelayCommand(Parameter =>
            {
                Ablauf.Add(new VeranstaltungsablaufViewModel(this));
                Changed(nameof(HasNotAblaufVisibility));
            });

            // Removes the entry passed as the command parameter. The can-execute predicate enables
            // the command only for a VeranstaltungsablaufViewModel, so the cast cannot fail once
            // the command is enabled.
            DelAblaufCommand = new RelayCommand(Parameter =>
            {
                Ablauf.Remove((VeranstaltungsablaufViewModel)Parameter!);
                Changed(nameof(HasNotAblaufVisibility));
            },
            x => x != null && x is VeranstaltungsablaufViewModel);

            this.Parent = Parent;
        }
        /// <summary>
        /// The chained constructor sets Parent first, so ReadValues can use
        /// Parent.Veranstaltungsorte, Parent.Zuständigkeiten and Parent.Bildungsart.
        /// </summary>
        public VeranstaltungViewModel(AuftraegeKursnetPageViewModel Parent, AuftraegeKursNetVeranstaltungen DbItem) : this(Parent)
        {

            ReadValues(DbItem);
        }

        public AuftraegeKursnetPageViewModel Parent { get; set; }

        /// <summary>
        /// Looks up the display name in Parent.Veranstaltungsorte on every read. SingleOrDefault
        /// returns null when no location has the ID and throws when the ID occurs twice. Changing
        /// VeranstaltungsortID raises no change for this property; ReadValues raises it explicitly.
        /// </summary>
        public String Veranstaltungsort
        {
            get
            {
                if (VeranstaltungsortID == null)
                    return "- kein Kursort -";
                else
                    return Parent.Veranstaltungsorte.Where(d => d.ID == VeranstaltungsortID.Value).Select(d => d.Anzeigename).SingleOrDefault();
            }
        }

        public ZeitraumType Zeitraum
        {
            get => GetValue<ZeitraumType>();
            set => SetValue(value);
        }
        public Dauerklassen Zeitrahmen
        {
            get => GetValue<Dauerklassen>();
            set => SetValue(value);
        }
        public Boolean IndividuellerEinstieg
        {
            get => GetValue<Boolean>();
            set => SetValue(value);
        }
        public DateTime? Anmeldeschluss
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        /// <summary>
        /// Validation rejects a null Freigabedatum.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Die Freigabedatum darf nicht leer sein.")]
        public DateTime? Freigabedatum
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }
        /// <summary>
        /// Set only by ReadValues and never copied back by WriteValues.
        /// </summary>
        public Int32 ID
        {
            get => GetValue<Int32>();
            private set => SetValue(value);
        }
        public DateTime? Ablaufdatum
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }
        public Int32? VeranstaltungsortID
        {
            get => GetValue<Int32?>();
            set => SetValue(value);
        }
        /// <summary>
        /// Built as "Anzeigename (Ort)", for example "Raum 1 (Musterstadt)". ReadValues builds it
        /// from the entity's own location, and WriteValues builds it again from
        /// Parent.Veranstaltungsorte.
        /// </summary>
        public string? OrtDisplayText
        {
            get => GetValue<string?>();
            set => SetValue(value);
        }
        /// <summary>
        /// The entity stores this enum as an int, so ReadValues and WriteValues cast it in each
        /// direction.
        /// </summary>
        public Unterrichtsform Unterrichtsform
        {
            get => GetValue<Unterrichtsform>();
            set => SetValue(value);
        }
        public String? Unterrichtszeiten
        {
            get => GetValue<String?>();
            set => SetValue(value);
        }
        public String? UnterrichtBemerkungen
        {
            get => GetValue<String?>();
            set => SetValue(value);
        }
        public Decimal? KostenBetrag
        {
            get => GetValue<Decimal?>();
            set => SetValue(value);
        }
        public String? KostenWährung
        {
            get => GetValue<String?>();
            set => SetValue(value);
        }
        public String? KursNetID
        {
            get => GetValue<String?>();
            set => SetValue(value);
        }
        public String? KostenBemerkungen
        {
            get => GetValue<String?>();
            set => SetValue(value);
        }
        public Boolean ZulassungFörderung
        {
            get => GetValue<Boolean>();
            set => SetValue(value);
        }
        /// <summary>
        /// Used instead of ZulassungFörderung when Parent.Bildungsart is InitiierteWeiterbildung.
        /// Both properties map to the same int column on the entity.
        /// </summary>
        public BamfZulassungStatus? ZulassungBamfFörderung
        {
            get => GetValue<BamfZulassungStatus?>();
            set => SetValue(value);
        }
        public String? BestellnummerIntern
        {
            get => GetValue<String?>();
            set => SetValue(value);
        }
        public Int32? TnMin
        {
            get => GetValue<Int32?>();
            set => SetValue(value);
        }
        public String? Umfang
        {
            get => GetValue<String?>();
            set => SetValue(value);
        }
        /// <summary>
        /// Holds the raw column text. WriteValues writes it first and then overwrites the column
        /// with the serialized Ablauf, so the collection decides the saved value.
        /// </summary>
        public String? Veranstaltungsablauf
        {
            get => GetValue<String?>();
            set => SetValue(value);
        }
        public Int32? TnMax
        {
            get => GetValue<Int32?>();
            set => SetValue(value);
        }
        public String? Kommentar
        {
            get => GetValue<String?>();
            set => SetValue(value);
        }
        public String? Bemerkungen
        {
            get => GetValue<String?>();
            set => SetValue(value);
        }
        public String? LinkInfomaterial
        {
            get => GetValue<String?>();
            set => SetValue(value);
        }
        public String? Maßnahmenummer
        {
            get => GetValue<String?>();
            set => SetValue(value);
        }
        public String? PrüfendeStelle
        {
            get => GetValue<String?>();
            set => SetValue(value);
        }
        /// <summary>
        /// Nullable here, but the entity keeps an int that ReadValues turns into true only for 1,
        /// so ReadValues never leaves it null.
        /// </summary>
        public Boolean? QualiKurzarbeit
        {
            get => GetValue<Boolean?>();
            set => SetValue(value);
        }

        /// <summary>
        /// A null column is read as 1 before the cast.
        /// </summary>
        public Unterrichtszeit Unterrichtszeit
        {
            get => GetValue<Unterrichtszeit>();
            set => SetValue(value);
        }

        public String? SpecificUnterrichtsformName
        {
            get => GetValue<String?>();
            set => SetValue(value);
        }

        public Boolean IsInhouseFirmenseminar
        {
            get => GetValue<Boolean>();
            set => SetValue(value);
        }

        public Boolean IsBerufsbegleitend
        {
            get => GetValue<Boolean>();
            set => SetValue(value);
        }

        /// <summary>
        /// Indicates, if praxis tasks can be given outside the vocational training.
        /// </summary>
        public Boolean HasPraxisanteileArbeitgeber
        {
            get => GetValue<Boolean>();
            set => SetValue(value);
        }

        /// <summary>
        /// Indicates, if this vocatinal training is for trainees or not.
        /// </summary>
        public Boolean IsAuszubildendeGeeignet
        {
            get => GetValue<Boolean>();
            set => SetValue(value);
        }
        /// <summary>
        /// WriteValues replaces a null value with a new TechDatenType before writing it out.
        /// </summary>
        public TechDatenType TechDaten
        {
            get => GetValue<TechDatenType>();
            set => SetValue(value);
        }

        /// <summary>
        /// Stored in a plain field rather than the base store, so the setter raises the change
        /// itself.
        /// </summary>
        public IEnumerable<VeranstaltungZuständigkeitViewModel>? Ansprechpartner
        {
            get => _Ansprechpartner;
            set
            {
                _Ansprechpartner = value;
                Changed();
            }
        }

        /// <summary>
        /// ReadValues replaces this with the entity's EnhancedProps, and WriteValues serializes it
        /// into the Eigenschaften column.
        /// </summary>
        public KursnetVeranstaltungProperties Properties { get => GetValue<KursnetVeranstaltungProperties>(); private set => SetValue(value); }

        public RelayCommand AddAblaufCommand { get; set; }

        public RelayCommand DelAblaufCommand { get; set; }

        /// <summary>
        /// Depends only on whether Ablauf is empty; every code path that changes Ablauf raises this
        /// property by name.
        /// </summary>
        public Visibility HasNotAblaufVisibility => (!Ablauf.Any()).ToVisibility();

        /// <summary>
        /// Makes WriteValues pass TechDaten to WriteTechDaten.
        /// </summary>
        public override Boolean SupportsTechDaten => true;

        /// <summary>
        /// Parses text such as "2,a,b;5,c,d" into two entries. Each ';' segment is split at ',' and
        /// the parts are passed to the entry constructor. Null or empty text leaves Ablauf as it is
        /// and does not clear it.
        /// </summary>
        internal void DeserializeAblauf(AuftraegeKursNetVeranstaltungen Item)
        {
            if (!string.IsNullOrEmpty(Item.Veranstaltungsablauf))
            {
                Ablauf.Clear();

                foreach (var Value in Item.Veranstaltungsablauf.Split(';'))
                {
                    Ablauf.Add(new VeranstaltungsablaufViewModel(this, Value.Split(',')));
                }

                Changed(nameof(HasNotAblaufVisibility));
            }
        }

        /// <summary>
        /// Produces the format DeserializeAblauf reads: for each entry, the int value of Eintrag,
        /// then Zeitraum.Von, then Zeitraum.Bis, with entries joined by ';'. Entries with Eintrag 2
        /// and 5 give "2,Von,Bis;5,Von,Bis". An empty list gives null, so the column becomes null
        /// and not an empty string.
        /// </summary>
        internal String? SerializeAblauf(AuftraegeKursNetVeranstaltungen Item)
        {
            if (Ablauf.Any())
            {
                return String.Join(";", Ablauf.Select((x) => $"{(int)x.Eintrag},{x.Zeitraum.Von},{x.Zeitraum.Bis}"));
            }
            else
                return null;
        }

        /// <summary>
        /// Merges the entity's own contacts with the parent's responsibilities. A parent entry is
        /// added only if it has a MitarbeiterID that no entry in the list already has; entries with
        /// a null MitarbeiterID are skipped. Example: the entity has Mitarbeiter 4 and the parent
        /// has 4 and 7, so the list holds the entity's 4 and the parent's 7.
        /// </summary>
        internal void FillZuständigkeiten(AuftraegeKursNetVeranstaltungen Item)
        {
            List<ZustaendigkeitenBase> TempList = [];

            if (Item?.Ansprechpartner != null)
                TempList.AddRange(Item.Ansprechpartner);

            // MitarbeiterID.Value is safe because the null check comes first in the same
            // condition.
            TempList.AddRange(Parent.Zuständigkeiten.Where(x => x.MitarbeiterID != null &&
            !TempList.Select(d => d.MitarbeiterID).Contains(x.MitarbeiterID.Value)));

            // Jetzt TempList nach Ziel rekodieren
            Ansprechpartner = TempList.Select(x => new VeranstaltungZuständigkeitViewModel(x, x is AuftraegeZustaendigkeiten)).ToList();
        }

        /// <inheritdoc/>
        public override void ReadValues(AuftraegeKursNetVeranstaltungen Item)
        {
            // With a null item, the method returns before anything changes, and all current values
            // stay as they were.
            if (Item == null)
                return;

            // Stored in the base class's OriginalItem before any property is set.
            OriginalItem = Item;

            PrüfendeStelle = Item.PrüfendeStelle;
            DeserializeAblauf(Item);


            FillZuständigkeiten(Item);

            // Without a location, OrtDisplayText keeps whatever value it had before.
            if (Item.Veranstaltungsort != null)
            {
                var Addr = Item.Veranstaltungsort;

                OrtDisplayText = Addr.Anzeigename + " ("+ Addr.Anschrift.Ort + ")";
            }

            // Outside InitiierteWeiterbildung, the column counts as true only when it equals 1, so
            // null, 0 or 2 all read as false. Inside it, the int is cast to BamfZulassungStatus,
            // and null stays null.
            if (Parent.Bildungsart != Bildungsart.InitiierteWeiterbildung)
            {
                ZulassungFörderung = Item.ZulassungFörderung.GetValueOrDefault().Equals(1);
            }
            else
            {
                ZulassungBamfFörderung = Item.ZulassungFörderung == null ? null : (BamfZulassungStatus)Item.ZulassungFörderung.Value;
            }

            QualiKurzarbeit = Item.QualiKurzarbeit.GetValueOrDefault().Equals(1);

            Ablaufdatum = Item.Ablaufdatum;
            Anmeldeschluss = Item.Anmeldeschluss;
            Bemerkungen = Item.Bemerkungen;
            KostenBemerkungen = Item.KostenBemerkungen;
            BestellnummerIntern = Item.BestellnummerIntern;
            Freigabedatum = Item.Freigabedatum;
            ID = Item.ID;
            IndividuellerEinstieg = Item.IndividuellerEinstieg;
            Kommentar = Item.Kommentar;
            KostenBetrag = Item.KostenBetrag;
            KostenWährung = Item.KostenWährung;
            KursNetID = Item.KursNetID;
            LinkInfomaterial = Item.LinkInfomaterial;
            Maßnahmenummer = Item.Maßnahmenummer;
            PrüfendeStelle = Item.PrüfendeStelle;
            TechDaten = Item.TechDaten;
            TnMax = Item.TnMax;
            TnMin = Item.TnMin;
            Veranstaltungsablauf = Item.Veranstaltungsablauf;
            Umfang = Item.Umfang;
            UnterrichtBemerkungen = Item.UnterrichtBemerkungen;
            Unterrichtsform = (Unterrichtsform)Item.Unterrichtsform;
            Unterrichtszeiten = Item.Unterrichtszeiten;
            Zeitrahmen = (Dauerklassen)Item.Zeitrahmen;
            Zeitraum = Item.Zeitraum;
            VeranstaltungsortID = Item.VeranstaltungsortID;

            SpecificUnterrichtsformName = Item.UnterrichtsformText;
            // A null Unterrichtszeit column becomes 1 before the cast.
            Unterrichtszeit = (Unterrichtszeit)Item.Unterrichtszeit.GetValueOrDefault(1);

            IsInhouseFirmenseminar = Item.IstInhouse;
            IsBerufsbegleitend = Item.IstBerufsbegleitend;
            HasPraxisanteileArbeitgeber = Item.HatPraxisanteil;
            IsAuszubildendeGeeignet = Item.FürAzubisGeeignet;

            Properties = Item.EnhancedProps;

            // Veranstaltungsort is computed from VeranstaltungsortID and Parent and has no setter
            // of its own, so its change is raised here.
            RaisePropertyChanged(nameof(Veranstaltungsort));
        }

        /// <inheritdoc/>
        public override void WriteValues(AuftraegeKursNetVeranstaltungen Item)
        {
            // Each step compares with Equals and assigns only when the values differ, so columns
            // that have not changed are never written.
            if (Parent.Bildungsart != Bildungsart.InitiierteWeiterbildung)
            {
                // Compares the flag with "column == 1". A null column with a false flag counts as
                // equal and stays null; a true flag writes 1.
                if (!Equals(ZulassungFörderung, Item.ZulassungFörderung== 1))
                {
                    Item.ZulassungFörderung = ZulassungFörderung ? 1 : 0;
                }
            }
            else
            {
                // Casting the int? column to BamfZulassungStatus? keeps null as null, so a null
                // status matches a null column.
                if (!Equals(ZulassungBamfFörderung, (BamfZulassungStatus?)Item.ZulassungFörderung))
                {
                    Item.ZulassungFörderung = (int?)ZulassungBamfFörderung;
                }
            }

            // Equals compares the boxed values. A null QualiKurzarbeit never equals the boxed
            // false from the comparison, so it writes 0.
            if (!Equals(QualiKurzarbeit, Item.QualiKurzarbeit == 1))
            {
                Item.QualiKurzarbeit = QualiKurzarbeit == true ? 1 : 0;
            }

            if (!Equals(Ablaufdatum, Item.Ablaufdatum))
            {
                Item.Ablaufdatum = Ablaufdatum;
            }
            if (!Equals(Anmeldeschluss, Item.Anmeldeschluss))
            {
                Item.Anmeldeschluss = Anmeldeschluss;
            }
            if (!Equals(Bemerkungen, Item.Bemerkungen))
            {
                Item.Bemerkungen = Bemerkungen;
            }
            if (!Equals(KostenBemerkungen, Item.KostenBemerkungen))
            {
                Item.KostenBemerkungen = KostenBemerkungen;
            }
            if (!Equals(BestellnummerIntern, Item.BestellnummerIntern))
            {
                Item.BestellnummerIntern = BestellnummerIntern;
            }
            if (!Equals(Freigabedatum, Item.Freigabedatum))
            {
                Item.Freigabedatum = Freigabedatum;
            }
            if (!Equals(IndividuellerEinstieg, Item.IndividuellerEinstieg))
            {
                Item.IndividuellerEinstieg = IndividuellerEinstieg;
            }
            if (!Equals(Kommentar, Item.Kommentar))
            {
                Item.Kommentar = Kommentar;
            }
            if (!Equals(KostenBetrag, Item.KostenBetrag))
            {
                Item.KostenBetrag = KostenBetrag;
            }
            if (!Equals(KostenWährung, Item.KostenWährung))
            {
                Item.KostenWährung = KostenWährung;
            }
            if (!Equals(KursNetID, Item.KursNetID))
            {
                Item.KursNetID = KursNetID;
            }
            if (!Equals(LinkInfomaterial, Item.LinkInfomaterial))
            {
                Item.LinkInfomaterial = LinkInfomaterial;
            }
            if (!Equals(Maßnahmenummer, Item.Maßnahmenummer))
            {
                Item.Maßnahmenummer = Maßnahmenummer;
            }
            if (!Equals(PrüfendeStelle, Item.PrüfendeStelle))
            {
                Item.PrüfendeStelle = PrüfendeStelle;
            }
            if (!Equals(TnMax, Item.TnMax))
            {
                Item.TnMax = TnMax;
            }
            if (!Equals(TnMin, Item.TnMin))
            {
                Item.TnMin = TnMin;
            }
            if (!Equals(Veranstaltungsablauf, Item.Veranstaltungsablauf))
            {
                Item.Veranstaltungsablauf = Veranstaltungsablauf;
            }

            if (!Equals(Umfang, Item.Umfang))
            {
                Item.Umfang = Umfang;
            }
            if (!Equals(UnterrichtBemerkungen, Item.UnterrichtBemerkungen))
            {
                Item.UnterrichtBemerkungen = UnterrichtBemerkungen;
            }
            // The column is cast to the enum before the comparison, then written back as an int.
            if (!Equals(Unterrichtsform, (Unterrichtsform)Item.Unterrichtsform))
            {
                // Bei Sonstigem gibt es dann hier auch Probleme!
                Item.Unterrichtsform = (int)Unterrichtsform;
            }
            if (!Equals(Unterrichtszeiten, Item.Unterrichtszeiten))
            {
                Item.Unterrichtszeiten = Unterrichtszeiten;
            }
            if (!Equals(Zeitrahmen, ((Dauerklassen)Item.Zeitrahmen)))
            {
                Item.Zeitrahmen = (int)Zeitrahmen;
            }
            if (!Equals(Zeitraum, Item.Zeitraum))
            {
                Item.Zeitraum = Zeitraum;
            }
            if (!Equals(VeranstaltungsortID, Item.VeranstaltungsortID))
            {
                Item.VeranstaltungsortID = VeranstaltungsortID;
            }
            // Copies Von and Bis one by one onto Item.Zeitraum, which must not be null at this
            // point.
            if (Zeitraum != null)
            {
                if (!Equals(Zeitraum.Von, Item.Zeitraum.Von))
                {
                    Item.Zeitraum.Von = Zeitraum.Von;
                }
                if (!Equals(Zeitraum.Bis, Item.Zeitraum.Bis))
                {
                    Item.Zeitraum.Bis = Zeitraum.Bis;
                }
            }

            if (!Equals(SpecificUnterrichtsformName, Item.UnterrichtsformText))
            {
                Item.UnterrichtsformText = SpecificUnterrichtsformName;
            }

            // Compares the int with the nullable column, so a null column always gets written.
            if (!Equals((int)Unterrichtszeit, Item.Unterrichtszeit))
            {
                Item.Unterrichtszeit = (int)Unterrichtszeit;
            }

            if (!Equals(IsInhouseFirmenseminar, Item.IstInhouse))
            {
                Item.IstInhouse = IsInhouseFirmenseminar;
            }

            if (!Equals(IsBerufsbegleitend, Item.IstBerufsbegleitend))
            {
                Item.IstBerufsbegleitend = IsBerufsbegleitend;
            }

            if (!Equals(HasPraxisanteileArbeitgeber, Item.HatPraxisanteil))
            {
                Item.HatPraxisanteil = HasPraxisanteileArbeitgeber;
            }

            if (!Equals(IsAuszubildendeGeeignet, Item.FürAzubisGeeignet))
            {
                Item.FürAzubisGeeignet = IsAuszubildendeGeeignet;
            }

            // Veranstaltungsablaufe schreiben
            var TmpText = SerializeAblauf(Item);

            if (!Equals(TmpText, Item.Veranstaltungsablauf))
            {
                Item.Veranstaltungsablauf = TmpText;
            }

            // Makes sure WriteTechDaten always receives an object to copy from.
            if (TechDaten == null)
                TechDaten = new TechDatenType();

            if (SupportsTechDaten)
                this.WriteTechDaten(Item.TechDaten, TechDaten);

            // Serialisieren
            var tmp = PropertyManager.Instance.Serialize<KursnetVeranstaltungProperties>(this.Properties);

            if (String.CompareOrdinal(Item.Eigenschaften, tmp) != 0)
            {
                Item.Eigenschaften = tmp;
            }

            // Single throws when the ID is missing from Parent.Veranstaltungsorte or appears there
            // twice.
            if (VeranstaltungsortID != null)
            {
                var FAdr = Parent.Veranstaltungsorte.Single(o => o.ID == VeranstaltungsortID.Value);

                OrtDisplayText = FAdr.Anzeigename + " (" + FAdr.Anschrift.Ort + ")";
            }

            // Refreshes the bindings of Zeitraum and OrtDisplayText after the write.
            RaisePropertiesChanged(nameof(Zeitraum), nameof(OrtDisplayText));
        }

    }

    /// <summary>
    /// Wraps one responsibility row for the Ansprechpartner list and adds a display name, a role
    /// and a selection state.
    /// </summary>
    public class VeranstaltungZuständigkeitViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Either a new row built from a parent responsibility or the entity's own row, depending
        /// on the constructor flag.
        /// </summary>
        internal ZustaendigkeitenBase? DbEntry;
        private readonly string? _DisplayName;
        private bool _IsSelected;

        /// <summary>
        /// If the flag is true, a new row is built with Status 0 and KursNetRolle 1, copying
        /// MitarbeiterID and ZustaendigkeitID, and it starts unselected. Otherwise the passed row
        /// is kept as it is and starts selected.
        /// </summary>
        public VeranstaltungZuständigkeitViewModel(ZustaendigkeitenBase Zuständigkeit, bool IsAuftragZuständigkeit)
        {
            // Ist die Zuständigkeit gefunden worden, dann muss Sie an der Auftrags-Schnittstelle angelegt werden.
            if (IsAuftragZuständigkeit)
            {
                this.DbEntry = new ZustaendigkeitenBase()
                {
                    MitarbeiterID = Zuständigkeit.MitarbeiterID,
                    Status = 0,
                    ZustaendigkeitID = Zuständigkeit.ZustaendigkeitID,
                    KursNetRolle = 1 // Gewerbliche(r) Ansprechpartner(in )
                };


                this.IsSelected = false;
            }
            else
            {
                DbEntry = Zuständigkeit;

                IsSelected = true;
            }


            // DisplayName is set only when a MitarbeiterID exists, and Mitarbeiter must then be
            // loaded, because the code dereferences it with '!'.
            if (Zuständigkeit.MitarbeiterID != null)
            {
                var Name = Zuständigkeit.Mitarbeiter!.Name;

                _DisplayName = Name.ToString(NameType.NameFormat.VornameNachname);
            }
        }

        public Mitarbeiter Mitarbeiter => DbEntry!.Mitarbeiter!;

        public String? DisplayName => _DisplayName;

        /// <summary>
        /// A null role reads as TeilnehmenderEinzelkunde. The setter writes the int value straight
        /// into DbEntry.
        /// </summary>
        public AnsprechpartnerRollen KursNetRolle
        {
            get
            {
                if (DbEntry?.KursNetRolle == null)
                    return AnsprechpartnerRollen.TeilnehmenderEinzelkunde;

                return (AnsprechpartnerRollen)DbEntry!.KursNetRolle.Value;
            }
            set
            {
                DbEntry!.KursNetRolle = (int)value;
                Changed();
            }
        }

        /// <summary>
        /// Backed by a plain field, so the setter raises the change itself.
        /// </summary>
        public Boolean IsSelected
        {
            get => _IsSelected;
            set
            {
                _IsSelected = value;
                Changed();
            }
        }

        /// <inheritdoc/>
        protected override Boolean ChangeTrackingEnabled => false;
    }
    /// <summary>
    /// Pairs one certifier entry with the list of certifiers that can be chosen.
    /// </summary>
    public class ZertifiziererEditViewModel
    {
        public ZertifiziererEntryViewModel Eintrag { get; set; }

        /// <summary>
        /// Starts as null until it is assigned.
        /// </summary>
        public IEnumerable<ZertifiziererViewModel> SelectableZertifizierer { get; set; } = null;
    }
}
