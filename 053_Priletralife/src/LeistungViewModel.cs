/*
 * Wraps one service entry row (Leistungen) for editing. Most properties read and write the entity
 * directly and raise change notifications. Group size, the not-provided flag and reason, and the
 * extra providers live in a serialized property blob: ReadAdditionalProperties unpacks it whenever
 * DbEntry is set, and WriteAdditionalProperties packs it back. The count is stored as text whose
 * sign separates planned (negative) from actual entries, and a duration in UE is stored as minutes
 * with no unit, converted through GetMinProUE. The LBR kind, its group and its project and
 * self-learning variants are one enum read through numeric offsets, and together with code,
 * duration and count they form FullLBRCode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using Priletra.life.Comperer;
using Priletra.life.Content.Attendee;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Managers;
using Priletra.life.Printing.PrintModels;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Components.Extensions;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life
{
    public partial class LeistungViewModel : ViewModelBase, ISupportsProductSelection
    {
        /// <summary>A choice row of the LBR lists: shown text, value and a note.</summary>
        private class AuswahlEintrag<T1, T2, T3>
        {
            public AuswahlEintrag(T1 Text, T2 Wert, T3 Hinweis) { this.Text = Text; this.Wert = Wert; this.Hinweis = Hinweis; }
            public T1 Text { get; }
            public T2 Wert { get; }
            public T3 Hinweis { get; }
        }


        private Leistungen _DbEntry;
        private bool _IsFrozen;
        private string _Leistungsempfänger;
        private int? _AuftragId;
        private bool _IsLbrVisible;
        private bool _IsVisible;
        private Visibility _DefaultLeistungserbringerVisibility;
        private string _Leistungserbringer;
        /// <summary>
        /// Deserialized form of DbEntry.Eigenschaften; ReadAdditionalProperties replaces it, and
        /// WriteAdditionalProperties fills it with the four edited values and serializes it back.
        /// </summary>
        internal LeistungEnhancedProperties EnhancedProperties;
        private ObservableCollection<LeistungserbringerViewModel> _AdditionalLeistungserbringer;
        private int _Gruppengröße;
        private bool? _IsNotProvided;

        private string _IsNotProvidedReason;
        private LeistungenViewModel _Parent;
        private ObservableCollection<LeistungViewModel> _Gruppen;

        /// <summary>
        /// When set, GetMinProUE returns this instead of looking up minutes per UE, so every UE
        /// conversion of this entry uses it; a value of 0 or less still ends up as 1.
        /// </summary>
        public int? ÜbernahmeUE;
        public ArbeitszeitenContainer ÜbernahmeArbeitszeiten;

        /// <summary>
        /// Makes OnProduktIdChanged and EvaluateAutomaticGroupsAsync find or build a group entry
        /// for the product.
        /// </summary>
        internal bool ApplyGroupFromProdukt;
        /// <summary>
        /// With a value, CreateGroupFromProduktAsync first looks for an existing group entry of the
        /// same product with the Unterricht source and this id, and it stamps any new group with
        /// this id as its source id.
        /// </summary>
        internal int? UnterrichtId;
        // ReSharper disable once InconsistentNaming
        internal DateTime? GroupReferenceDate;
        /// <summary>
        /// Derived durations written only by CalcDauer; the public getters expose them read-only.
        /// </summary>
        private double? _DauerMinuten;
        private double? _DauerUE;
        private double? _DauerStunden;
        private double? _DauerTage;
        private double? _DauerWochen;
        private ProduktViewModel _Produkt;

        private string _QuelleBezeichnung;
        /// <summary>
        /// Cache for LbrBglSelbstlernen; null means derive it from LbrArt on the next read, and
        /// Refresh resets it to null.
        /// </summary>
        private bool? _LbrbglSelbstlernen;
        /// <summary>
        /// Cache of the parsed DbEntry.LbrArt text; the getter replaces it when the stored text
        /// parses to a different kind.
        /// </summary>
        private LbrArten? _LbrArt;
        private bool _IsAutomaticUnterricht;
        /// <summary>
        /// Choice lists built once per instance in the constructor; LbrGruppen returns one of them
        /// when the LBR service doesn't fix its own groups.
        /// </summary>
        private readonly IEnumerable LbrGruppenWithSelbstlernen;
        private readonly IEnumerable LbrGruppenWithProjekt;
        private readonly IEnumerable LbrGruppenWithoutProjekt;
        private LeistungViewModel[] allLoadedGroups;
        private AufwandEinheiten? _DauerEinheit;
        /// <summary>
        /// Looked up lazily from LbrCode by the Leistung getter and cleared by Refresh.
        /// </summary>
        private LbrLeistung _Leistung;
        /// <summary>
        /// Cache for LbrDauer, derived either from DbEntry.LbrDauer or from the stored duration,
        /// and cleared by Refresh.
        /// </summary>
        private LbrDauerEnum? _LbrDauer;



        /// <summary>
        /// Sets up the command and the three LBR group lists but no entity; DbEntry has to be
        /// assigned before the forwarding properties are read, since they dereference it.
        /// </summary>
        public LeistungViewModel()
        {
            ActionCommand = new RelayCommand(ActionCommandExecuted, ActionCommandCanExecute);

            // The list shown while self-learning is on holds a single choice,
            // BGL_theor_periodischer_Unterricht; its text comes from GetEnumDescription, as in the
            // two lists below.
            LbrGruppenWithSelbstlernen =
                new[] { LbrArten.BGL_theor_periodischer_Unterricht }.Select(
                    x => new AuswahlEintrag<string, LbrArten, string>(x.GetEnumDescription(), x, "")).ToArray();
            
            // Project mode lists the kinds numbered below 4 and non-project mode those below 5;
            // the LbrGruppe setter adds the project offset of 10 afterwards, so both lists show
            // base groups only.
            LbrGruppenWithProjekt = Enum.GetValues(typeof(LbrArten)).OfType<LbrArten>().Where(x => (int)x < 4)
                                        .Select(
                                            x => new AuswahlEintrag<string, LbrArten, string>(x.GetEnumDescription(), x, ""))
                                        .ToArray();
            
            LbrGruppenWithoutProjekt = Enum.GetValues(typeof(LbrArten)).OfType<LbrArten>().Where(x => (int)x < 5)
                                           .Select(
                                               x => new AuswahlEintrag<string, LbrArten, string>(x.GetEnumDescription(), x, ""))
                                           .ToArray();

            // Roles offered for additional providers.
            LeistungserbringerRoles = LeistungenManager.DefaultLeistungserbringerRoles;
        }

        /// <summary>
        /// Assigns DbEntry first, which also unpacks the extra properties and computes the
        /// durations; LbrAktiv only shows or hides the LBR fields.
        /// </summary>
        public LeistungViewModel(Leistungen Leistung, bool LbrAktiv, bool IsFrozen = false) : this()
        {
            DbEntry = Leistung;
            IsLbrVisible = LbrAktiv;
            this.IsFrozen = IsFrozen;
        }

        [DontShowInReportAttribute]
        public Leistungen DbEntry
        {
            get { return _DbEntry; }
            set
            {
                // Stored before ReadAdditionalProperties and UpdateView run, because CalcDauer
                // inside UpdateView reads the new entry's duration; value must not be null, since
                // its Eigenschaften is read.
                _DbEntry = value;
                ReadAdditionalProperties(value);
                UpdateView();
            }
        }

        /// <summary>
        /// Re-announces the kind-dependent properties and recomputes durations through
        /// OnDauerChanged; it runs after a new entity or a new Art.
        /// </summary>
        private void UpdateView()
        {
            Changed("Art");
            Changed("IsStandardLeistung");
            Changed("IsRehaLeistung");
            Changed("IsGruppe");
            Changed("StandardLeistungVisibility");
            Changed("RehaLeistungVisibility");

            OnDauerChanged();
        }


        /// <summary>
        /// Builds "first and last name (order - status: period)". With a blank Auftrag the "order -
        /// " part is dropped, so the bracket reads "(status: period)"; the status is the
        /// Teilnahmestatus name for the given int.
        /// </summary>
        public static string GetLeistungsEmpfänger(NameType Name, int Status, ZeitraumType Zeitraum, string Auftrag)
        {
            return $"{Name.ToString(NameType.NameFormat.VornameNachname)} ({(string.IsNullOrWhiteSpace(Auftrag) ? "" : Auftrag + " - ")}{(Teilnahmestatus)Status}: {Zeitraum})";
        }

        public bool IsFrozen
        {
            get { return _IsFrozen; }
            set
            {
                // Freezing changes what every read-only member returns, so all of them are
                // re-announced.
                _IsFrozen = value;
                Changed("IsFrozen");
                Changed("IsEnabled");
                Changed("IsReadOnly");
                Changed("ReadOnlyReason");
                Changed("ReadOnlyReasonVisibility");
            }
        }

        public string Leistungsempfänger
        {
            get { return _Leistungsempfänger; }
            set
            {
                // Blank values are ignored, so once a recipient label is set it can't be cleared
                // through this setter.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _Leistungsempfänger = value;
                    Changed("Leistungsempfänger");
                }
            }
        }

        /// <summary>
        /// Alias of TeilnahmerverlaufID for bindings; the inner setter may refuse the change and
        /// still notify.
        /// </summary>
        public int? TnId
        {
            get { return TeilnahmerverlaufID; }
            set
            {
                TeilnahmerverlaufID = value;
                Changed("TnId");
            }
        }

        public int? TeilnahmerverlaufID
        {
            // A stored 0 reads as no recipient.
            get { return DbEntry.TeilnahmeverlaufID == 0 ? null : DbEntry.TeilnahmeverlaufID; }
            set
            {
                // The id changes only when a value is given, it differs from the stored id and a
                // Parent is set. For a saved entry (ID not 0) the user must also confirm, since
                // the entry then moves into the other recipient's documentation.
                if (value.HasValue)
                {
                    if (DbEntry.TeilnahmeverlaufID != value)
                    {
                        if (Parent != null)
                        {
                            if(DbEntry.ID == 0 || Msg.Show("Leistungsdokumentation", "Eintrag verschieben",
                                "Die Änderung des Leistungsempfängers ist gleichbedeutend mit dem Verschieben dieses "
                                + "Eintrags in die Dokumentation des neuen Leistungsempfängers.<br/>"
                                + "Dieser Eintrag ist danach <u>nicht</u> mehr Teil der Dokumentation des ursprünglichen "
                                + "Leistungsempfängers.<br/><br/>"
                                + "Möchten Sie wirklich den Leistungsempfänger ändern?",
                                MsgButtons.YesNo, MsgIcons.Warning)
                                == MsgResult.Yes)
                            {
                                DbEntry.TeilnahmeverlaufID = value.Value;
                                // The new recipient may have LBR on or off, so the LBR fields
                                // follow the parent's setting for that id.
                                IsLbrVisible = Parent.get_IstLbrAktiv(value.Value);
                            }
                        }
                    }
                }
                // Raised even when nothing changed, so a bound selector re-reads the value and
                // shows the old recipient again after a refused or ignored change.
                Changed("TeilnahmerverlaufID");
            }
        }

        public int? AuftragId { get { return _AuftragId; } set { _AuftragId = value; } }

        [DontShowInReportAttribute]
        public Visibility LbrVisibility => !_IsLbrVisible ? Visibility.Collapsed : Visibility.Visible;

        [DontShowInReportAttribute]
        public bool IsLbrVisible
        {
            get { return _IsLbrVisible; }
            set
            {
                _IsLbrVisible = value;
                Changed("IsLbrVisible");
                Changed("LbrVisibility");
            }
        }

        /// <summary>
        /// Gives this entry a group entry for its product. The product comes from the argument or
        /// is loaded by ProduktId, and SingleAsync throws if that id has no row. An existing
        /// Unterricht group of that product and source id is reused; otherwise a new unsaved group
        /// is built and linked through DbEntry.Gruppe.
        /// </summary>
        internal async Task CreateGroupFromProduktAsync(Produkte Produkt = null)
        {
            // Without a product or a product id there is nothing to group by.
            if (Produkt == null && !ProduktId.HasValue) return;

            Leistungen Group = null;

            using (var db = ConnectionManager.NewDataContext())
            {
                Produkt ??= await db.Produkte.AsNoTracking().SingleAsync(x => x.ID == ProduktId.Value);

                if (UnterrichtId.HasValue)
                {
                    // Reuse applies only with an Unterricht id: the group must be of kind Gruppe,
                    // belong to the same product and carry the Unterricht source with the same
                    // source id.
                    Group = db.Leistungen.FirstOrDefault(x =>
                        x.Art == (int)Leistungsart.Gruppe
                        && x.ProduktId.HasValue && x.ProduktId.Value == Produkt.ID
                        && x.Quelle.HasValue && x.QuelleID.HasValue
                        && x.Quelle.Value == (int)LeistungserfassungQuellen.Unterricht
                        && x.QuelleID.Value == UnterrichtId.Value);
                }
            
                if (Group == null)
                {
                    // The count "-1" makes the new group read as a planned entry (negative count)
                    // with an absolute count of 1.
                    Group = new Leistungen()
                    {
                        Art = (int)Leistungsart.Gruppe,
                        LbrAnzahl = "-1",
                        Bezeichnung = Produkt.Bezeichnung,
                        ProduktId = Produkt.ID,
                        Quelle = (int)LeistungserfassungQuellen.Unterricht
                    };

                    if (UnterrichtId.HasValue) Group.QuelleID = UnterrichtId.Value;
                    DbEntry.Gruppe = Group;
                }
            }

            // This entry's group choices are replaced by this single group, with its LBR fields
            // hidden.
            Gruppen = new ObservableCollection<LeistungViewModel>(new[] { new LeistungViewModel(Group, false) });
            // Written on the entity directly, bypassing the GruppeId setter, so OnGruppeIdChanged
            // doesn't run and ProduktId isn't set again; for a new group the Id is still 0 here.
            DbEntry.GruppeId = Group.ID;
            Changed("GruppeId");
        }

        /// <summary>
        /// An entry that takes its group from its product gets that group before the editor opens.
        /// </summary>
        internal async Task EvaluateAutomaticGroupsAsync()
        {
            // Group entries themselves never get a group.
            if (ApplyGroupFromProdukt && !IsGruppe)
                await CreateGroupFromProduktAsync();
        }

        /// <summary>
        /// The read-only state follows IsFrozen and the entry's source; the editor is told to read it
        /// again.
        /// </summary>
        internal Task EvaluateReadOnlyStateAsync()
        {
            Changed(nameof(IsEnabled));
            Changed(nameof(IsReadOnly));
            Changed(nameof(ReadOnlyReason));
            Changed(nameof(ReadOnlyReasonVisibility));
            return Task.CompletedTask;
        }

        /// <summary>
        /// A negative Id on the selected group marks a group entry that this method hands to the
        /// context as new. Its Id is reset to 0, it is added to the given context and linked as
        /// this entry's Gruppe, and it is returned so the caller knows about it. Any other case
        /// returns null.
        /// </summary>
        internal LeistungViewModel CheckAutomaticGroupSelection(QlDataContext db)
        {
            if (GruppeId.HasValue)
            {
                var grp = Gruppen?.FirstOrDefault(x => x.Id == GruppeId.Value);

                if (grp != null && grp.Id < 0)
                {
                    grp.DbEntry.ID = 0;
                    db.Leistungen.Add(grp.DbEntry);
                    DbEntry.Gruppe = grp.DbEntry;

                    return grp;
                }
            }

            return null;
        }

        [DontShowInReportAttribute]
        public bool IsVisible
        {
            get { return _IsVisible; }
            set
            {
                _IsVisible = value;
                Changed("IsVisible");
            }
        }

        public string Bezeichnung
        {
            get { return DbEntry.Bezeichnung; }
            set
            {
                DbEntry.Bezeichnung = value;
                // A blank name falls back to the LBR service title when one is known.
                if (string.IsNullOrWhiteSpace(DbEntry.Bezeichnung) && Leistung != null)
                {
                    DbEntry.Bezeichnung = Leistung.Bezeichnung;
                }
                Changed("Bezeichnung");
            }
        }

        public ZeitraumType Zeitraum
        {
            get { return DbEntry.Zeitraum; }
            set
            {
                DbEntry.Zeitraum = value;
                Changed("Zeitraum");
            }
        }

        public int? LeistungserbringerID
        {
            get { return DbEntry.PersonID; }
            set
            {
                DbEntry.PersonID = value;
                Changed("LeistungserbringerID");
            }
        }

        public Visibility DefaultLeistungserbringerVisibility
        {
            get { return _DefaultLeistungserbringerVisibility; }
            set
            {
                _DefaultLeistungserbringerVisibility = value;
                Changed("DefaultLeistungserbringerVisibility");
            }
        }

        /// <summary>
        /// The default provider field is hidden when the same employee also appears among the
        /// additional providers with one of the SozPädRoleNames roles, compared trimmed and
        /// ordinal. Without a default provider the field stays visible.
        /// </summary>
        internal void EvaluateDefaultLeistungserbringerVisibility()
        {
            if (LeistungserbringerID.HasValue)
            {
                // Example: default provider 17 and an additional Mitarbeiter entry with id 17
                // whose trimmed role equals one of those names make isRoleNameRequired true, so
                // the field is hidden.
                var isRoleNameRequired = AdditionalLeistungserbringer.Any(x =>
                    LeistungenManager.SozPädRoleNames.Any(z => x.Role != null && string.CompareOrdinal(z, x.Role.Trim()) == 0)
                && x.Quelle == EintragGespächspartnerArt.Mitarbeiter
                && x.QuelleId == LeistungserbringerID.Value);
                
                DefaultLeistungserbringerVisibility = (!isRoleNameRequired).ToVisibility();
            }
            else
            {
                DefaultLeistungserbringerVisibility = Visibility.Visible;
            }
        }

        public string Leistungserbringer
        {
            get { return _Leistungserbringer; }
            set
            {
                _Leistungserbringer = value;
                Changed("Leistungserbringer");
            }
        }

        public IEnumerable<string> LeistungserbringerRoles { get; private set; }

        #region Command handling

        public RelayCommand ActionCommand { get; private set; }

        /// <summary>
        /// Enables the command for a provider row (which means delete) and for any string starting
        /// with "ADD"; an "ADD" string that ActionCommandExecuted doesn't handle is enabled but
        /// does nothing.
        /// </summary>
        private bool ActionCommandCanExecute(object Parameter)
        {
            if (Parameter == null) return false;

            if (Parameter is LeistungserbringerViewModel) return true;
            if (Parameter is string) return Parameter.ToString().StartsWith("ADD");
            return false;
        }

        /// <summary>
        /// A provider row as parameter means delete; the three ADD strings pick the kind of person
        /// to add.
        /// </summary>
        private void ActionCommandExecuted(object Parameter)
        {
            if (Parameter is LeistungserbringerViewModel)
            {
                DeleteLeistungserbringer((LeistungserbringerViewModel)Parameter);
                return;
            }

            if (Parameter is string)
            {
                switch (Parameter.ToString())
                {
                    case "ADDMITARBEITER":
                        StartAddLeistungserbringer(EintragGespächspartnerArt.Mitarbeiter);
                        break;

                    case "ADDKONTAKT":
                        StartAddLeistungserbringer(EintragGespächspartnerArt.Kontakt);
                        break;

                    case "ADDKONTAKTAP":
                        StartAddLeistungserbringer(EintragGespächspartnerArt.Ansprechpartner);
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the matching selection dialog and adds the chosen ids. A cancelled or empty
        /// selection adds nothing, and a kind other than these three throws.
        /// </summary>
        private void StartAddLeistungserbringer(EintragGespächspartnerArt Type)
        {
            IEnumerable<int> Ids;
            switch (Type)
            {
                case EintragGespächspartnerArt.Mitarbeiter:
                    Ids = SelectEmployeeByDialog();
                    break;

                case EintragGespächspartnerArt.Kontakt:
                    Ids = SelectContactByDialog();
                    break;

                case EintragGespächspartnerArt.Ansprechpartner:
                    Ids = SelectContactPersonByDialog();
                    break;

                default:
                    throw new ArgumentException($"LeistungViewModel::StartAddLeistungserbringer - Parameter {Type} is unkown");
            }

            if (Ids != null && Ids.Any()) AddLeistungserbringer(Ids, Type);
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, one id for a single pick and all ids for a
        /// non-empty list; an empty list or any other return type throws.
        /// </summary>
        private IEnumerable<int> SelectEmployeeByDialog()
        {
            var RetVal = Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), "Mitarbeiter auswählen");

            if (RetVal != null)
            {
                if (RetVal is MitarbeiterPage.SimpleMitarbeiter) return new[] { ((MitarbeiterPage.SimpleMitarbeiter)RetVal).ID };

                if (RetVal is IEnumerable<MitarbeiterPage.SimpleMitarbeiter> List)
                {
                    if (List.Any())
                        return List.Select(x => x.ID);
                }
                throw new ArgumentException($"LeistungViewModel::SelectEmployeeByDialog - ReturnValue {RetVal} is unkown");
            }

            return null;
        }

        /// <summary>
        /// Null on cancel, otherwise the ids of the chosen contacts; the contact person dialog
        /// below works the same way.
        /// </summary>
        private IEnumerable<int> SelectContactByDialog()
        {
            var Entries = Dialog.ShowSelectDialog<IEnumerable<KontaktDataModel>>(typeof(KontaktePage), "Kontakte auswählen", KontaktePage.ModalModus.Kontakt, true);
            if (Entries != null) return Entries.Select(x => x.ID);

            return null;
        }

        private IEnumerable<int> SelectContactPersonByDialog()
        {
            var Entries = Dialog.ShowSelectDialog<IEnumerable<AnsprechpartnerDataModel>>(typeof(KontaktePage), "Ansprechpartner auswählen", KontaktePage.ModalModus.Ansprechpartner, true);
            if (Entries != null) return Entries.Select(x => x.ID);

            return null;
        }

        /// <summary>
        /// Each id becomes a new provider entry with no role, which receives
        /// EvaluateDefaultLeistungserbringerVisibility as its callback.
        /// </summary>
        private void AddLeistungserbringer(IEnumerable<int> SourceIds, EintragGespächspartnerArt Type)
        {
            foreach (int Id in SourceIds)
            {
                var EntryModel = new LeistungEnhancedProperties.LeistungserbringerModel(Id, Type, null);
                AdditionalLeistungserbringer.Add(new LeistungserbringerViewModel(EntryModel, EvaluateDefaultLeistungserbringerVisibility));
            }
        }

        /// <summary>
        /// Removes the row only after the user confirms; the serialized properties change only on
        /// the next WriteAdditionalProperties.
        /// </summary>
        private void DeleteLeistungserbringer(LeistungserbringerViewModel Entry)
        {
            var result = Msg.Show("Leistung bearbeiten", "Leistungserbringer löschen", "Wollen Sie den Leistungserbringer wirklich löschen?",
                                MsgButtons.YesNo, MsgIcons.Question);
            if (result == MsgResult.Yes)
            {
                AdditionalLeistungserbringer.Remove(Entry);
            }
        }

        /// <summary>
        /// Unpacks DbEntry.Eigenschaften. Backing fields are set directly so no setter logic runs,
        /// provider entries are wrapped with the visibility callback, and all notifications are
        /// raised at the end. Entries without a stored provider list get an empty collection.
        /// </summary>
        internal void ReadAdditionalProperties(Leistungen OriginalItem)
        {
            EnhancedProperties = PropertyManager.Instance.Deserialize<LeistungEnhancedProperties>(OriginalItem.Eigenschaften);

            _Gruppengröße = (int)EnhancedProperties.Gruppengröße;
            _IsNotProvided = EnhancedProperties.IsNotProvided;
            _IsNotProvidedReason = EnhancedProperties.IsNotProvidedReason;

            if (EnhancedProperties.Leistungserbringer != null)
            {
                var mapped = EnhancedProperties.Leistungserbringer
                                               .Select(x => new LeistungserbringerViewModel(x, EvaluateDefaultLeistungserbringerVisibility));
                _AdditionalLeistungserbringer = new ObservableCollection<LeistungserbringerViewModel>(mapped);

                // The default provider field is re-checked only when providers were stored;
                // otherwise DefaultLeistungserbringerVisibility keeps its previous value.
                EvaluateDefaultLeistungserbringerVisibility();
            }
            else
            {
                _AdditionalLeistungserbringer = new ObservableCollection<LeistungserbringerViewModel>();
            }
            Changed("AdditionalLeistungserbringer");
            Changed("Gruppengröße");
            Changed("IsNotProvided");
            Changed("IsNotProvidedReason");
        }

        /// <summary>
        /// Edits of group size, the not-provided flag and reason and the providers reach the entity
        /// only here. Each provider writes its values into its model, the list replaces the stored
        /// array, and the whole object is serialized into Eigenschaften; this has to run before the
        /// entity is saved.
        /// </summary>
        internal void WriteAdditionalProperties(Leistungen OriginalItem)
        {
            EnhancedProperties.Gruppengröße = Gruppengröße;
            EnhancedProperties.IsNotProvided = IsNotProvided;
            EnhancedProperties.IsNotProvidedReason = IsNotProvidedReason;

            foreach (var item in AdditionalLeistungserbringer)
            {
                item.WriteCurrentValues(item.OriginalItem);
            }

            EnhancedProperties.Leistungserbringer = AdditionalLeistungserbringer.Select(x => x.OriginalItem).ToArray();
            OriginalItem.Eigenschaften = PropertyManager.Instance.Serialize(EnhancedProperties);
        }

        #endregion

        #region Additional properties

        [DontShowInReportAttribute]
        public ObservableCollection<LeistungserbringerViewModel> AdditionalLeistungserbringer
        {
            get { return _AdditionalLeistungserbringer; }
            set
            {
                _AdditionalLeistungserbringer = value;
                Changed("AdditionalLeistungserbringer");
            }
        }

        public int Gruppengröße
        {
            get { return _Gruppengröße; }
            set
            {
                _Gruppengröße = value;
                Changed("Gruppengröße");
            }
        }

        public bool? IsNotProvided
        {
            get { return _IsNotProvided; }
            set
            {
                _IsNotProvided = value;
                Changed("IsNotProvided");
            }
        }

        public string IsNotProvidedReason
        {
            get { return _IsNotProvidedReason; }
            set
            {
                _IsNotProvidedReason = value;
                Changed("IsNotProvidedReason");
            }
        }

        #endregion

        public string Bemerkungen
        {
            get { return DbEntry.Bemerkungen; }
            set
            {
                DbEntry.Bemerkungen = value;
                Changed("Bemerkungen");
            }
        }

        [DontShowInReportAttribute]
        public LeistungenViewModel Parent
        {
            get { return _Parent; }
            set
            {
                _Parent = value;
                OnParentChanged();
            }
        }

        /// <summary>
        /// Copies the parent's group list, so adding to or removing from this entry's list leaves
        /// the parent's collection unchanged.
        /// </summary>
        private void OnParentChanged()
        {
            Gruppen = new ObservableCollection<LeistungViewModel>(Parent.Gruppen);
        }

        [DontShowInReportAttribute]
        public ObservableCollection<LeistungViewModel> Gruppen
        {
            get { return _Gruppen; }
            set
            {
                _Gruppen = value;
                Changed("Gruppen");
            }
        }

        /// <summary>
        /// Looks up the name of the non-deleted person behind LeistungserbringerID and shows it as
        /// first and last name; if no row matches, the current label stays. As async void it runs
        /// on without the caller waiting for it.
        /// </summary>
        internal async void LoadLeistungserbringerDisplayNameAsync()
        {
            if (LeistungserbringerID.HasValue)
            {
                using (var db = ConnectionManager.NewDataContext())
                {
                    var name = await db.PersonenBase.Where(x => x.ID == LeistungserbringerID.Value 
                                                               && x.TechDaten.Geloescht == false)
                        .Select(x => x.Name)
                        .AsNoTracking()
                        .SingleOrDefaultAsync();

                    if (name != null) Leistungserbringer = name.ToString(NameType.NameFormat.VornameNachname);
                }        
            }
        }

        /// <summary>
        /// Minutes per UE, taken in this order: ÜbernahmeUE, then the parent's value for this
        /// entry's Teilnahmeverlauf, then the client setting. A result of 0 or less becomes 1, so
        /// the divisions in CalcDauer and DauerWert never divide by zero. Example: a parent value
        /// of 45 gives 45, and a client setting of 0 gives 1.
        /// </summary>
        public int GetMinProUE()
        {
            var RetVal = 0;

            if (ÜbernahmeUE.HasValue)
            {
                RetVal = ÜbernahmeUE.Value;
            }
            else
            {
                if (Parent != null && DbEntry.TeilnahmeverlaufID.HasValue && 
                    Parent.TvUEDict.ContainsKey((int)DbEntry.TeilnahmeverlaufID.Value))
                    RetVal = Parent.TvUEDict[(int)DbEntry.TeilnahmeverlaufID];
                else    
                    RetVal = App.ClientDbSettings.UEMinutes;
            }

            return (RetVal > 0) ? RetVal : 1;
        }

        /// <summary>
        /// Fills minutes, UE and hours from DauerWert in its current unit. Example at 45 minutes
        /// per UE: 2 UE gives 90 minutes and 1.5 hours; 90 minutes gives 2 UE; 1.5 hours gives 90
        /// minutes and 2 UE.
        /// </summary>
        public void CalcDauer()
        {
            var minproue = GetMinProUE();

            switch (DauerEinheit)
            {
                case AufwandEinheiten.UE:
                    _DauerMinuten = DauerWert * minproue;
                    _DauerUE = DauerWert;
                    // GetValueOrDefault turns a missing value into 0 here, so a null DauerWert in
                    // UE leaves minutes and UE null but reports 0 hours.
                    _DauerStunden = _DauerMinuten.GetValueOrDefault() / 60;
                    break;
                case AufwandEinheiten.Minuten:
                    _DauerMinuten = DauerWert;
                    _DauerUE = _DauerMinuten.GetValueOrDefault() / minproue;
                    _DauerStunden = _DauerMinuten.GetValueOrDefault() / 60;
                    break;
                case AufwandEinheiten.Stunden:
                    _DauerStunden = DauerWert;
                    _DauerMinuten = _DauerStunden.GetValueOrDefault() * 60;
                    _DauerUE = _DauerMinuten / minproue;
                    break;
            }

            Changed("DauerMinuten");
            Changed("DauerUE");
            Changed("DauerStunden");
            Changed("GesamtDauerMinuten");
            Changed("GesamtDauerUE");
            Changed("GesamtDauerStunden");
        }

        public double? DauerMinuten => _DauerMinuten;
        public double? DauerUE => _DauerUE;
        public double? DauerStunden => _DauerStunden;


        /// <summary>
        /// Totals multiply the duration by the signed count, and a missing count counts as 0. The
        /// Ist and Soll variants split by sign: 45 minutes with count -2 gives a total of -90, Ist
        /// null and Soll 90; count 2 gives Ist 90 and Soll null.
        /// </summary>
        public double? GesamtDauerMinuten => DauerMinuten * (LbrAnzahl ?? 0);

        public double? GesamtDauerMinutenIst => LbrAnzahl < 0 ? null : GesamtDauerMinuten;

        public double? GesamtDauerMinutenSoll => LbrAnzahl < 0 ? (-1)*GesamtDauerMinuten ?? null : null;


        public double? GesamtDauerUE => DauerUE * (LbrAnzahl ?? 0);

        public double? GesamtDauerUEIst => LbrAnzahl < 0 ? null : GesamtDauerUE;

        public double? GesamtDauerUESoll => LbrAnzahl < 0 ? (-1)*GesamtDauerUE ?? null : null;


        public double? GesamtDauerStunden => DauerStunden * (LbrAnzahl ?? 0);

        public double? GesamtDauerStundenIst => LbrAnzahl < 0 ? null : GesamtDauerStunden;

        public double? GesamtDauerStundenSoll => LbrAnzahl < 0 ? (-1)*GesamtDauerStunden ?? null : null;

        public int Id => DbEntry.ID;

        public int? GruppeId
        {
            get { return DbEntry.GruppeId; }
            set
            {
                DbEntry.GruppeId = value;
                Changed("GruppeId");
                OnGruppeIdChanged();
            }
        }

        /// <summary>
        /// The new id must match exactly one entry of Gruppen, or Single throws. When that group
        /// has a product, the entry takes it over, which runs OnProduktIdChanged.
        /// </summary>
        private void OnGruppeIdChanged()
        {
            if (GruppeId.HasValue)
            {
                var grpItem = Gruppen.Single(x => x.Id == GruppeId.Value);
                if (grpItem.ProduktId.HasValue)
                    ProduktId = grpItem.ProduktId;
            }
        }

        public int? ProduktId
        {
            get { return DbEntry.ProduktId; }
            set
            {
                DbEntry.ProduktId = value;
                Changed("ProduktId");
                OnProduktIdChanged();
            }
        }

        /// <summary>
        /// With a product set, an empty name is filled with the product's name from the database.
        /// With ApplyGroupFromProdukt set, the product's group is then found or created.
        /// </summary>
        private async void OnProduktIdChanged()
        {
            if (ProduktId.HasValue)
            {
                var setBezeichnung = false;
                if (string.IsNullOrEmpty(Bezeichnung) && string.IsNullOrEmpty(Bezeichnung)) setBezeichnung = true;

                if (setBezeichnung)
                {
                    using (var db = ConnectionManager.NewDataContext())
                    {
                        // SingleAsync throws when the id has no product row.
                        var bez = await db.Produkte.Where(x => x.ID == ProduktId.Value).AsNoTracking().Select(x => x.Bezeichnung).SingleAsync();
                        Bezeichnung = bez;
                    }
                }

                if (ApplyGroupFromProdukt) await CreateGroupFromProduktAsync();
            }
        }

        public ProduktViewModel Produkt 
        {
            get { return _Produkt; }
            set
            {
                _Produkt = value;
                Changed("Produkt");
            }
        }

        /// <summary>
        /// Sets only the product wrapper used for display; the entity's ProduktId is not changed
        /// here.
        /// </summary>
        internal void ApplyProduct(Produkte Product)
        {
            Produkt = new ProduktViewModel(Product);
        }

        internal void ClearProduct()
        {
            Produkt = null;
        }

        /// <summary>
        /// Null unless a code, a duration, a kind and a non-zero count are present. Otherwise the
        /// code, the duration member's name, the count as three digits and the kind's name are
        /// joined; a count of 3 becomes "003" and a planned count of -3 becomes "-003".
        /// </summary>
        public string FullLBRCode
        {
            get
            {
                if(string.IsNullOrWhiteSpace(LbrCode) || LbrDauer == null || LbrAnzahl == null || LbrAnzahl == 0 || LbrArt == null) return null;

                return LbrCode + LbrDauer + (LbrAnzahl.HasValue ? LbrAnzahl.Value.ToString("000") : "000") + LbrArt;
            }
        }

        /// <summary>
        /// Same checks as FullLBRCode, but "___" stands where the count goes, so entries that
        /// differ only in count give the same text.
        /// </summary>
        [DontShowInReportAttribute]
        public string CombineLBRCode
        {
            get
            {
                if (string.IsNullOrWhiteSpace(LbrCode) || LbrDauer == null || LbrAnzahl == null || LbrAnzahl == 0 || LbrArt == null) return null;

                return LbrCode + LbrDauer.Value + "___" + LbrArt.Value;
            }
        }

        /// <summary>
        /// Source name and source label joined by " - ".
        /// </summary>
        public string QuelleAnzeige => Quelle + " - " + QuelleBezeichnung;

        public string QuelleBezeichnung
        {
            get { return _QuelleBezeichnung; }
            set
            {
                _QuelleBezeichnung = value;
                Changed("QuelleBezeichnung");
                Changed("QuelleAnzeige");
            }
        }

        /// <summary>
        /// A stored kind of 0 is replaced on read and written into the entity: 1 when there is no
        /// LBR code, 2 when there is one.
        /// </summary>
        public Leistungsart Art
        {
            get
            {
                if (DbEntry.Art == 0)
                    DbEntry.Art = string.IsNullOrWhiteSpace(DbEntry.LbrCode) ? 1 : 2;
                return (Leistungsart)DbEntry.Art;
            }
            set
            {
                // The new kind is taken only if OnArtChanging agrees; then the kind-dependent
                // properties and durations are refreshed.
                if (OnArtChanging(value))
                {
                    DbEntry.Art = (int)value;
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Reha entries take only whole counts. Switching to Reha with a fractional count asks
        /// whether to round it: Yes rounds through LbrAnzahlInt and allows the change, No blocks
        /// it. Every other kind is allowed as is.
        /// </summary>
        private bool OnArtChanging(Leistungsart value)
        {
            if (value == Leistungsart.Reha)
            {
                if (LbrAnzahl != null && LbrAnzahl % 1 != 0)
                {
                    if (Msg.Show("Leistung bearbeiten", "Leistungsart ändern", "Es wurde eine Anzahl mit Dezimalstellen eingetragen.<br/><br/>"+
                                                                               "Eine Reha-Leistung unterstützt allerdings nur Ganzzahlen.<br/><br/>"+
                                                                               "Die Dezimalzahl wird im Folgenden zu einer Ganzzahl gerundet. Wollen Sie fortfahren? ",
                                               MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
                    {
                        // Math.Round rounds halves to even here, so 2.5 becomes 2 and 3.5 becomes
                        // 4; the LbrAnzahl setter keeps a planned entry negative.
                        LbrAnzahl = LbrAnzahlInt;
                        return true;
                    }
                    return false;
                }
            }
            return true;
        }

        public bool IsRehaLeistung => Art == Leistungsart.Reha;

        public Visibility RehaLeistungVisibility => IsRehaLeistung.ToVisibility();

        public bool IsStandardLeistung => Art == Leistungsart.Standard;

        public Visibility StandardLeistungVisibility => IsStandardLeistung.ToVisibility();

        public bool IsGruppe => Art == Leistungsart.Gruppe;

        public Visibility GruppeVisibility => IsGruppe.ToVisibility();

        public Visibility NotGruppeVisibility => IsGruppe.ToVisibilityReverse();

        /// <summary>
        /// A planned entry is one whose stored count is negative; an empty or unreadable count
        /// reads as false.
        /// </summary>
        public bool IstSoll
        {
            get
            {
                var ret = GetIstSoll(DbEntry.LbrAnzahl);
                return ret.GetValueOrDefault(false);
            }
            set
            {
                // A missing count becomes 1 first so the sign has something to attach to. Then the
                // stored text is rewritten with the absolute count and the chosen sign; for
                // example, 3 marked as planned is stored as "-003.00".
                if (!LbrAnzahl.HasValue) LbrAnzahl = 1;
                DbEntry.LbrAnzahl = GetAnzahlString(value);
                Changed("IstSoll");
                Changed("LbrAnzahlAbs");
            }
        }

        /// <summary>
        /// LbrAnzahl as integer
        /// </summary>
        public int? LbrAnzahlInt
        {
            get
            {
                if (LbrAnzahl == null) return null;
                return Convert.ToInt32(Math.Round(LbrAnzahl.Value, 0));
            }
        }

        /// <summary>
        /// The stored text parsed with the current culture, or null when it is empty or unreadable.
        /// Setting keeps a planned entry planned: on a planned entry, 4 is stored as "-004.00".
        /// </summary>
        public double? LbrAnzahl
        {
            get { return GetAnzahl(DbEntry.LbrAnzahl); }
            set
            {
                DbEntry.LbrAnzahl = GetAnzahlString(value);
                Changed("LbrAnzahl");
            }
        }

        /// <summary>
        /// The count without its sign, for editing; writing it goes through GetAnzahlString, which
        /// puts the planned sign back.
        /// </summary>
        public double? LbrAnzahlAbs
        {
            get
            {
                return LbrAnzahl == null ? null : (double?)Math.Abs(LbrAnzahl.Value);
            }
            set
            {
                DbEntry.LbrAnzahl = GetAnzahlString(value);
                Changed("LbrAnzahl");
                Changed("LbrAnzahlAbs");
            }
        }

        /// <summary>
        /// Formats using the current planned state: "000.00####" gives at least three integer
        /// digits and two decimals, so 1.5 becomes "001.50", or "-001.50" when planned. The decimal
        /// separator comes from the current culture. A negative input on an actual entry stays
        /// negative and so makes the entry planned.
        /// </summary>
        private string GetAnzahlString(double? Anzahl)
        {
            if (Anzahl == null) return null;
            return (IstSoll ? -Math.Abs(Anzahl.Value) : Anzahl.Value).ToString("000.00####");
        }

        /// <summary>
        /// Re-signs the current count: its absolute value, negated when planned.
        /// </summary>
        private string GetAnzahlString(bool IstSoll)
        {
            if (LbrAnzahl == null) return null;
            return ((IstSoll ? -1 : 1) * Math.Abs(LbrAnzahl.Value)).ToString("000.00####");
        }

        /// <summary>
        /// A null or unparsable text gives null; negative values stay negative.
        /// </summary>
        private double? GetAnzahl(string DbAnzahl)
        {
            double Anzahl;
            if (double.TryParse(DbAnzahl, out Anzahl)) return Anzahl;
            return null;
        }

        private bool? GetIstSoll(string DbAnzahl)
        {
            double Anzahl;
            if (double.TryParse(DbAnzahl, out Anzahl)) return Anzahl < 0;
            return null;
        }

        /// <summary>
        /// Self-learning is the kind numbered 5. The first read after a reset derives the flag from
        /// LbrArt and caches it. Setting true switches the kind to BGL_Selbstlernen; setting false
        /// acts only when the kind is 5, and then switches it to BGL_theor_periodischer_Unterricht.
        /// </summary>
        public bool LbrBglSelbstlernen
        {
            get
            {
                // Without a kind the flag is false, and nothing is cached.
                if (LbrArt == null)
                    return false;

                if (!_LbrbglSelbstlernen.HasValue)
                    _LbrbglSelbstlernen = (int?)LbrArt == 5;
                return _LbrbglSelbstlernen.Value;
            }
            set
            {
                if (value)
                {
                    _LbrbglSelbstlernen = value;
                    LbrArt = LbrArten.BGL_Selbstlernen;
                }
                else
                {
                    if ((int?)LbrArt == 5)
                    {
                        _LbrbglSelbstlernen = value;
                        LbrArt = LbrArten.BGL_theor_periodischer_Unterricht;
                    }
                }
            }
        }

        /// <summary>
        /// The self-learning switch is offered only for these two kinds.
        /// </summary>
        public bool LbrBglSelbstlernenShow
        {
            get { return LbrArt != null && (LbrArt.Value == LbrArten.BGL_theor_periodischer_Unterricht || LbrArt.Value == LbrArten.BGL_Selbstlernen); }
        }

        /// <summary>
        /// Reads the kind from the stored name text and caches it. The cache follows the stored
        /// text whenever that text parses to a different kind; with no cache and blank or
        /// unreadable text, the result is null.
        /// </summary>
        public LbrArten? LbrArt
        {
            get
            {
                LbrArten? arten = null;
                if (DbEntry != null)
                {
                    LbrArten parsed;
                    if (Enum.TryParse(DbEntry.LbrArt, out parsed))
                        arten = parsed;
                }

                // If the cache holds one kind and the stored text names another, the stored kind
                // wins; if the text is blank, the cache is kept.
                if ((!_LbrArt.HasValue || (arten.HasValue && _LbrArt.Value != arten.Value)))
                {
                    if (!String.IsNullOrWhiteSpace(DbEntry.LbrArt) && arten.HasValue)
                        _LbrArt = arten;
                    else
                        _LbrArt = null;
                }

                return _LbrArt;
            }
            private set
            {
                _LbrArt = value;
                // Stores the member's name, which Enum.TryParse in the getter reads back. Changing
                // the kind also changes the derived group, project and self-learning values, so
                // they are all re-announced.
                DbEntry.LbrArt = value.HasValue ? value.Value.ToString() : null;
                Changed("LbrArt");
                Changed("LbrGruppe");
                Changed("LbrGruppen");
                Changed("LbrProjekt");
                Changed("LbrBglSelbstlernen");
                Changed("LbrBglSelbstlernenShow");
            }
        }

        [DontShowInReportAttribute]
        public string ReadOnlyReason
        {
            // Frozen takes precedence over an external source. An empty reason means the entry is
            // editable, and ReadOnlyReasonVisibility then hides the reason.
            get
            {
                if (IsFrozen)
                    return "Die Leistung ist schreibgeschützt, da diese eingefroren wurde.";

                if (IsSourceTypeReadOnly)
                    return "Die Leistung ist schreibgeschützt, da diese über eine andere Quelle erfasst wurde.";

                return string.Empty;
            }
        }

        [DontShowInReportAttribute]
        public Visibility ReadOnlyReasonVisibility => string.IsNullOrEmpty(ReadOnlyReason).ToVisibilityReverse();

        /// <summary>An entry that another source (a lesson, a documentation) wrote is edited there.</summary>
        private bool IsSourceTypeReadOnly => DbEntry?.Quelle != null;

        /// <summary>
        /// Editing needs both conditions: the entry is not frozen and has no recorded source.
        /// </summary>
        public bool IsEnabled => !IsFrozen && !IsSourceTypeReadOnly;

        /// <summary>The source the entry came from, shown before its name.</summary>
        public LeistungserfassungQuellen? Quelle => (LeistungserfassungQuellen?)DbEntry?.Quelle;

        /// <summary>Products are offered as valid at the start of the entry.</summary>
        public DateTime? PredefinedReferenceDate => Zeitraum?.Von;

        /// <summary>
        /// Plain flag, read and written without notification.
        /// </summary>
        public bool IsAutomaticUnterricht
        {
            get { return _IsAutomaticUnterricht; }
            set { _IsAutomaticUnterricht = value; }
        }

        [DontShowInReportAttribute]
        public bool IsReadOnly => !IsEnabled;

        [DontShowInReportAttribute]
        public Visibility IsLockedVisibility => !IsEnabled ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// If the LBR service fixes its groups, only those are offered, and a current group outside
        /// them moves to the last allowed group not above it, else to the first one above it.
        /// Example: allowed 1 and 3 with current 2 gives 1; allowed 3 and 4 with current 2 gives 3.
        /// TakeWhile stops at the first larger group, so the groups are expected in ascending
        /// order, and this getter may change LbrArt while it is being read.
        /// </summary>
        public IEnumerable LbrGruppen
        {
            get
            {
                if (Leistung != null && !Leistung.AllowOtherGroups)
                {
                    var RetVal = Leistung.Gruppen.Select(x => new AuswahlEintrag<string, LbrArten, string>(x.GetEnumDescription(), x, "")).ToArray();

                    if (LbrGruppe != null && !RetVal.Any(x => x.Wert == LbrGruppe.Value))
                        LbrGruppe = (RetVal.TakeWhile(x => x.Wert <= LbrGruppe.Value).LastOrDefault() ?? RetVal.SkipWhile(x => x.Wert < LbrGruppe.Value).FirstOrDefault())?.Wert;

                    return RetVal;
                }

                if (LbrBglSelbstlernen)
                {
                    return LbrGruppenWithSelbstlernen;
                }

                return LbrProjekt ? LbrGruppenWithProjekt : LbrGruppenWithoutProjekt;
            }
        }

        /// <summary>
        /// Project kinds are numbered above 5 and lie 10 above their base group. Setting true adds
        /// 10 to kinds below 10, except that kind 5 becomes BGL_Berufsschulzeit and kind 4 becomes
        /// MBN_Ausfallzeit. Setting false subtracts 10 from kinds above 5, so 2 becomes 12 and then
        /// 2 again. With no kind, nothing happens.
        /// </summary>
        public bool LbrProjekt
        {
            get
            {
                if (LbrArt == null) return false;
                return (int) LbrArt.Value > 5;
            }
            set
            {
                if (value)
                {
                    if ((int?) LbrArt < 10)
                    {
                        if ((int?) LbrArt == 5)
                        {
                            LbrArt = LbrArten.BGL_Berufsschulzeit;
                            return;
                        }

                        if ((int?) LbrArt == 4)
                        {
                            LbrArt = LbrArten.MBN_Ausfallzeit;
                            return;
                        }

                        LbrArt = LbrArt + 10;
                    }
                }
                else
                {
                    if((int?)LbrArt > 5)
                        LbrArt = LbrArt - 10;
                }
            }
        }

        /// <summary>
        /// The group is the kind modulo 5, so kind 12 reads as 2 and self-learning kind 5 reads as
        /// 0. Setting maps back: null clears the kind; in project mode 4 becomes MBN_Ausfallzeit
        /// and any other group gets 10 added; outside project mode, group 0 with self-learning on
        /// becomes BGL_Selbstlernen; otherwise the group becomes the kind.
        /// </summary>
        public LbrArten? LbrGruppe
        {
            get { return (LbrArten?)((int?)LbrArt % 5); }
            set
            {
                if (!value.HasValue)
                {
                    LbrArt = null;
                    return;
                }

                if (LbrProjekt)
                {
                    if ((int?) value == 4)
                    {
                        LbrArt = LbrArten.MBN_Ausfallzeit;
                        return;
                    }
                    LbrArt = value + 10;
                }
                else if (((int?)value == 0) && LbrBglSelbstlernen)
                {
                    LbrArt = LbrArten.BGL_Selbstlernen;
                }
                else
                {
                    LbrArt = value;
                }
            }
        }

        public string Leistungstitel => Leistung?.Bezeichnung;

        /// <summary>
        /// For UE the entity holds minutes, so the shown value divides by minutes per UE and the
        /// setter multiplies back; other units are stored as entered. Example at 45 minutes per UE:
        /// entering 2 stores 90. Only a real change is written and triggers recalculation.
        /// </summary>
        public double? DauerWert
        {
            get { return DauerEinheit == AufwandEinheiten.UE ? DbEntry.Dauer.Wert / GetMinProUE() : DbEntry.Dauer.Wert; }
            set
            {
                double? ibDauer = null;

                if (value.HasValue)
                {
                    ibDauer = DauerEinheit == AufwandEinheiten.UE ? value.Value * GetMinProUE() : value.Value;
                }

                if (!Equals(ibDauer, DbEntry.Dauer.Wert))
                {
                    DbEntry.Dauer.Wert = ibDauer;

                    OnDauerChanged();
                }
            }
        }

        /// <summary>
        /// Changing the unit keeps the visible number and changes its meaning. Switching to UE
        /// multiplies the stored value by minutes per UE, and switching away from UE divides it.
        /// Example at 45: 90 minutes switched to UE stores 4050 and shows 90 UE; 2 UE (stored as
        /// 90) switched to minutes stores and shows 2. Minutes and hours swap without conversion.
        /// </summary>
        public AufwandEinheiten DauerEinheit
        {
            get { return ConvertEinheit((ZeitraumEinheiten?)DbEntry.Dauer.Einheit); }
            set
            {
                var einheit = ConvertEinheit(value);
                if (!Equals(einheit, (ZeitraumEinheiten?) DbEntry.Dauer.Einheit))
                {
                    var wert = DbEntry.Dauer.Wert;
                    if (wert.HasValue)
                    {
                        if(!einheit.HasValue)
                            DbEntry.Dauer.Wert = DbEntry.Dauer.Wert * GetMinProUE();
                        else if(DbEntry.Dauer.Einheit == null) 
                            DbEntry.Dauer.Wert = DbEntry.Dauer.Wert / GetMinProUE();
                    }
                    
                    DbEntry.Dauer.Einheit = (int?)einheit;

                    OnDauerChanged();
                }
            }
        }

        /// <summary>
        /// UE is stored as a null unit, and that null is how the other members recognise a stored
        /// value as minutes to be read per UE.
        /// </summary>
        private ZeitraumEinheiten? ConvertEinheit(AufwandEinheiten Einheit)
        {
            switch (Einheit)
            {
                case AufwandEinheiten.UE:
                    return null;
                case AufwandEinheiten.Minuten:
                    return ZeitraumEinheiten.Minuten;
                case AufwandEinheiten.Stunden:
                    return ZeitraumEinheiten.Stunden;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// A null unit means UE; any unit other than minutes and hours is shown as minutes.
        /// </summary>
        private AufwandEinheiten ConvertEinheit(ZeitraumEinheiten? Einheit)
        {
            if (Einheit == null) return AufwandEinheiten.UE;
            if (Einheit.HasValue)
            {
                switch (Einheit.Value)
                {
                    case ZeitraumEinheiten.Minuten:
                        return AufwandEinheiten.Minuten;
                    case ZeitraumEinheiten.Stunden:
                        return AufwandEinheiten.Stunden;
                }
            }
            return AufwandEinheiten.Minuten;
        }

        /// <summary>
        /// Recalculates the derived durations before announcing the value and the unit.
        /// </summary>
        private void OnDauerChanged()
        {
            CalcDauer();
            Changed("DauerWert");
            Changed("DauerEinheit");
        }

        /// <summary>
        /// Stored in upper case. A blank code reads as null, which FullLBRCode and the Leistung
        /// lookup treat as no code.
        /// </summary>
        public string LbrCode
        {
            get
            {
                if (string.IsNullOrWhiteSpace(DbEntry.LbrCode)) return null;
                return DbEntry.LbrCode;
            }
            set
            {
                DbEntry.LbrCode = value?.ToUpper();
                Changed("LbrCode");
            }
        }

        public LbrLeistung Leistung
        {
            get
            {
                // The lookup runs again on every read until a service is found; notifications are
                // raised only once one is found.
                if (_Leistung == null && LbrCode != null)
                {
                    _Leistung = LbrCodePage.GetLeistung(LbrCode);
                    if (_Leistung != null)
                    {
                        Changed("Leistung");
                        Changed("LbrGruppen");
                        Changed("LbrDauerValues");
                    }
                }

                return _Leistung;
            }
            // A name that is empty, or still equal to the old service's title, follows the new
            // service's title; a name the user typed stays. Reading Leistung here may first
            // trigger the lazy lookup.
            set
            {
                var empty = (string.IsNullOrWhiteSpace(Bezeichnung) 
                             || (Leistung != null 
                                 && Leistung.Bezeichnung == Bezeichnung));

                _Leistung = value;

                if (empty)
                {
                    Bezeichnung = _Leistung?.Bezeichnung;
                }

                // Notifications are skipped when a code is set but no service was given, which
                // leaves the getter to find the service later.
                if (_Leistung != null || LbrCode == null)
                {
                    Changed("Leistung");
                    Changed("LbrGruppen");
                    Changed("LbrDauerValues");
                }
            }
        }

        /// <summary>
        /// Offers durations from the service's minimum upward, or from Zehn when no service is
        /// known. Without AllowCodeZ, members from Z on are left out but Null stays. Members are
        /// labelled with their number as minutes, so 30 becomes "30 Minuten", and -1 is labelled
        /// "kontinuierlich".
        /// </summary>
        [DontShowInReportAttribute]
        public IEnumerable LbrDauerValues
        {
            get
            {
                var MinDauer = Leistung?.MinDauer ?? LbrDauerEnum.Zehn;

                var Dauer = (Leistung is { AllowCodeZ: true }
                    ? Enum.GetValues(typeof(LbrDauerEnum)).OfType<LbrDauerEnum>()
                           .Where(x => (int)x >= (int)MinDauer)
                           .ToArray()
                    : Enum.GetValues(typeof(LbrDauerEnum)).OfType<LbrDauerEnum>()
                          .Where(x => ((int)x >= (int)MinDauer && (int)x < (int)LbrDauerEnum.Z)
                                      || (int)x == (int)LbrDauerEnum.Null)
                          .ToArray());

                return Dauer.Select(x => new AuswahlEintrag<string, LbrDauerEnum, string>((int) x == -1
                    ? "kontinuierlich"
                    : (int) x + " Minuten", x, "")).ToArray();
            }
        }

        /// <summary>
        /// Read-only. A valid stored LbrDauer name is used as is. Otherwise the value is derived
        /// from the stored duration in minutes by taking the smallest member at or above it; for
        /// example, 40 minutes picks the first member numbered 40 or more. A duration that isn't
        /// positive gives Null. The result is cached, and a cached value numbered 0 reads as null
        /// on later calls.
        /// </summary>
        public LbrDauerEnum? LbrDauer
        {
            get
            {
                if (_LbrDauer == null && DbEntry.Dauer != null)
                {
                    LbrDauerEnum ibDauer;
                    if (String.IsNullOrWhiteSpace(DbEntry.LbrDauer) || !Enum.TryParse(DbEntry.LbrDauer, out ibDauer))
                    {
                        double Minuten = DbEntry.Dauer.GetWertInEinheit(RelativerZeitraumType.ZeitraumEinheiten.Minuten);

                        if (Minuten > 0)
                            _LbrDauer = (LbrDauerEnum?)Enum.GetValues(typeof(LbrDauerEnum)).OfType<LbrDauerEnum>().OrderBy(x => x)
                                            .SkipWhile(x => (double)x < Minuten).FirstOrDefault()
                                        ?? LbrDauerEnum.Vierhundertachtzig;
                        else
                            _LbrDauer = LbrDauerEnum.Null;
                    }
                    else
                        _LbrDauer = ibDauer;
                }
                else if ((int?)_LbrDauer == 0)
                    return null;

                return _LbrDauer;
            }
        }

        public string LbrÜbermittlungUser
        {
            get { return DbEntry.LbrÜbermittlungUser; }
            private set
            {
                DbEntry.LbrÜbermittlungUser = value;
                Changed("LbrÜbermittlungUser");
            }
        }

        public DateTime? LbrÜbermittlungZeit
        {
            get { return DbEntry.LbrÜbermittlungZeit; }
            private set
            {
                DbEntry.LbrÜbermittlungZeit = value;
                Changed("LbrÜbermittlungZeit");
            }
        }

        [DontShowInReportAttribute]
        public int? LbrÜbermittlungDocumentID
        {
            get { return DbEntry.LbrÜbermittlungDocumentID; }
            private set
            {
                DbEntry.LbrÜbermittlungDocumentID = value;
                Changed("LbrÜbermittlungDocumentID");
            }
        }

        /// <summary>
        /// An entry without a status counts as Vorbereitung.
        /// </summary>
        public LbrStatus LbrÜbermittlungStatus
        {
            get { return (LbrStatus)DbEntry.LbrÜbermittlungStatus.GetValueOrDefault((int)LbrStatus.Vorbereitung); }
            private set
            {
                DbEntry.LbrÜbermittlungStatus = (int)value;
                Changed("LbrÜbermittlungStatus");
                Changed("LbrÜbermittlungStatusText");
            }
        }

        public string LbrÜbermittlungStatusText => EnumFunctions.GetEnumDescription(LbrÜbermittlungStatus);

        /// <summary>
        /// Only transmitted entries show who transmitted them, with the date in brackets when it is
        /// known.
        /// </summary>
        public string LbrÜbermittlungText
        {
            get
            {
                if (LbrÜbermittlungStatus == LbrStatus.Uebermittelt)
                {
                    return LbrÜbermittlungUser + (LbrÜbermittlungZeit.HasValue ? " (" + LbrÜbermittlungZeit.Value.ToShortDateString() + ")" : "");
                }
                return null;
            }
        }

        /// <summary>
        /// Records a transmission: the status, the current user's acronym, the current time and the
        /// file id, each written through its private setter with a notification.
        /// </summary>
        public void LbrÜbermittelt(int FileID, LbrStatus Status)
        {
            LbrÜbermittlungStatus = Status;
            LbrÜbermittlungUser = MainModule.ActUser.Acronym;
            LbrÜbermittlungZeit = DateTime.Now;
            LbrÜbermittlungDocumentID = FileID;
        }

        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// Clears the cached LBR values so the next reads derive them again from DbEntry, then
        /// recomputes the durations; the LBR properties are not re-announced here.
        /// </summary>
        public void Refresh()
        {
            _LbrbglSelbstlernen = null;
            _LbrDauer = null;
            _LbrArt = null;
            _Leistung = null;
            _DauerEinheit = null;

            CalcDauer();
        }

        #region Techdaten

        [DontShowInReportAttribute]
        public TechDatenType TechDaten => DbEntry.TechDaten;

        #endregion

        public TnPrintModel Tn { get; internal set; }

        /// <summary>
        /// Soft delete: the entry is only flagged on its TechDaten with the time and the user, and
        /// nothing is saved here; Restore clears the same three fields.
        /// </summary>
        public void Delete()
        {
            var td = DbEntry.TechDaten;
            td.Geloescht = true;
            td.GeloeschtDatum = DateTime.Now;
            td.GeloeschtUser = MainModule.ActUser.Acronym;
        }

        public void Restore()
        {
            var td = DbEntry.TechDaten;
            td.Geloescht = false;
            td.GeloeschtDatum = null;
            td.GeloeschtUser = null;
        }
    }
}
