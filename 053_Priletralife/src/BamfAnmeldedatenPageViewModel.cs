/*
 * Backs a participant's BAMF registration page. Its three menu entries pass this view model to
 * their views as the navigation parameter, so those views read and write the same state. Most BAMF
 * properties read and write fields of the `Schuldaten` record in `Schulisch`, which must be set
 * before any of their setters run. Assigning `Schulisch` raises change notifications for every
 * property derived from it. The restriction data is stored as JSON text; each read deserializes it
 * and attaches a callback that checks edits before writing them back. Saving reference numbers
 * uses `Parent`, so `Parent` must be assigned first.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.Json;
using System.Windows;
using DevExpress.Mvvm.Native;
using Raldero.bamf.inge;
using Priletra.life.Content.Personen;
using Priletra.life.Content.Personen.SchuleBeruf;
using Priletra.life.Content.Orga.Formulare;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.HamburgerMenu;
using Raldero.Types.Enums;
using Priletra.life.Pages.Teilnehmer.BamfAnmeldedaten.ViewModels;
using Priletra.Navigator;
using Priletra.life;

#pragma warning disable IDE0130 // Namensraum entspricht nicht der Ordnerstruktur.
namespace Priletra.life
{
    public class BamfAnmeldedatenPageViewModel : HamburgerMenuViewModelBase
    {
        /// <summary>
        /// Supplies the `db` context and `SavePage` for the reference-number save; if it is null
        /// when that command runs, a `NullReferenceException` follows.
        /// </summary>
        internal BamfAnmeldedatenPage Parent;

        /// <summary>
        /// Liste der Transaktionen zu diesem Teilnehmer.
        /// </summary>
        public ObservableCollection<Priletra.life.data.EntityClasses.Transaktionen> Transaktionen { get; } = new();

        /// <summary>
        /// The commands are created before the menu is built, and every menu item captures `this`
        /// as its parameter.
        /// </summary>
        public BamfAnmeldedatenPageViewModel()
        {
            OpenFormularPageCommand = new RelayCommand(XOpenFormularPage);

            SaveReferenceNumbersCommand = new(SaveReferenceNumbersCommandExecuted);

            //Init StartMenu
            HamburgerMenuItems = new(InitializeMenuItems());
        }

        #region Hamburger
        /// <summary>
        /// Builds the menu in the order Grunddaten, Anmeldedaten, Transaktionen; that order matters
        /// because `EvaluateSelectedMenuItem` falls back to the first entry.
        /// </summary>
        public sealed override IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            List<IHamburgerMenuItem> menu = new List<IHamburgerMenuItem>();

            menu.Add(new NavigationItem("Grunddaten")
            {
                Glyph = "form-items-user1",
                ToolTipText = "Grunddaten zur Identifizierung des Tn in InGe-Online",
                IsAutoGlyph = false,
                NavigationTarget = typeof(Priletra.life.Content.Personen.BamfBasicInformationView),
                NavigationTargetParameter = this
            });
            menu.Add(new NavigationItem("Anmeldedaten")
            {
                Glyph = "gear",
                ToolTipText = "Anmeldedaten für InGe-Online",
                IsAutoGlyph = false,
                NavigationTarget = typeof(Priletra.life.Content.Personen.BamfRegistrationDetailsView),
                NavigationTargetParameter = this
            });
            menu.Add(new NavigationItem("Transaktionen")
            {
                Glyph = "BAMF",
                ToolTipText = "Transaktionen zu dieser Person",
                IsAutoGlyph = false,
                NavigationTarget = typeof(Priletra.life.Content.Personen.BamfTransactionView),
                NavigationTargetParameter = this
            });

            return menu;
        }

        /// <summary>
        /// Restores the item that was selected last. Otherwise it selects the first entry, which
        /// with the constructor's list is Grunddaten. `First()` would throw if the list were empty.
        /// </summary>
        internal void EvaluateSelectedMenuItem()
        {
            //Check for LastSelectedMenuItem
            if (LastSelectedMenuitem != null)
            {
                HamburgerMenuSelectedItem = LastSelectedMenuitem;
                return;
            }
            else
            {
                HamburgerMenuSelectedItem = HamburgerMenuItems.First();
            }
        }

        /// <summary>
        /// No bottom bar: this returns null instead of a list.
        /// </summary>
        public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems() => null;

        #endregion

        #region PageCommands

        public RelayCommand OpenFormularPageCommand { get; private set; }
        private void XOpenFormularPage(object obj)
        {
            // Opens the forms page with an empty argument array, and computes its title from that
            // same empty array.
            MainWindow.PageManager.OpenPage(typeof(TeilnehmerFormularePage), Array.Empty<object>(), TeilnehmerFormularePage.getTitle(Array.Empty<object>()));
        }

        public RelayCommand<ReferenznummernBig.SaveDataRequestedEventArgs> SaveReferenceNumbersCommand { get; private set; }
        /// <summary>
        /// An entry with ID 0 is new, so it is added to the context before saving, and an entry
        /// with a nonzero ID is not added a second time. A failed `SavePage` (false) sets
        /// `Args.Cancel` to true, which reports the failure back to the control that raised the
        /// request.
        /// </summary>
        private void SaveReferenceNumbersCommandExecuted(ReferenznummernBig.SaveDataRequestedEventArgs Args)
        {
            if (Args.Entry.ID == 0)
                Parent.db.Referenznummern.Add(Args.Entry);
            Args.Cancel = !Parent.SavePage();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Die Personendaten von der aktuell behandelten Person
        /// </summary>
        public TeilnehmerInfos TnInfos { get => GetValue<TeilnehmerInfos>(); set => SetValue(value); }

        public SprachkenntnisseViewModel Sprachkenntnisse { get => GetValue<SprachkenntnisseViewModel>(); set => SetValue(value); }
        #endregion

        #region BAMF-Data
        /// <summary>
        /// All dependent properties read through `Schulisch` and keep no copies, so swapping the
        /// record is only visible once each of them is raised here.
        /// </summary>
        public Schuldaten Schulisch
        {
            get => GetValue<Schuldaten>();
            set
            {
                SetValue(value);
                RaisePropertiesChanged(nameof(IsErstverfahren), nameof(IsWiederholerverfahren), nameof(ErstverfahrenVisibility), nameof(WiederholerverfahrenVisibility), nameof(AnmeldedatumResolved), nameof(Schulpflicht), nameof(TnBerechtigung), nameof(Kostenbeitragstyp), nameof(Kinderbeaufsichtigung), nameof(Einschränkungen), nameof(BamfAnmeldedatum), nameof(BamfAnmeldedatumWdh));
            }
        }
        /// <summary>
        /// Reads false while `Schulisch` is null. The setter writes only for true: setting false
        /// leaves `BamfVerfahren` as it is, so the procedure changes only when the other flag is
        /// set true. A true value with a null `Schulisch` throws.
        /// </summary>
        public bool IsErstverfahren
        {
            get => Schulisch != null && Schulisch.BamfVerfahren == (byte)BamfVerfahrensarten.Erstverfahren;
            set
            {
                if (value)
                    Schulisch.BamfVerfahren = (byte)BamfVerfahrensarten.Erstverfahren;
                RaisePropertiesChanged(nameof(IsErstverfahren), nameof(ErstverfahrenVisibility));
            }
        }
        /// <summary>
        /// Also raises `AnmeldedatumResolved`, because that property takes its date from a
        /// different field depending on this flag.
        /// </summary>
        public bool IsWiederholerverfahren
        {
            get => Schulisch != null && Schulisch.BamfVerfahren == (byte)BamfVerfahrensarten.Wiederholerverfahren;
            set
            {
                if (value)
                    Schulisch.BamfVerfahren = (byte)BamfVerfahrensarten.Wiederholerverfahren;
                RaisePropertiesChanged(nameof(IsWiederholerverfahren), nameof(WiederholerverfahrenVisibility), nameof(AnmeldedatumResolved));
            }
        }
        public Visibility ErstverfahrenVisibility => IsErstverfahren.ToVisibility();
        public Visibility WiederholerverfahrenVisibility => IsWiederholerverfahren.ToVisibility();


        public SchuldatenBase AktiveSchule { get => GetValue<SchuldatenBase>(); set => SetValue(value); }

        public BerufsdatenAusbildungen AktiveAusbildung { get => GetValue<BerufsdatenAusbildungen>(); set => SetValue(value); }

        public Teilnehmer Teilnehmer { get => GetValue<Teilnehmer>(); set => SetValue(value); }

        public int? KostenträgerID { get => GetValue<int?>(); set => SetValue(value); }

        /// <summary>
        /// Gibt den Anmeldedatum-Wert der entsprechenden "BamfAnmeldedatum" oder "BamfAnmeldedatumWdh" zurück.
        /// </summary>
        public DateTime? AnmeldedatumResolved
        {
            // Picks the date field from the procedure. For example, `BamfVerfahren` 2 reads
            // `BamfAnmeldedatumWdh`, while 1 or an unset 0 reads `BamfAnmeldedatum`.
            get => IsWiederholerverfahren ? BamfAnmeldedatumWdh : BamfAnmeldedatum;
            // Writes to the same field the getter would read, so a value entered here always reads
            // back. The target setter already raises `AnmeldedatumResolved`, and it is raised once
            // more here.
            set
            {
                if (IsWiederholerverfahren)
                    BamfAnmeldedatumWdh = value;
                else
                    BamfAnmeldedatum = value;
                RaisePropertyChanged(nameof(AnmeldedatumResolved));
            }
        }

        /// <summary>
        /// Datum der Anmeldung im BAMF-System (Wiederholerverfahren)
        /// </summary>
        public DateTime? BamfAnmeldedatumWdh { get => Schulisch?.BamfAnmeldedatumWdh; set { Schulisch.BamfAnmeldedatumWdh = value; RaisePropertiesChanged(nameof(BamfAnmeldedatumWdh), nameof(AnmeldedatumResolved)); } }

        /// <summary>
        /// Datum der Anmeldung im BAMF-System
        /// </summary>
        public DateTime? BamfAnmeldedatum { get => Schulisch?.BamfAnmeldedatum; set { Schulisch.BamfAnmeldedatum = value; RaisePropertiesChanged(nameof(BamfAnmeldedatum), nameof(AnmeldedatumResolved)); } }

        /// <summary>
        /// Definiert die aktive Schulpflicht
        /// </summary>
        public SchulpflichtEnum? Schulpflicht { get => (SchulpflichtEnum?)Schulisch?.Schulpflicht; set { Schulisch.Schulpflicht = (int?)value; RaisePropertyChanged(nameof(Schulpflicht)); } }

        /// <summary>
        /// Casts the stored int to the enum and back. It reads null while `Schulisch` is null, and
        /// the setter needs `Schulisch` to be set.
        /// </summary>
        public BamfTeilnahmeberechtigungen? TnBerechtigung { get => (BamfTeilnahmeberechtigungen?)Schulisch?.TnTyp; set { Schulisch.TnTyp = (int?)value; RaisePropertyChanged(nameof(TnBerechtigung)); } }

        public BamfKostenbeitragstypen? Kostenbeitragstyp { get => (BamfKostenbeitragstypen?)Schulisch?.KbTyp; set { Schulisch.KbTyp = (int?)value; RaisePropertyChanged(nameof(Kostenbeitragstyp)); } }

        public bool? Kinderbeaufsichtigung { get => Schulisch?.AngabeKibe; set { Schulisch.AngabeKibe = value; RaisePropertyChanged(nameof(Kinderbeaufsichtigung)); } }

        /// <summary>
        /// Each read deserializes a new object from the stored JSON and registers
        /// `EinschränkungenChanged` on it. Edits made inside that object go through the callback;
        /// assigning a whole object goes through the setter, which serializes it.
        /// </summary>
        public BamfEinschränkung Einschränkungen
        {
            get => AddCallback(GetEinschränkungen(Schulisch?.AngabeEinschränkung));
            set { Schulisch.AngabeEinschränkung = GetEinschränkungen(value); RaisePropertyChanged(nameof(Einschränkungen)); }
        }
        /// <summary>
        /// Checks the time-of-day entries after an edit. For example, ganztägig with vormittags
        /// gives a count of 2 and fails the first rule; vormittags, nachmittags and abends give a
        /// count of 3 and fail the second. Ganztägig with two others fails both rules and shows
        /// both messages.
        /// </summary>
        private void EinschränkungenChanged(BamfEinschränkung value, BamfEinschränkungEintrag einträge, BamfZeitlicheEinschränkungen[] oldValues)
        {
            bool valid = true;
            //Erst checken ob valid
            if (einträge.Contains(BamfZeitlicheEinschränkungen.ganztägig) && einträge.Count > 1)
            {
                valid = false;
                Msg.Show("BAMF-Schnittstelle", "Fehlerhafte Angabe", "Bei der zeitlichen Einschränkung darf die Ausprägung \"ganztägig\" nicht mit anderen kombiniert werden.<br/><br/>Korrigieren Sie die Auswahl.", MsgButtons.OK, MsgIcons.Warning);
            }
            if (einträge.Count > 2)
            {
                valid = false;
                Msg.Show("BAMF-Schnittstelle", "Fehlerhafte Angabe", "Bei der zeitlichen Einschränkung dürfen nur zwei Ausprägungen aktiviert sein. Wenn die Einschränkung \"vormittags\", \"nachmittags\" und \"abends\" vorliegt, wählen Sie einfach \"ganztägig\" aus.<br/><br/>Korrigieren Sie die Auswahl.", MsgButtons.OK, MsgIcons.Warning);
            }

            //Dann action
            if (valid)
                Schulisch.AngabeEinschränkung = GetEinschränkungen(value);
            else
            {
                // Detaches this handler from `value` before its entries are rewritten with the old
                // values.
                RemoveCallback(value);
                einträge.Clear();
                oldValues.ForEach(einträge.Add);
                // Makes the binding read the getter again, which deserializes the stored JSON.
                // That text was not updated by the rejected edit, so the view shows the last
                // accepted state.
                RaisePropertyChanged(nameof(Einschränkungen));
            }
        }
        internal static string GetEinschränkungen(BamfEinschränkung value)
        {
            // Uses `System.Text.Json` with its default options; the whole object, not just the
            // entries, becomes the stored text.
            return JsonSerializer.Serialize(value);
        }
        internal static BamfEinschränkung GetEinschränkungen(string SerializedText)
        {
            // Null or empty text yields a default object listing all seven weekdays, Montag to
            // Sonntag.
            if (string.IsNullOrEmpty(SerializedText)) return new([BamfWochentage.Montag, BamfWochentage.Dienstag, BamfWochentage.Mittwoch, BamfWochentage.Donnerstag, BamfWochentage.Freitag, BamfWochentage.Samstag, BamfWochentage.Sonntag]);
            return JsonSerializer.Deserialize<BamfEinschränkung>(SerializedText);
        }
        /// <summary>
        /// `SetChangedCallback` returns the object it was called on, so the getter can return the
        /// result directly.
        /// </summary>
        private BamfEinschränkung AddCallback(BamfEinschränkung obj) => obj.SetChangedCallback(EinschränkungenChanged);
        private void RemoveCallback(BamfEinschränkung obj) => obj.SetChangedCallback(null);
        #endregion
    }

    /// <summary>
    /// Schuldaten.BamfVerfahren: the BAMF procedure of a registration (0 while none is set), numbered as
    /// BamfDatentypen numbers the two registrations (AnmeldungErstverfahren 1, AnmeldungWiederholverfahren 2).
    /// </summary>
    public enum BamfVerfahrensarten : byte
    {
        Erstverfahren = 1,
        Wiederholerverfahren = 2,
    }
}
