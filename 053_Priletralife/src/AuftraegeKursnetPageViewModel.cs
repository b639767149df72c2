/*
 * Edits one KURSNET offer entity (AuftraegeKursNet) in a page bound to the UI. Initialize stores
 * the entity in OriginalItem, and ReadValues copies its columns into bindable properties and
 * splits its semicolon-joined text columns into the Systematiken, Behinderungen, Zertifizierer and
 * Suchworte collections; WriteCurrentValues writes the properties back and re-joins those
 * collections through SerializeAndUpdateData. The selected course type filters which Bildungsart
 * and Schulart members are offered, and changing it through the property setter asks the user
 * first. Termine are edited in dialogs and saved at once through their own short-lived data
 * context, while the offer's own fields reach the entity only when WriteCurrentValues runs. An
 * offer whose status is not NichtVeröffentlicht is read-only, and CreateNewVersion copies it into
 * a new record with a higher version, archives the old row and reloads the page from the copy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using DevExpress.Mvvm;
using System.Windows;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Components.Miscellaneous;
using Priletra.openQcat;
using Priletra.openQcat.Enumerations;
using Raldero.Infrastructure;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Extensions;
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Raldero.Types.Enums;
using Priletra.life.Enumerations;
using Raldero.Components.Dialogs;
using EnumMemberInfo = Raldero.Components.Miscellaneous.EnumMemberInfo;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für die Stammdaten von Aufträgen KursNet.
    /// </summary>
    public partial class AuftraegeKursnetPageViewModel : NavigationAwareDataViewModelBase, IReadWriteData<AuftraegeKursNet>
    {
        #region Struktur

        /// <summary>
        /// SaveNewVersion locks on this context and adds the new version through it, so it has to
        /// be assigned before a new version is created; a null value makes the lock statement
        /// throw.
        /// </summary>
        internal QlDataContext PageDbContext;

        /// <summary>
        /// Enum sources that supply the Bildungsart and Schulart members sorted by caption;
        /// EvaluateAvailableBildungsarten and EvaluateAvailableSchularten read them and copy the
        /// members that fit the current course type into the bound lists.
        /// </summary>
        private EnumItemsSource BildungsartEnumItemsSource;
        private EnumItemsSource SchulartEnumItemsSource;

        /// <summary>
        /// The entity being edited. LoadData, SaveData, SerializeAndUpdateData and
        /// AddTerminByDialog read it, and CreateNewVersion replaces it with the newly saved
        /// version.
        /// </summary>
        internal AuftraegeKursNet OriginalItem;

        private VeranstaltungViewModel _SelectedTermin;

        /// <summary>
        /// Shared dialog buttons. The Id of the command a dialog returns is compared with
        /// MessageResult.OK or MessageResult.Cancel to decide whether the edited values are kept.
        /// </summary>
        internal UICommand OkDialogCommand;
        internal UICommand CancelDialogCommand;

        /// <summary>
        /// Full list of choosable Behinderungen, built by FillBehinderungen;
        /// SelectableBehinderungen filters out those already used and is null until
        /// FillBehinderungen has run.
        /// </summary>
        private IEnumerable<BehinderungViewModel> _SelectableBehinderungen;
        private BehinderungViewModel _SelectedBehinderung;

        /// <summary>
        /// Auswählbare Zertifizierer
        /// </summary>
        private IEnumerable<ZertifiziererViewModel> _SelectableZertifizierer;

        /// <summary>
        /// The enum sources must exist before the filter methods run, because those methods call
        /// ProvideValue on them and would fail on a null source.
        /// </summary>
        public AuftraegeKursnetPageViewModel()
        {
            CreateNewVersionCommand = new RelayCommand(CreateNewVersionCommandExecuted);

            // Caption text uses underscores to mark the access key of each button; IsDefault and
            // IsCancel bind the buttons to Enter and Escape.
            OkDialogCommand = new UICommand() { Id = MessageResult.OK, Caption = "Über_nehmen", IsCancel = false, IsDefault = true };
            CancelDialogCommand = new UICommand() { Id = MessageResult.Cancel, Caption = "Abbre_chen", IsCancel = true, IsDefault = false };

            // Placeholder values until ReadValues loads the real ones from the entity.
            Bildungsart = Bildungsart.KeineZuordnung;
            Schulart = Schulart.KeineZuordnung;

            // Suchworte must be a non-null list because DeserializeSuchworte adds to it and
            // ClearLists and ClearCollections clear it.
            Suchworte = [];

            // SetProperty stores the value without going through the SelectedKurstyp setter, so
            // the confirmation dialog is not shown while the page is being built.
            SetProperty(() => SelectedKurstyp, Raldero.Enums.KursnetKurstypen.Kurs);

            // Wir müssen erst die Initialisierung abschließen, bevor wir IsReadOnly setzen
            InitializeBildungsartEnumItemsSource();
            InitializeSchulartEnumItemsSource();

            // Passing true fills the lists for the initial course type without resetting
            // Bildungsart or Schulart to a fallback.
            EvaluateAvailableBildungsarten(true);
            EvaluateAvailableSchularten(true);

            // Starts editable; ReadValues sets the real read-only state from the loaded status.
            IsReadOnlyVisibility = Visibility.Collapsed;
        }

        #endregion
        #region Datenprovider

        /// <summary>
        /// Die Art der Maßnahme (als Vorgabe bei der Erstellung aus einem Auftrag)
        /// </summary>
        public Auftragstyp Auftragstyp { get; set; }

        // The page loads the offer through Initialize and saves it through WriteCurrentValues, so
        // navigation itself neither loads nor saves; a direct request reads or writes OriginalItem.
        public override bool LoadDataRequested(LoadEventMessage data) => false;

        /// <summary>
        /// ReadValues appends to the four text-based collections without clearing them, so they
        /// should be emptied before a second read of the same entity, as CreateNewVersion does with
        /// ClearLists.
        /// </summary>
        public override void LoadData(LoadEventMessage data)
        {
            if (OriginalItem != null)
                ReadValues(OriginalItem);
        }

        public override bool SaveDataRequested(SaveEventMessage data) => false;

        /// <summary>
        /// Only copies the edited values into the tracked entity; no SaveChanges happens here. The
        /// result is true even when no entity is loaded.
        /// </summary>
        public override bool SaveData(SaveEventMessage data)
        {
            if (OriginalItem != null)
                WriteCurrentValues(OriginalItem);
            return true;
        }

        /// <summary>
        /// Auftragstyp should be set before this call, because ReadValues derives the Bildungsart
        /// from it when the entity has none stored.
        /// </summary>
        internal void Initialize(AuftraegeKursNet OriginalItem)
        {
            this.OriginalItem = OriginalItem;
            ReadValues(OriginalItem);
        }

        /// <summary>
        /// Sorting by caption makes the order of the Bildungsarten list follow the displayed
        /// captions rather than the enum values.
        /// </summary>
        private void InitializeBildungsartEnumItemsSource()
        {
            BildungsartEnumItemsSource = new EnumItemsSource
            {
                EnumType = typeof(Bildungsart),
                SortMode = EnumItemsSortModes.Caption
            };
        }

        private void InitializeSchulartEnumItemsSource()
        {
            SchulartEnumItemsSource = new EnumItemsSource
            {
                EnumType = typeof(Schulart),
                SortMode = EnumItemsSortModes.Caption
            };
        }
        #endregion
        #region Kurstyp

        /// <summary>
        /// A course type value the user picks passes through the confirmation in the setter;
        /// loading from the entity goes through EvaluateSelectedKurstyp instead, which sets the
        /// stored value directly.
        /// </summary>
        public Raldero.Enums.KursnetKurstypen SelectedKurstyp
        {
            get => GetValue<Raldero.Enums.KursnetKurstypen>();
            set
            {
                // Abfrage, nur wenn sich der Wert ändert
                if (value != SelectedKurstyp)
                {
                    // When the user declines, the setter returns without storing anything, so the
                    // previous course type and the filtered lists stay as they were.
                    if (!ShowChangeKurstypWarning())
                        return;
                }

                // The change callback re-filters the Bildungsart and Schulart lists for the new
                // course type.
                SetValue(value, OnSelectedKurstypChanged);
            }
        }

        /// <summary>
        /// Fragt nach, ob der Benutzer den Wechsel des Kurstyps wirklich durchführen möchte
        /// </summary>
        /// <returns>true, wenn der Benutzer den Wechsel bestätigt</returns>
        private bool ShowChangeKurstypWarning()
        {
            // The default result is None, so closing the box without pressing Yes counts as a
            // refusal.
            MsgResult r = Msg.Show("Marketing", "Änderung der Struktur", "Beim Wechsel des Kurstyps können bereits erfasste Daten angepasst oder zurückgesetzt werden, da sich die Struktur des Kursangebots ändert.<br/><br/>Möchten Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.None);
            return r == MsgResult.Yes;
        }

        /// <summary>
        /// Passing false lets the filter methods replace a Bildungsart or Schulart that is no
        /// longer offered for the new course type.
        /// </summary>
        private void OnSelectedKurstypChanged()
        {
            EvaluateAvailableBildungsarten(false);
            EvaluateAvailableSchularten(false);
        }

        /// <summary>
        /// Setzt den Kurstyp.
        /// </summary>
        /// <param name="KursTypValue">Eine der Konstanten aus der Klasse Kurstypen oder 0, wenn der Kurstyp aus der Bildungsart übernommen werden soll</param>
        private void EvaluateSelectedKurstyp(int KursTypValue)
        {
            // Wenn wir keinen Kurstyp haben, dann wird er aus der Bildungsart abgeleitet (Default: Kurs)
            if (KursTypValue == 0)
            {
                // Reads the KurstypGroup attributes of the loaded Bildungsart and takes the first
                // one's course type. A Bildungsart that carries no such attribute falls back to 1;
                // one that carries several takes the first attribute returned.
                var KursTypeAttr = Bildungsart.GetAttributes<Priletra.openQcat.Enumerations.KurstypGroupAttribute>();
                KursTypValue = KursTypeAttr is null || !KursTypeAttr.Any() ? 1 : (int)KursTypeAttr.First().Kurstyp;
            }

            // Setting the value by property name bypasses the setter and its confirmation dialog,
            // so loading an entity does not ask the user.
            SetValue((Raldero.Enums.KursnetKurstypen)KursTypValue, OnSelectedKurstypChanged, nameof(SelectedKurstyp));
        }
        #endregion
        #region Bildungsart

        /// <summary>
        /// Uses the page's Auftragstyp property; ReadValues calls it only when the entity has no
        /// stored Bildungsart.
        /// </summary>
        private Bildungsart EvaluateBildungsart()
        {
            return EvaluateBildungsart(Auftragstyp);
        }

        /// <summary>
        /// Leitet die Bildungsart in KURSNET aus dem aktuellen Auftragstyp ab.
        /// </summary>
        /// <remarks>
        /// Soll nur als Default verwendet werden.
        /// </remarks>
        internal static global::Priletra.openQcat.Enumerations.Bildungsart EvaluateBildungsart(Auftragstyp Auftragstyp)
        {
            // Switches on the integer value of the order type and groups several order types onto
            // one Bildungsart. For example, value 30 falls into the first group and yields
            // FortbildungQualifizierung, and values 0 and 1 both yield Allgemeinbildung from two
            // different groups.
            switch ((int)Auftragstyp)
            {
                // weiterbildung
                case 15: // produktiver Arbeitsplatz
                case 30: // ProjekThandeln
                case 39: // ProjekThandeln mit Citizens Campus
                    return Bildungsart.FortbildungQualifizierung;

                // arbeit
                case 5: //Gutachten
                case 19: //BFK
                case 42: // Citizens Campus
                    return Bildungsart.AktivierungBeruflicheEingliederung;

                // allgemein
                case 0: //Bildungsmaßnahme
                case 6: //PvA
                case 17: //Qualifizierungsprojekt
                case 21: //EOA
                case 22: //Teilnahmen offen
                case 28: // Profiling -> hat kein durchgehendes Datum !!!!
                case 33: //EQJ
                case 34: //Inklusionsprojekt
                case 35: //Teilnahmen inklusiv offen
                    return Bildungsart.Allgemeinbildung;

                // schule
                case 3: //Schulprojekt
                case 7: //überbetriebliche Maßnahmen
                case 8: //Fremdprojekt
                case 11: //teilstationär
                case 12: //Unterstützte Beschäftigung
                case 13: //Ambulant beTreut Wohnen
                case 14: //BFQ
                case 23: //BFQ inklusiv
                case 24: //ambulant beTreut Wohnen inklusiv
                case 25: //teilstationär inklusiv
                case 26: //Herkunftssprache
                case 27: //Englisch
                case 29: //JBA
                case 41: // Qualifizierungsbaustein
                    return Bildungsart.BeruflicheGrundqualifikation;

                // persoenlichkeit
                case 1: //Bildungsgutschein
                case 2: //Bewerbercoaching
                case 18: //MgA
                case 31: //PES
                case 32: //Lernwerkstatt
                case 36: //PES Chance
                case 37: //BCggB
                case 38: //MgA inklusiv
                case 40: //Lernwerkstatt inklusiv
                    return Bildungsart.Allgemeinbildung;

                // betrieb
                case 9: //internes AA
                case 10: //externes AA
                case 20: //Ausbildungsplatz
                    return Bildungsart.Berufsausbildung;

                // eigener auftrag
                case 50: //eigener Auftrag
                    return global::Priletra.openQcat.Enumerations.Bildungsart.KeineZuordnung;
            }

            // Any order type not listed above yields the enum value 0, which the Bildungsart
            // filter keeps in the list for every course type.
            return 0;
        }

        /// <summary>
        /// Gibt an, welche Bildungsarten für diesen Auftrag gültig sind.
        /// </summary>
        private void EvaluateAvailableBildungsarten(bool IsInitialization)
        {
            // The bound collection is cleared and refilled instead of replaced, so the UI keeps
            // the same instance.
            Bildungsarten.Clear();

            // A member is kept when it carries a KurstypGroup attribute for the selected course
            // type, or when its value is 0. If one member carries two attributes for the same
            // course type, SingleOrDefault throws.
            foreach (var b in (IEnumerable<EnumMemberInfo>)BildungsartEnumItemsSource.ProvideValue(null))
            {
                // ich habe jetzt einfach mal die Enumeration zu dem Attribut verschoben, weil man darüber grob gruppieren kann.
                if (((Bildungsart)b.Id).GetAttributes<Priletra.openQcat.Enumerations.KurstypGroupAttribute>().SingleOrDefault(x => x.Kurstyp == SelectedKurstyp) is not null || (Bildungsart)b.Id == 0)
                    Bildungsarten.Add(b);
            }

            // During initialisation the current value is kept even if it is not in the filtered
            // list, because the entity's values have not been loaded yet.
            if (!IsInitialization)
            {
                // If the current Bildungsart is not offered for the new course type, Schulung
                // falls back to AktivierungBeruflicheEingliederung and every other type to
                // KeineZuordnung; the fallback is not checked against the filtered list.
                if (!Bildungsarten.Any(x => (Bildungsart)x.Id == Bildungsart))
                    Bildungsart = SelectedKurstyp == Raldero.Enums.KursnetKurstypen.Schulung ? Bildungsart.AktivierungBeruflicheEingliederung : Bildungsart.KeineZuordnung;
            }
        }

        /// <summary>
        /// Read-only backing collection, so bindings always point at this one instance while its
        /// contents change.
        /// </summary>
        readonly ObservableCollection<EnumMemberInfo> _Bildungsarten = []; 

        /// <summary>
        /// Alle Bildungsarten
        /// </summary>
        public ObservableCollection<EnumMemberInfo> Bildungsarten => _Bildungsarten;

        readonly ObservableCollection<EnumMemberInfo> _Schularten = []; 

        /// <summary>
        /// Alle Schularten
        /// </summary>
        public ObservableCollection<EnumMemberInfo> Schularten => _Schularten;

        /// <summary>
        /// Gibt an, welche Schularten für diesen Auftrag gültig sind.
        /// </summary>
        private void EvaluateAvailableSchularten(bool IsInitialization)
        {
            // Same procedure as for the Bildungsarten: clear and refill the bound collection in
            // place.
            Schularten.Clear();

            // Keeps Schulart members tagged for the selected course type plus the member with
            // value 0; duplicate tags for the same course type make SingleOrDefault throw.
            foreach (var b in (IEnumerable<EnumMemberInfo>)SchulartEnumItemsSource.ProvideValue(null))
            {
                // ich habe jetzt einfach mal die Enumeration zu dem Attribut verschoben, weil man darüber grob gruppieren kann.
                if (((Schulart)b.Id).GetAttributes<Priletra.openQcat.Enumerations.KurstypGroupAttribute>().SingleOrDefault(x => x.Kurstyp == SelectedKurstyp) is not null || (Schulart)b.Id == 0)
                    Schularten.Add(b);
            }

            if (!IsInitialization)
            {
                // The fallback for Schulung is EinrichtungDerBeruflichenWeiterbildung and for
                // other course types KeineZuordnung, applied only outside initialisation.
                if (!Schularten.Any(x => (Schulart)x.Id == Schulart))
                    Schulart = SelectedKurstyp == Raldero.Enums.KursnetKurstypen.Schulung ? Schulart.EinrichtungDerBeruflichenWeiterbildung : Schulart.KeineZuordnung;
            }
        }
        #endregion
        #region General

        /// <summary>
        /// SaveTermin uses this value as the foreign key of newly created Termine, so it must hold
        /// the loaded entity's ID.
        /// </summary>
        public int ID
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public Übermittlungsstatus Status
        {
            get { return GetValue<Übermittlungsstatus>(); }
            // StatusDisplayText and IsDeployedVisibility are computed from Status and have no
            // storage of their own, so the setter raises their change notifications by hand.
            private set
            {
                SetValue(value);
                Changed("StatusDisplayText");
                Changed("IsDeployedVisibility");
            }
        }

        public string StatusDisplayText
        {
            // Reads the enum member's description, so the display text comes from the enum
            // definition rather than from the member name.
            get { return EnumFunctions.GetEnumDescription(Status, true); }
        }

        /// <summary>
        /// Die Version des Bildungsangebots
        /// </summary>
        public int Version
        {
            get => GetValue<int>();
            // Versionstext is computed from Version, so the callback raises its change
            // notification. For example, version 1 shows an empty text and version 3 shows
            // "Version 3".
            set => SetValue(value, () => RaisePropertyChanged(() => Versionstext));
        }

        /// <summary>
        /// Zeigt die Version des Bildungsangebotes in einem Text an
        /// </summary>
        public string Versionstext => Version >= 2 ? $"Version {Version}" : "";

        /// <summary>
        /// Liefert die Visibility in Abhängigkeit vom Status übermittelt
        /// </summary>
        public Visibility IsDeployedVisibility => (Status == Übermittlungsstatus.Veröffentlicht).ToVisibility();

        /// <summary>
        /// CreateNewVersionAsync clears this date on the copy, so a new version starts without a
        /// status date.
        /// </summary>
        public DateTime? StatusDatum
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }

        public string Kurstitel
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Inhalte
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// A plain setter: changing the Bildungsart neither re-filters the lists nor changes the
        /// course type, but AddSystematikParentValue and CheckPrefillableTnCount read its current
        /// value.
        /// </summary>
        public Bildungsart Bildungsart
        {
            get { return GetValue<Bildungsart>(); }
            set { SetValue(value); }
        }

        public Schulart Schulart
        {
            get { return GetValue<Schulart>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// REHA-Träger
        /// </summary>
        public int? RehaTräger
        {
            // Maps to the entity column RehaTrägerart in ReadValues and WriteCurrentValues.
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public string Förderung
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Zielgruppe
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Zugang
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Abschlussart
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Abschlussbezeichnung
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Anrechnung
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Berechtigung
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Zusatzqualifikationen
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string LinkInfomaterial
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Kommentar
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        #endregion
        #region Systematik

        /// <summary>
        /// Alle definierten Systematiken
        /// </summary>
        public ObservableCollection<SystematikViewModel> Systematiken { get; } = [];

        /// <summary>
        /// Computed from the collection and not raised by it, so every method that adds or removes
        /// Systematiken raises this name by hand.
        /// </summary>
        public Visibility HasNotSystematikVisibility => (!Systematiken.Any()).ToVisibility();

        /// <summary>
        /// Parameter array handed to the Systematik selection dialog, with the Bildungsart first
        /// and the course type second.
        /// </summary>
        public object[] AddSystematikParentValue => [Bildungsart, SelectedKurstyp];

        /// <summary>
        /// A Schulung allows one Systematik and every other course type allows three. For example,
        /// a Kurs that already has three entries gets the warning text with "3 Systematiken".
        /// </summary>
        internal void AddSystematik()
        {
            int m = (SelectedKurstyp == Raldero.Enums.KursnetKurstypen.Schulung ? 1 : 3);
            int c = Systematiken.Count;

            if (c < m)
            {
                // The dialog returns the chosen Systematik number as a string, or null when it is
                // cancelled, in which case nothing is added.
                var i = Dialog.ShowSelectDialog<string>(typeof(SystematikPage), "Systematik auswählen", AddSystematikParentValue);

                if (i is not null)
                {
                    // The new entry is numbered from the current count, so the first one gets 1.
                    Systematiken.Add(new SystematikViewModel((c + 1), i));
                    Changed("HasNotSystematikVisibility");
                }
            }
            else
                Msg.Show("Systematik hinzufügen", "Vorgang nicht möglich", $"Die maximale Anzahl von " + (m == 1 ? "einer Systematik" : $"{m} Systematiken") + " ist erreicht. Die Anzahl ist durch Vorgaben von KURSNET begrenzt.<br/><br/>Sie können keine weiteren Systematiken hinzufügen.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None);
        }

        internal void RemoveSystematik(SystematikViewModel entry)
        {
            // Removal does not renumber the remaining entries; it only refreshes the visibility
            // that depends on the count.
            Systematiken.Remove(entry);

            RaisePropertyChanged("HasNotSystematikVisibility");
        }

        /// <summary>
        /// Setzt die Systematiken-Collection anhand der übergebenen Systematiken auf.
        /// </summary>
        /// <param name="Systematik">Durch Strichpunkte getrennte Systematiken</param>
        internal void DeserializeSystematiken(string Systematik)
        {
            // A null or empty column leaves the collection untouched and raises no notification.
            if (!string.IsNullOrEmpty(Systematik))
            {
                // Entries are split on semicolons without trimming. For example, "A;B" becomes two
                // entries numbered after any entries that are already present, and ";;" produces
                // empty entries.
                var ItemArray = Systematik.Split(';');
                foreach (var item in ItemArray)
                {
                    Systematiken.Add(new SystematikViewModel(Systematiken.Count + 1, item));
                }
                Changed("HasNotSystematikVisibility");
            }
        }

        /// <summary>
        /// Erstellt einen String aus der Systematiken-Collection
        /// </summary>
        /// <remarks>
        /// Kann in der Klasse direkt aufgrufen werden, in der die Daten aktualisiert werden.
        /// </remarks>
        internal string SerializeSystematiken()
        {
            // An empty collection yields null rather than an empty string, so the entity column is
            // cleared.
            if (Systematiken.Any())
            {
                // Die leeren Einträge werden weggelassen, die entstehen, wenn über den Komboxeintrag leeren ausgewählt wird.
                var tmp = string.Join(";", Systematiken.Where(x=>!string.IsNullOrEmpty(x.SystematikNr)).Select(x => x.SystematikNr));
                return tmp;
            }
            return null;
        }

        #endregion
        #region Veranstaltungen

        /// <summary>
        /// Termine shown on the page; AddTerminByDialog appends newly saved ones, and the
        /// HasTermine visibilities are computed from it.
        /// </summary>
        public ObservableCollection<VeranstaltungViewModel> Veranstaltungen { get; } = [];

        /// <summary>
        /// Uses a plain field with a manual notification instead of the view model's property
        /// storage.
        /// </summary>
        public VeranstaltungViewModel SelectedTermin
        {
            get { return _SelectedTermin; }
            set
            {
                _SelectedTermin = value;
                Changed("SelectedTermin");
            }
        }

        #region IsReadOnly

        /// <summary>
        /// Gibt an, ob die Eingabe von Daten unterbunden werden soll.
        /// </summary>
        /// <remarks>
        /// Die dazugehörige Visiblity-Eigenschaft wird automatisch gesetzt und an die Controls gebunden.
        /// </remarks>
        public bool IsReadOnly
        {
            get { return GetValue<bool>(); }
            // The callback keeps IsReadOnlyVisibility in step with this flag whenever the value
            // changes.
            set { SetValue(value, OnIsReadOnlyChanged); }
        }

        private void OnIsReadOnlyChanged()
        {
            IsReadOnlyVisibility = IsReadOnly.ToVisibility();
        }

        /// <summary>
        /// Gibt an, ob die Eingabe von Daten unterbunden werden soll.
        /// </summary>
        public Visibility IsReadOnlyVisibility
        {
            // Bound by controls that must show or hide depending on the read-only state;
            // OnIsReadOnlyChanged and ReadValues set it.
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }
        #endregion

        #region CreateNewVersion

        /// <summary>
        /// Erstellt eine neue Fassung (Version) des Bildungsangebots.
        /// </summary>
        public RelayCommand CreateNewVersionCommand { get; private set; }

        /// <summary>
        /// The default answer is No, and only an explicit Yes starts the copy.
        /// </summary>
        private void CreateNewVersionCommandExecuted(object? Parameter)
        {
            MsgResult r = Msg.Show("KURSNET", "Bildungsangebot ändern", "Dieses Bildungsangebot wurde bereits an das KURSNET übermittelt. Um es zu korrigieren, wird nun eine neue Version der Daten erstellt. Dabei werden alle vorhandenen Angaben kopiert und zur Bearbeitung freigeschaltet.<br/><br/>Nach der Bearbeitung müssen die Daten erneut an das KURSNET übermittelt werden.<br/><br/>Wollen Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Error, MsgResult.No);
            if (r == MsgResult.Yes)
                CreateNewVersion();
        }

        /// <summary>
        /// The order matters. The copy is built from the current OriginalItem and saved, the old
        /// row is archived by its ID, and the four text-based collections are emptied before
        /// ReadValues appends the copy's values; only then is OriginalItem switched to the copy.
        /// Declared async void, so callers do not wait for it.
        /// </summary>
        private async void CreateNewVersion()
        {
            SetBusy("Neue Version wird erstellt...");

            // CreateNewVersionAsync is synchronous and runs on a pool thread through Task.Run; it
            // reads OriginalItem including its Veranstaltungen while the busy indicator is shown.
            AuftraegeKursNet NewItem = await Task.Run(CreateNewVersionAsync);

            // Saved through the page context, which gives the new row its key before it becomes
            // OriginalItem.
            SaveNewVersion(NewItem);
            // Archives the previous version through a separate context while OriginalItem still
            // points at it.
            await ArchiveItem(OriginalItem);

            // Clears only the four collections that ReadValues refills; Veranstaltungen,
            // Veranstaltungsorte and Zuständigkeiten stay as they are.
            ClearLists();

            OriginalItem = NewItem;
            ReadValues(OriginalItem);

            ClearBusy();
        }

        private void SaveNewVersion(AuftraegeKursNet NewItem)
        {
            // The lock serialises use of the shared page context, since an Entity Framework
            // context does not support concurrent operations.
            lock (PageDbContext)
            {
                PageDbContext.AuftraegeKursNet.Add(NewItem);
                PageDbContext.SaveChanges();
            }
        }

        private void ClearLists()
        {
            Behinderungen.Clear();
            Systematiken.Clear();
            Zertifizierer.Clear();
            Suchworte.Clear();
        }

        /// <summary>
        /// Copies the entity and raises its version by one, for example version 2 becomes 3.
        /// Clearing the date and setting NichtVeröffentlicht makes ReadValues turn the page
        /// editable again.
        /// </summary>
        private AuftraegeKursNet CreateNewVersionAsync()
        {
            AuftraegeKursNet NewItem = CopyItem(OriginalItem);
            NewItem.Version += 1;
            NewItem.StatusDatum = null;
            NewItem.Status = (int)Übermittlungsstatus.NichtVeröffentlicht;

            return NewItem;
        }

        private async Task ArchiveItem(AuftraegeKursNet Item)
        {
            // Uses its own context, so the archive flags are saved independently of the page
            // context.
            await using (QlDataContext? db = ConnectionManager.NewDataContext("ArchiveItem", null))
            {
                // SingleAsync throws if no row with that ID exists or if more than one matches.
                AuftraegeKursNet k = await db.AuftraegeKursNet.SingleAsync(d => d.ID == Item.ID);
                k.TechDaten.Archiviert = true;
                k.TechDaten.ArchiviertDatum = DateTime.Now;
                // Records the acronym of the current user alongside the archive time.
                k.TechDaten.ArchiviertUser = MainModule.ActUser.Acronym;

                await db.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Copies the content columns one by one. ID, Status and StatusDatum are not copied, so the
        /// new entity starts with a default key and its status is set by CreateNewVersionAsync.
        /// </summary>
        private AuftraegeKursNet CopyItem(AuftraegeKursNet OriginalItem)
        {
            AuftraegeKursNet NewItem = new AuftraegeKursNet()
            {
                Abschlussart = OriginalItem.Abschlussart,
                Abschlussbezeichnung = OriginalItem.Abschlussbezeichnung,
                AbschlussTyp = OriginalItem.AbschlussTyp,
                Anrechnung = OriginalItem.Anrechnung,
                AuftragID = OriginalItem.AuftragID,
                Behinderungen = OriginalItem.Behinderungen,
                Berechtigung = OriginalItem.Berechtigung,
                Bildungsart = OriginalItem.Bildungsart,
                Förderung = OriginalItem.Förderung,
                Inhalte = OriginalItem.Inhalte,
                KursNetID = OriginalItem.KursNetID,
                Kurstitel = OriginalItem.Kurstitel,
                Kurstyp = OriginalItem.Kurstyp,
                Kommentar = OriginalItem.Kommentar,
                RehaTrägerart = OriginalItem.RehaTrägerart,
                LinkInfomaterial = OriginalItem.LinkInfomaterial,
                Schulart = OriginalItem.Schulart,
                Serienelemente = OriginalItem.Serienelemente,
                Suchworte = OriginalItem.Suchworte,
                Systematik = OriginalItem.Systematik,
                Version = OriginalItem.Version,
                Zertifizierungen = OriginalItem.Zertifizierungen,
                Zielgruppe = OriginalItem.Zielgruppe,
                Zugang = OriginalItem.Zugang,
                Zusatzqualifikationen = OriginalItem.Zusatzqualifikationen
            };

            // The same Termin objects are added to the new entity, not copies of them; ToArray
            // takes a snapshot before the loop adds them to the other collection.
            foreach (var item in OriginalItem.Veranstaltungen.ToArray())
                NewItem.Veranstaltungen.Add(item);

            return NewItem;
        }
        #endregion
        #region AddBehinderung / EditBehinderung

        /// <summary>
        /// Setting SelectedBehinderung first refreshes SelectableBehinderungen, so the dialog
        /// offers only entries that are not yet used.
        /// </summary>
        internal void AddBehinderungByDialog(Priletra.openQcat.Enumerations.Behinderungen InitialEntry)
        {
            var Item = new BehinderungViewModel(InitialEntry);
            SelectedBehinderung = Item;

            BehinderungEditViewModel VM = new BehinderungEditViewModel() { Eintrag = SelectedBehinderung, SelectableBehinderungen = SelectableBehinderungen };
            var Result = GetDialogService("BehinderungEditDialog").ShowDialog([OkDialogCommand, CancelDialogCommand], "Eignung hinzufügen", VM);

            // Any result other than OK drops the new item without adding it.
            if ((MessageResult)Result.Id != MessageResult.OK)
                return;

            Behinderungen.Add(Item);
            // The visibility is computed from the collection, so it has to be raised after the
            // item is added.
            RaisePropertyChanged<Visibility>(() => HasBehinderungenVisibility);
        }

        internal void EditBehinderungByDialog(BehinderungViewModel Entry)
        {
            // Stores the current values so that Cancel can roll back the edits the dialog makes
            // directly on the entry.
            Entry.SaveOldValues();

            SelectedBehinderung = Entry;

            BehinderungEditViewModel VM = new BehinderungEditViewModel() { Eintrag = SelectedBehinderung, SelectableBehinderungen = SelectableBehinderungen };
            var Result = GetDialogService("BehinderungEditDialog").ShowDialog([OkDialogCommand, CancelDialogCommand], "Eignung bearbeiten", VM);

            // Edits are made on the entry itself, so OK needs no further action and only Cancel
            // restores the stored values.
            switch ((MessageResult)Result.Id)
            {
                case MessageResult.OK:
                    break;

                case MessageResult.Cancel:
                    Entry.RejectChanges();
                    break;
            }
        }

        #endregion
        #region AddVeranstaltungViewModel / EditVeranstaltungViewModel

        /// <summary>
        /// Schaut in der Datenbank nach, ob bereits eine Anzahl an Teilnahmen vorhanden ist und liefert die Anzahl
        /// </summary>
        /// <param name="AuftragID">ID des Auftrags</param>
        /// <param name="Bildungsart">Bildungsart des Angebots</param>
        /// <returns>Liefert die Anzahl der Teilnehmer/innen oder gibt null zurück, falls es sich nicht um eine Weiterbildung handelt.</returns>
        public static int? CheckPrefillableTnCount(int AuftragID, Bildungsart Bildungsart)
        {
            // A context is opened even for Bildungsarten that return null, and it is disposed when
            // the method returns.
            using var db = ConnectionManager.NewDataContext("CheckPrefillableTnCount", null);

            // In Weiterbildungsmaßnahmen
            if (Bildungsart == Bildungsart.FortbildungQualifizierung)
            {
                // Counts distinct participants of the order whose participation has status value 0
                // and whose participation and participant rows are not marked deleted. For
                // example, three matching rows for two participants give 2.
                return (from t in db.Teilnahmeverlauf
                        where t.AuftragID == AuftragID && t.Status == 0 && t.TechDaten.Geloescht == false && t.Teilnehmer.TechDaten.Geloescht == false
                        select t.TeilnehmerID).Distinct().Count();
            }

            return null;
        }

        /// <summary>
        /// Needs OriginalItem to be set, because the participant count is looked up by its
        /// AuftragID.
        /// </summary>
        internal void AddTerminByDialog()
        {
            var Termin = new VeranstaltungViewModel(this)
            {
                Freigabedatum = DateTime.Now,
                Unterrichtsform = Unterrichtsform.Präsenzunterricht,
                KostenWährung = "EUR",
                TechDaten = new TechDatenType(),
                Zeitraum = new ZeitraumType()
            };

            // Prefills the minimum number of participants only when the Bildungsart is
            // FortbildungQualifizierung; otherwise TnMin keeps its default.
            var tn = CheckPrefillableTnCount(OriginalItem.AuftragID, Bildungsart);
            if (tn is not null)
                Termin.TnMin = tn;

            Termin.FillZuständigkeiten(null);

            SelectedTermin = Termin;
            // Course types other than Schulung start with a one-element language array holding the
            // default enum value.
            if (SelectedKurstyp != Raldero.Enums.KursnetKurstypen.Schulung)
                SelectedTermin.Properties.Unterrichtssprachen = new Raldero.Types.Enums.Unterrichtssprachen[1];

            VeranstaltungEditViewModel VM = new VeranstaltungEditViewModel(SelectedTermin, SelectedKurstyp, Veranstaltungsorte);
            var Result = GetDialogService("VeranstaltungEditDialog").ShowDialog([OkDialogCommand, CancelDialogCommand], "Termin hinzufügen", VM);

            // On cancel the new Termin is discarded without being saved or shown.
            if ((MessageResult)Result.Id != MessageResult.OK)
                return;

            // The dialog holds the multi-selections in its own collections; OfType keeps only
            // elements of the matching enum type before they are stored as arrays.
            Termin.Properties.Unterrichtssprachen = VM.Unterrichtssprachen.OfType<Raldero.Types.Enums.Unterrichtssprachen>().ToArray();
            Termin.Properties.FoerderartenBund = VM.FörderartBund.OfType<Raldero.Types.Enums.FörderartenBund>().ToArray();
            Termin.Properties.FoerderartenLand = VM.FörderartLand.OfType<Raldero.Types.Enums.FörderartenLand>().ToArray();

            // SaveTermin is async void, so this call returns at its first await and the Termin is
            // added to the list before the database save completes.
            SaveTermin(Termin);

            Veranstaltungen.Add(Termin);

            // Both visibilities are computed from Veranstaltungen and have to be raised after the
            // add.
            Changed("HasTermineVisibility");
            Changed("HasNotTermineVisibility");
        }


        internal void EditTerminByDialog(VeranstaltungViewModel Entry)
        {
            // Unlike the add path, the entry itself is edited; Cancel restores it through
            // RestoreOriginalValues.
            SelectedTermin = Entry;

            VeranstaltungEditViewModel VM = new VeranstaltungEditViewModel(SelectedTermin, SelectedKurstyp, Veranstaltungsorte);

            var Result = GetDialogService("VeranstaltungEditDialog").ShowDialog([OkDialogCommand, CancelDialogCommand], "Termin bearbeiten", VM);

            switch ((MessageResult)Result.Id)
            {
                case MessageResult.OK:
                    // Update the properties of the viewmodel, because the collections are bound in the UI.
                    Entry.Properties.Unterrichtssprachen = VM.Unterrichtssprachen.OfType<Raldero.Types.Enums.Unterrichtssprachen>().ToArray();
                    Entry.Properties.FoerderartenBund = VM.FörderartBund.OfType<Raldero.Types.Enums.FörderartenBund>().ToArray();
                    Entry.Properties.FoerderartenLand = VM.FörderartLand.OfType<Raldero.Types.Enums.FörderartenLand>().ToArray();
                    // The edited entry is written to the database at once, not when the offer is
                    // saved.
                    SaveTermin(SelectedTermin);
                    break;

                case MessageResult.Cancel:
                    Entry.RestoreOriginalValues();
                    break;
            }
        }

        /// <summary>
        /// A Termin with ID 0 is new and is inserted under the page's ID; any other ID loads the
        /// existing row, and SingleAsync throws if it is missing.
        /// </summary>
        private async void SaveTermin(VeranstaltungViewModel Item)
        {
            await using (QlDataContext? db = ConnectionManager.NewDataContext("SaveTermin", null))
            {
                AuftraegeKursNetVeranstaltungen DbItem;

                if (Item.ID == 0)
                {
                    DbItem = new AuftraegeKursNetVeranstaltungen() { AuftragKursNetID = ID };
                    db.AuftraegeKursNetVeranstaltungen.Add(DbItem);
                }
                else
                {
                    DbItem = await db.AuftraegeKursNetVeranstaltungen.SingleAsync(x => x.ID == Item.ID);
                }

                // Contact persons are applied before WriteValues, so both kinds of change are part
                // of the same change check.
                ApplyAnsprechpartner(Item, DbItem);
                Item.WriteValues(DbItem);

                // Only when the context reports changes are the change stamp set, the row saved
                // and the view model refreshed; without changes nothing is written.
                if (db.HasChanges(true))
                {
                    DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                    DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;

                    await db.SaveChangesAsync();

                    // Reload ID's
                    ReloadZuständigkeiten(DbItem.ID, db);

                    // Reload IsSelected values
                    Item.ReadValues(DbItem);
                    // The view model keeps the saved row as its new original, which is what
                    // RestoreOriginalValues falls back to on a later cancel.
                    Item.OriginalItem = DbItem;
                }
            }
        }

        /// <summary>
        /// Loads the contact persons of the saved Termin again, so that the new ones carry their IDs.
        /// </summary>
        private static void ReloadZuständigkeiten(int VeranstaltungID, QlDataContext db)
            => db.Entry(db.AuftraegeKursNetVeranstaltungen.Find(VeranstaltungID)).Collection(x => x.Ansprechpartner).Load();

        /// <summary>
        /// Selected contact persons with ID 0 are added; selected ones that already exist are left
        /// alone; deselected ones are not removed but marked deleted with time and user.
        /// </summary>
        private void ApplyAnsprechpartner(VeranstaltungViewModel Item, AuftraegeKursNetVeranstaltungen DbItem)
        {
            if (Item.Ansprechpartner is not null)
            {
                foreach (VeranstaltungZuständigkeitViewModel z in Item.Ansprechpartner)
                {
                    if (z.IsSelected)
                    {
                        // Nur neue Zuständigkeiten ergänzen, bereits vorhandene werden nicht wieder ergänzt!!
                        if (z.DbEntry.ID == 0)
                            DbItem.Ansprechpartner.Add(z.DbEntry);
                    }
                    else
                    {
                        // Der Datensatz wurde deselektiert, also nach der Methode, die beim endgültigen ok auf dem Task aufgerufen wird löschen.
                        TechDatenType Dt = z.DbEntry.TechDaten;
                        Dt.Geloescht = true;
                        Dt.GeloeschtDatum = DateTime.Now;
                        Dt.GeloeschtUser = MainModule.ActUser.Acronym;
                    }
                }
            }
        }
        #endregion
        #region AddZertifiziererViewModel / EditZertifiziererViewModel

        /// <summary>
        /// Fügt die Daten für einen neuen Zertifizierer auf einem Dialog hinzu
        /// </summary>
        /// <param name="InitialItem">Eine wählbare existierende Zertifiziererbezeichnung aus der Liste</param>
        internal void AddZertifiziererByDialog(ZertifiziererViewModel InitialItem)
        {
            // A new certifier entry starts with status NichtZugelassen; the dialog can change it
            // before the user confirms.
            var Item = new ZertifiziererEntryViewModel(InitialItem, ZertStatus.NichtZugelassen);
            SelectedZertifizierer = Item;

            ZertifiziererEditViewModel VM = new ZertifiziererEditViewModel() { Eintrag = SelectedZertifizierer, SelectableZertifizierer = SelectableZertifizierer };
            var Result = GetDialogService("ZertifiziererEditDialog").ShowDialog([OkDialogCommand, CancelDialogCommand], "Zertifizierer hinzufügen", VM);

            if ((MessageResult)Result.Id != MessageResult.OK)
                return;

            Zertifizierer.Add(Item);

            Changed("HasZertifiziererVisibility");
            Changed("NotHasZertifiziererVisibility");
            // SelectableZertifizierer excludes certifiers already in the list, so it is raised
            // after the add.
            Changed("SelectableZertifizierer");
        }

        internal void EditZertifiziererByDialog(ZertifiziererEntryViewModel Entry)
        {
            SelectedZertifizierer = Entry;
            // Stores the current values so that Cancel can roll back the changes the dialog makes
            // directly on the entry.
            Entry.SaveOldValues();

            ZertifiziererEditViewModel VM = new ZertifiziererEditViewModel() { Eintrag = SelectedZertifizierer, SelectableZertifizierer = SelectableZertifizierer };
            var Result = GetDialogService("ZertifiziererEditDialog").ShowDialog([OkDialogCommand, CancelDialogCommand], "Zertifizierer bearbeiten", VM);

            switch ((MessageResult)Result.Id)
            {
                case MessageResult.OK:
                    break;

                case MessageResult.Cancel:
                    SelectedZertifizierer.RejectChanges();
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Sichtbar, falls mindestens ein Termin vorhanden ist
        /// </summary>
        public Visibility HasTermineVisibility => (Veranstaltungen.Any()).ToVisibility();
        /// <summary>
        /// Counterpart of HasTermineVisibility, raised together with it after a Termin is added.
        /// </summary>
        public Visibility HasNotTermineVisibility => (!Veranstaltungen.Any()).ToVisibility();

        #endregion
        #region Behinderungen (Eignung)

        /// <summary>
        /// Definierte Eignungen (Behinderungen)
        /// </summary>
        public ObservableCollection<BehinderungViewModel> Behinderungen { get; } = [];

        /// <summary>
        /// Auswählbare Behinderungen
        /// </summary>
        public IEnumerable<BehinderungViewModel> SelectableBehinderungen
        {
            // Recomputed on each read: the used Behinderungen are collected, except the one being
            // edited, so it stays selectable in its own dialog.
            get
            {
                // Selektierten und vorhandenen Datensätze sammeln
                Priletra.openQcat.Enumerations.Behinderungen[] BehinderungIDs = Behinderungen
                    .Where(x => SelectedBehinderung is null || x.Behinderung != SelectedBehinderung.Behinderung)
                    .Select(x => x.Behinderung)
                    .ToArray();

                // Null until FillBehinderungen has run; otherwise a new list without the used
                // values is returned on each read.
                return _SelectableBehinderungen?.Where(x => !BehinderungIDs.Contains(x.Behinderung)).ToList();
            }
        }

        /// <summary>
        /// Eignungen (Behinderungen) wurden schon definiert
        /// </summary>
        public Visibility HasBehinderungenVisibility => Behinderungen.Any().ToVisibility();

        public Visibility NotHasBehinderungenVisibility => (!Behinderungen.Any()).ToVisibility();

        /// <summary>
        /// The selectable list depends on the selection, so the setter raises both names.
        /// </summary>
        public BehinderungViewModel SelectedBehinderung
        {
            get => _SelectedBehinderung;
            set
            {
                _SelectedBehinderung = value;
                Changed("SelectedBehinderung");
                Changed("SelectableBehinderungen");
            }
        }

        /// <summary>
        /// alle Behinderungen -> SelectableBehinderungen
        /// </summary>
        private void FillBehinderungen()
        {
            // Builds one view model per value of the Behinderungen enum; ReadValues calls it again
            // on each load and replaces the previous list.
            _SelectableBehinderungen = Enum.GetValues(typeof(Priletra.openQcat.Enumerations.Behinderungen)).Cast<object>().Select(d => new BehinderungViewModel((Priletra.openQcat.Enumerations.Behinderungen)d)).ToList();
            Changed("SelectableBehinderungen");
        }

        internal void DeserializeBehinderungen(string Behinderungen)
        {
            if (!string.IsNullOrEmpty(Behinderungen))
            {
                // Each entry has the form "id,label", and only the id before the first comma is
                // read. For example, "3,A;5,B" adds entries for enum values 3 and 5; a non-numeric
                // id makes int.Parse throw.
                var ItemArray = Behinderungen.Split(';');
                foreach (var item in ItemArray)
                {
                    var ID = item.Split(',')[0];
                    var SelectedItem = (Priletra.openQcat.Enumerations.Behinderungen) int.Parse(ID);
                    this.Behinderungen.Add(new BehinderungViewModel(SelectedItem));
                }
                Changed("HasBehinderungenVisibility");
                Changed("NotHasBehinderungenVisibility");
            }
        }

        /// <summary>
        /// Erstellt einen String aus der Behinderungen-Collection
        /// </summary>
        /// <remarks>
        /// Kann in der Klasse direkt aufgrufen werden, in der die Daten aktualisiert werden.
        /// </remarks>
        internal string SerializeBehinderungen()
        {
            if (Behinderungen.Any())
            {
                // Writes the numeric value and the label of each entry, the same "id,label" form
                // that DeserializeBehinderungen reads back by its id.
                return string.Join(";", Behinderungen.Select(x =>$"{(int) x.Behinderung},{x.Bezeichnung}"));
            }
            return null;
        }
        #endregion
        #region Zertifizierungen

        /// <summary>
        /// Recomputed on each read; certifiers in use are excluded by comparing their Nr, except
        /// the one being edited. Returns null until FillZertifizierer has filled the list.
        /// </summary>
        public IEnumerable<ZertifiziererViewModel> SelectableZertifizierer
        {
            get
            {
                ZertifiziererViewModel[] UsedZertifizierer = Zertifizierer
                    .Where(x => SelectedZertifizierer is null || x.Zertifizierer?.Nr != SelectedZertifizierer.Zertifizierer?.Nr)
                    .Select(x => x.Zertifizierer)
                    .ToArray();

                return _SelectableZertifizierer?.Where(x => !UsedZertifizierer.Contains(x)).ToArray();
            }
        }

        public Visibility HasZertifiziererVisibility => Zertifizierer.Any().ToVisibility();

        public Visibility NotHasZertifiziererVisibility => (!Zertifizierer.Any()).ToVisibility();

        /// <summary>
        /// Vorhandene Zertifizierungen
        /// </summary>
        public ObservableCollection<ZertifiziererEntryViewModel> Zertifizierer 
            { get; } = [];

        /// <summary>
        /// Stored in the view model's property storage; the setter raises SelectableZertifizierer
        /// because its filter depends on the selection.
        /// </summary>
        public ZertifiziererEntryViewModel SelectedZertifizierer
        {
            get => GetValue<ZertifiziererEntryViewModel>();
            set
            {
                SetValue(value);
                Changed("SelectableZertifizierer");
            }
        }

        private void FillZertifizierer()
        {
            try
            {
                // Loads the certifiers and sorts them by display name. If loading fails, the error
                // is shown and the list keeps its previous value, which is null on the first load.
                _SelectableZertifizierer = ResourceHelper.GetZertifizierer().Select(Row => new ZertifiziererViewModel(Row)).OrderBy(x => x.DisplayName).ToArray();
            }
            catch (Exception ex)
            {
                Msg.Show(Resources.Strings.TopError, "Fehler beim Initialisieren", "Es ist ein Fehler beim Initialisieren der Zertifizierer aufgetreten. Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.Cancel, ex);
            }
        }

        /// <summary>
        /// Needs the list from FillZertifizierer, since each stored Nr is looked up in it;
        /// ReadValues calls FillZertifizierer just before this.
        /// </summary>
        internal void DeserializeZertifizierer(string Zertifizierungen)
        {
            if (!string.IsNullOrEmpty(Zertifizierungen))
            {
                var ItemArray = Zertifizierungen.Split(';');
                foreach (var item in ItemArray)
                {
                    // Each entry has the form "Nr,Status". For example, "12,1" adds the certifier
                    // with Nr 12 and ZertStatus value 1; a missing status part makes the index
                    // access throw.
                    var tmp = item.Split(',');

                    int Nr = int.Parse(tmp[0]);
                    // An unknown Nr yields an entry with a null certifier, and a Nr that appears
                    // twice in the list makes SingleOrDefault throw.
                    var certifier = _SelectableZertifizierer.Where(d => d.Nr == Nr).SingleOrDefault();

                    Zertifizierer.Add(new ZertifiziererEntryViewModel(certifier, (ZertStatus)int.Parse(tmp[1])));
                    Changed("HasZertifiziererVisibility");
                    Changed("NotHasZertifiziererVisibility");
                }
            }
        }

        /// <summary>
        /// Erstellt einen String aus der Zertifizierer-Collection
        /// </summary>
        /// <remarks>
        /// Kann in der Klasse direkt aufgrufen werden, in der die Daten aktualisiert werden.
        /// </remarks>
        internal string SerializeZertifizierer()
        {
            // Returns null when the list is empty or no entry has a certifier number, so the
            // column is cleared.
            if (Zertifizierer is null)
                return null;
            if (!Zertifizierer.Any(H => H?.Zertifizierer?.Nr is not null))
                return null;
            // Entries without a certifier, for example from an unknown Nr at load time, are
            // dropped; the rest are written as "Nr,Status" joined by semicolons.
            return string.Join(";", Zertifizierer.Where(x => x?.Zertifizierer?.Nr is not null).Select(x => $"{x.Zertifizierer.Nr},{(int)x.Status}"));
        }


        #endregion
        #region Suchworte

        /// <summary>
        /// A plain List raises no change events of its own, so DeserializeSuchworte raises the
        /// property name by hand after adding.
        /// </summary>
        public List<SuchwortViewModel> Suchworte
        {
            get { return GetValue<List<SuchwortViewModel>>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Liest die durch Strichpunkte getrennten Suchworte in die Bearbeitungsliste ein.
        /// </summary>
        /// <param name="Suchworte">Durch Strichpunkte getrennte Suchworte</param>
        internal void DeserializeSuchworte(string Suchworte)
        {
            if (!string.IsNullOrEmpty(Suchworte))
            {
                // Split on semicolons without trimming, so "A;B" gives two search words and an
                // empty part gives an empty word.
                var ItemArray = Suchworte.Split(';');
                foreach (var item in ItemArray)
                {
                    this.Suchworte.Add(new SuchwortViewModel(item));
                }

                Changed("Suchworte");

            }
        }

        /// <summary>
        /// Erstellt einen String aus der Suchworte-Collection
        /// </summary>
        /// <remarks>
        /// Kann in der Klasse direkt aufgrufen werden, in der die Daten aktualisiert werden.
        /// </remarks>
        /// <returns>In einem String zusammengesetzte Suchworte, mit Strichpunkt voneinander getrennt</returns>
        internal string SerializeSuchworte()
        {
            if (Suchworte.Any())
            {
                // Joins the labels with semicolons; an empty list yields null instead of an empty
                // string.
                return string.Join(";", Suchworte.Select(x => x.Bezeichnung));
            }
            return null;
        }

        #endregion
        #region DataUpdate

        /// <summary>
        /// Writes the four joined strings into OriginalItem, so it must not be null when
        /// WriteCurrentValues runs.
        /// </summary>
        public void SerializeAndUpdateData()
        {
            OriginalItem.Systematik = SerializeSystematiken();
            OriginalItem.Behinderungen = SerializeBehinderungen();
            OriginalItem.Zertifizierungen = SerializeZertifizierer();
            OriginalItem.Suchworte = SerializeSuchworte();
        }

        #endregion
        #region ClearCollections

        /// <summary>
        /// Safe to use, after saving.
        /// </summary>
        internal void ClearCollections()
        {
            // Clears all seven page collections, including the Termine, locations and
            // responsibilities that ClearLists leaves alone.
            Systematiken.Clear();
            Veranstaltungen.Clear();
            Veranstaltungsorte.Clear();
            Behinderungen.Clear();
            Zertifizierer.Clear();
            Suchworte.Clear();
            Zuständigkeiten.Clear();
        }
        #endregion
        #region DataHandling

        /// <summary>
        /// Zuständigkeiten, die zum auftraggebenden Bildungsanbieter gehören. Die einzelnen Veranstaltungen können diese
        /// auch referenzieren.
        /// </summary>
        public ObservableCollection<ZustaendigkeitenBase> Zuständigkeiten { get; } = [];

        /// <summary>
        /// Die für die Termine wählbaren Veranstaltungsorte (Standorte).
        /// </summary>
        public ObservableCollection<FirmenAdressen> Veranstaltungsorte { get; } = [];


        /// <summary>
        /// Kopiert die Eigenschaften des übergebenen Datensatzes in die Controls.
        /// </summary>
        public void ReadValues(AuftraegeKursNet Item)
        {
            // A null status counts as NichtVeröffentlicht, which also makes the page editable
            // below.
            ID = Item.ID;
            Status = Item.Status.HasValue ? (Übermittlungsstatus)Item.Status.Value : Übermittlungsstatus.NichtVeröffentlicht;
            StatusDatum = Item.StatusDatum;
            RehaTräger = Item.RehaTrägerart;

            Abschlussart = Item.Abschlussart;
            Abschlussbezeichnung = Item.Abschlussbezeichnung;
            Anrechnung = Item.Anrechnung;
            Berechtigung = Item.Berechtigung;
            // A stored Bildungsart wins; otherwise it is derived from the page's Auftragstyp,
            // which therefore has to be set beforehand.
            Bildungsart = (Item.Bildungsart.HasValue ? (Bildungsart)Item.Bildungsart.Value : EvaluateBildungsart());
            Förderung = Item.Förderung;
            Inhalte = Item.Inhalte;
            Kurstitel = Item.Kurstitel;
            // A null Schulart becomes KeineZuordnung.
            Schulart = (Item.Schulart.HasValue ? (Schulart)Item.Schulart.Value : Schulart.KeineZuordnung);
            Version = Item.Version;
            Zielgruppe = Item.Zielgruppe;
            Zugang = Item.Zugang;
            Zusatzqualifikationen = Item.Zusatzqualifikationen;
            LinkInfomaterial = Item.LinkInfomaterial;
            Kommentar = Item.Kommentar;

            // Any status other than NichtVeröffentlicht locks the page.
            IsReadOnly = (Status != Übermittlungsstatus.NichtVeröffentlicht);
            IsReadOnlyVisibility = IsReadOnly.ToVisibility();

            // These calls append to the collections, so they have to be emptied beforehand when
            // the same page reads again.
            DeserializeSystematiken(Item.Systematik);
            // The full selection lists are rebuilt before the stored values are parsed; the
            // certifier lookup in DeserializeZertifizierer depends on FillZertifizierer running
            // first.
            FillBehinderungen();
            DeserializeBehinderungen(Item.Behinderungen);
            FillZertifizierer();
            DeserializeZertifizierer(Item.Zertifizierungen);
            DeserializeSuchworte(Item.Suchworte);

            // Runs last so that a stored course type of 0 can be derived from the Bildungsart
            // already loaded above.
            EvaluateSelectedKurstyp(Item.Kurstyp);
        }

        /// <summary>
        /// Schreibt die eingegebenen Werte in den übergebenen Datensatz.
        /// </summary>
        public void WriteCurrentValues(AuftraegeKursNet Item)
        {
            // Each column is assigned only when it differs. For example, a stored Bildungsart of
            // null and a page value of KeineZuordnung differ, so the cast enum value is written.
            if (Item.Kurstyp != (int)SelectedKurstyp)
                Item.Kurstyp = (int)SelectedKurstyp;

            if (Item.Status != (int)Status)
                Item.Status = (int)Status;

            if (Item.StatusDatum != StatusDatum)
                Item.StatusDatum = StatusDatum;

            if (Item.RehaTrägerart != RehaTräger)
                Item.RehaTrägerart = RehaTräger;

            if (Item.Abschlussart != Abschlussart)
                Item.Abschlussart = Abschlussart;

            if (Item.Abschlussbezeichnung != Abschlussbezeichnung)
                Item.Abschlussbezeichnung = Abschlussbezeichnung;

            if (Item.Anrechnung != Anrechnung)
                Item.Anrechnung = Anrechnung;

            if (Item.Berechtigung != Berechtigung)
                Item.Berechtigung = Berechtigung;

            if (Item.Bildungsart != (int)Bildungsart)
                Item.Bildungsart = (int)Bildungsart;

            if (Item.Förderung != Förderung)
                Item.Förderung = Förderung;

            if (Item.Inhalte != Inhalte)
                Item.Inhalte = Inhalte;

            if (Item.Kurstitel != Kurstitel)
                Item.Kurstitel = Kurstitel;

            if (Item.Schulart != (int)Schulart)
                Item.Schulart = (int)Schulart;

            if (Item.Version != Version)
                Item.Version = Version;

            if (Item.Zielgruppe != Zielgruppe)
                Item.Zielgruppe = Zielgruppe;

            if (Item.Zugang != Zugang)
                Item.Zugang = Zugang;

            if (Item.Zusatzqualifikationen != Zusatzqualifikationen)
                Item.Zusatzqualifikationen = Zusatzqualifikationen;

            if (Item.LinkInfomaterial != LinkInfomaterial)
                Item.LinkInfomaterial = LinkInfomaterial;

            if (Item.Kommentar != Kommentar)
                Item.Kommentar = Kommentar;

            // The text-based collections are joined last, after the scalar columns.
            SerializeAndUpdateData();
        }

        #endregion
    }
}
