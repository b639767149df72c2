/*
 * Backs the page for BAMF course and LiD reports: it holds the selected Auftrag, its transactions
 * and participants, the busy indicator, the page notes and the report menu. UpdateMenuItems
 * rebuilds the notes and menu for the current Mode and then picks a menu entry. Setting
 * SelectedItem starts TransformAsync to refresh the page for that entry. EvaluateAbschnitte
 * derives the current, updatable, previous and future course sections from Abschnitte and
 * Abschnittsstufen, which it expects to hold matching entries at the same index.
 */
using Version = System.Version;
#region Usings

using DevExpress.Mvvm;
using Raldero.bamf.inge;
using Raldero.bamf.inge.JSON.AH;
using Raldero.Components;
using Raldero.Components.Extensions;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Raldero.Types.Events;
using Priletra.life.Classes;
using Priletra.life.Classes.Inge.Meldewesen.Quartalsmelden;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Priletra.life.Pages;
using Priletra.life.Pages.Auftragsbearbeitung.InGe.Meldungen;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Serialization;
using System.Xml.XPath;

#endregion

namespace Priletra.life;

public partial class KursmeldungenPageViewModel : NavigationViewModelBase
{
    #region Ctor

    #region Version

    /// <summary>
    /// Kept as Version objects so comparisons go by numeric component, e.g. 2.10.0 ranks above
    /// 2.3.0, which a string comparison would get wrong.
    /// </summary>
    internal static readonly Version
        Version20 = new Version("2.0.0"),
        Version21 = new Version("2.1.0"),
        Version23 = new Version("2.3.0");

    #endregion

    #region Kursarten

    private readonly BamfKursarten[]
        KursartenMin10Tn =
        {
            BamfKursarten.Sprachkurs,
            BamfKursarten.Kompaktkurs
        },
        KursartenMin14Tn =
        {
            BamfKursarten.IntegrationskursMitAlphabetisierung,
            BamfKursarten.Gesellschaftsorientierungskurs,
            BamfKursarten.Kinderbetreuungskurs,
            BamfKursarten.AllgemeinerIntegrationskurs
        };

    private static readonly BamfKursarten[] KompAsKursarten =
    {
        BamfKursarten.AllgemeinerIntegrationskurs,
        BamfKursarten.IntegrationskursMitAlphabetisierung,
        BamfKursarten.Intensivkurs,
        BamfKursarten.Gesellschaftsorientierungskurs
    };

    #endregion

    private string AuftragNavLink;

    /// <summary>
    /// Placeholder {0} takes the client id and {1} the Auftrag ID; with no Auftrag, string.Format
    /// fills {1} with an empty string.
    /// </summary>
    private const string
        AuftragNavLinkTemplate = "priletra://app.priletra.life/Auftrag/m{0}/a{1}?titel=Auftragsstammdaten&param1b=False",
        ClientNavLink = "priletra://app.priletra.life/Mandanteneinstellungen";

    /// <summary>
    /// Identifier of the menu entry to restore after the menu is rebuilt; the Auftrag setter resets
    /// it when a different Auftrag is loaded.
    /// </summary>
    internal string LastSelectedIdentifier;

    public KursmeldungenPage Parent;

    public int AuftragID;


    /// <summary>
    /// Read from AuftragContainer on every access, so it follows the active Auftrag type without
    /// being stored: "LiD" gives LiD, every other code gives Kurs.
    /// </summary>
    internal BamfMeldungenPageMode Mode =>
        AuftragContainer.AktivAuftragTypKürzel == "LiD"
            ? BamfMeldungenPageMode.LiD
            : BamfMeldungenPageMode.Kurs;

    private string PersonNavLink(int PersonId) =>
        $"priletra://app.priletra.life/Teilnehmer_Stammdaten/m{Identity.IdentityManager.ClientId}/p{PersonId}?titel=Stammdaten";

    private void UpdateAuftragNavLink() =>
        AuftragNavLink = string.Format(AuftragNavLinkTemplate, Identity.IdentityManager.ClientId, Auftrag?.ID);

    /// <summary>
    /// The setter also raises ShowSupportOptionsVisibility because that property is derived from
    /// this one and has no storage of its own.
    /// </summary>
    public bool ShowSupportOptions
    {
        get => GetValue<bool>();

        set
        {
            SetValue(value);
            RaisePropertiesChanged(nameof(ShowSupportOptionsVisibility));
        }
    }

    public Visibility
        ShowSupportOptionsVisibility => ShowSupportOptions.ToVisibility();

    /// <summary>
    /// Notes are cleared and the test-environment warning added before the mode-specific builders
    /// run, so that warning always sits first. The selection is evaluated last, so it sees the
    /// finished menu. An unknown mode throws.
    /// </summary>
    internal void UpdateMenuItems()
    {
        Notes.Clear();
        AddTestNote();
        switch (Mode)
        {
            case BamfMeldungenPageMode.Kurs:
                UpdateMenuItemsKurs();
                break;

            case BamfMeldungenPageMode.LiD:
                UpdateMenuItemsLid();
                break;

            default:
                throw new ArgumentException("Mode not implemented", nameof(Mode));
        }

        EvaluateSelectedItem();
    }

    /// <summary>
    /// The warning links to the client settings page through ClientNavLink, so the user can switch
    /// the test environment off from there.
    /// </summary>
    private void AddTestNote()
    {
        if (App.ClientDbSettings.EnableBamfTestEnvironment)
        {
            Notes.Add(KursNoteTypes.Warning,
                "Testumgebung aktiviert",
                "Sie haben zurzeit die Testumgebung beim aktuellen Mandanten aktiviert. Dies sollte ein Testmandant sein. Alle Meldungen erfolgen ausschließlich an die Testserver des BAMF. Es dürfen keine produktiven Daten übermittelt werden.",
                true, "Mandanteneinstellungen öffnen", MainCommands.NavigateLinkCommand, ClientNavLink);
        }
    }

    /// <summary>
    /// Does nothing when Abschnitte is empty. It indexes Abschnitte with positions found in
    /// Abschnittsstufen, so the two arrays must line up.
    /// </summary>
    private void EvaluateAbschnitte()
    {
        if (Abschnitte.Any())
        {
            // Kursabschnittsaktualiserung bestimmen
            AktualisierbareAbschnittsstufe = Abschnittsstufen.LastOrDefault(x =>
                x.Zeitraum.Von.Value <= DateTime.Now.Date && IstZugelassen(x.BamfZulassungsstatus));

            AktuelleAbschnittsstufe = Abschnittsstufen.FirstOrDefault(x =>
                x.Zeitraum.Von.Value <= DateTime.Now.Date && !IstZugelassen(x.BamfZulassungsstatus));

            BeginnAbschnitt = Abschnitte.First();

            // If the selected menu item points at the updatable stage, that stage's section
            // becomes the current section; otherwise the first unapproved started stage's section
            // does.
            if (AktualisierbareAbschnittsstufe != null)
            {
                IsAbschnittsaktualisierung = true;

                if (AktualisierbareAbschnittsstufe.ID == SelectedItem?.Abschnitt?.ID)
                {
                    AktufenveRixbschnitt = Abschnitte[Array.IndexOf(Abschnittsstufen, AktualisierbareAbschnittsstufe)];
                }
                else if (AktuelleAbschnittsstufe != null)
                {
                    AktufenveRixbschnitt = Abschnitte[Array.IndexOf(Abschnittsstufen, AktuelleAbschnittsstufe)];
                }
            }
            else if (AktuelleAbschnittsstufe != null)
            {
                AktufenveRixbschnitt = Abschnitte[Array.IndexOf(Abschnittsstufen, AktuelleAbschnittsstufe)];
            }

            // This overrides the current stage as well, so the previous and future lists below are
            // computed around the selected updatable stage.
            if (AktualisierbareAbschnittsstufe != null &&
                AktualisierbareAbschnittsstufe.ID == SelectedItem?.Abschnitt?.ID)
            {
                AktuelleAbschnittsstufe = AktualisierbareAbschnittsstufe;
                AktufenveRixbschnitt = Abschnitte[Array.IndexOf(Abschnittsstufen, AktuelleAbschnittsstufe)];
            }

            if (AktuelleAbschnittsstufe != null)
            {
                // Previous stages are only filled outside course reports and course-plan entry,
                // and only when the current section is not the first one.
                if (!IsKursmeldung && !IsKursplanErfassen && BeginnAbschnitt != AktufenveRixbschnitt)
                {
                    VorherigeAbschnittsstufe =
                        Abschnittsstufen[Array.IndexOf(Abschnittsstufen, AktuelleAbschnittsstufe) - 1];

                    VorherigeAbschnittsstufen = Abschnittsstufen.Take(
                        Array.IndexOf(Abschnittsstufen, SelectedItem?.Abschnitt ?? AktuelleAbschnittsstufe)).ToArray();
                }
                else
                {
                    VorherigeAbschnittsstufe = null;
                    VorherigeAbschnittsstufen = Array.Empty<AuftraegeStufen>();
                }
            }

            if (AktufenveRixbschnitt != null)
            {
                // Future sections start after the current section, while future stages start at
                // the selected or current stage itself, because Skip receives that stage's own
                // index.
                ZukünftigeAbschnitte = Abschnitte.Skip(Array.IndexOf(Abschnitte, AktufenveRixbschnitt) + 1).ToArray();
                ZukünftigeAbschnitteStufen = Abschnittsstufen.Skip(
                    Array.IndexOf(Abschnittsstufen, SelectedItem?.Abschnitt ?? AktuelleAbschnittsstufe)).ToArray();
            }

            if (SelectedItem != null)
            {
                SelektierteAbschnittstufe = SelectedItem?.Abschnitt;

                if (SelektierteAbschnittstufe != null)
                {
                    SelektierterAbschnitt = Abschnitte[Array.IndexOf(Abschnittsstufen, SelektierteAbschnittstufe)];
                }
            }
        }
    }

    /// <summary>
    /// Runs through the current thread's dispatcher at Background priority, and Invoke waits until
    /// it has run. A previous selection that still exists in the menu is kept.
    /// </summary>
    private void EvaluateSelectedItem()
    {
        Dispatcher.CurrentDispatcher.Invoke(() =>
        {
            if (LastSelectedIdentifier == null || !MenuItems.Any(i => i.Identifier == LastSelectedIdentifier))
            {
                // Fallback order: open KursplanNew, open KursplanUpdate, any KursabschnittNew, any
                // KursabschnittUpdate, open LidNew, any LidTn, otherwise the first entry, or null
                // if the menu is empty.
                if (MenuItems.Any(i => i.Action == BamfActionTypes.KursplanNew && !i.IsDone))
                {
                    SelectedItem = MenuItems.First(i => i.Action == BamfActionTypes.KursplanNew && !i.IsDone);
                }
                else if (MenuItems.Any(i => i.Action == BamfActionTypes.KursplanUpdate && !i.IsDone))
                {
                    SelectedItem = MenuItems.First(i => i.Action == BamfActionTypes.KursplanUpdate && !i.IsDone);
                }
                else if (MenuItems.Any(i => i.Action == BamfActionTypes.KursabschnittNew))
                {
                    SelectedItem = MenuItems.First(i => i.Action == BamfActionTypes.KursabschnittNew);
                }
                else if (MenuItems.Any(i => i.Action == BamfActionTypes.KursabschnittUpdate))
                {
                    SelectedItem = MenuItems.First(i => i.Action == BamfActionTypes.KursabschnittUpdate);
                }
                else if (MenuItems.Any(i => i.Action == BamfActionTypes.LidNew && !i.IsDone))
                {
                    SelectedItem = MenuItems.First(i => i.Action == BamfActionTypes.LidNew && !i.IsDone);
                }
                else if (MenuItems.Any(i => i.Action == BamfActionTypes.LidTn))
                {
                    SelectedItem = MenuItems.First(i => i.Action == BamfActionTypes.LidTn);
                }
                else
                {
                    SelectedItem = MenuItems.FirstOrDefault();
                }
            }
            else
            {
                SelectedItem = MenuItems.First(i => i.Identifier == LastSelectedIdentifier);
            }
        }, DispatcherPriority.Background);
    }

    #endregion

    #region Props

    public KursNotesCollection Notes { get; }

    public Visibility NotesVisibility => Notes.Any().ToVisibility();

    public Visibility
        AbrechnungVisibility =>
        (Notes.Any() && IsAbschnittEnde && !IsAbschnittAusgelassen).ToVisibility();

    /// <summary>
    /// The wait cursor is set before SetValue, because the change callback starts page work. The
    /// cursor is reset through a Background-priority dispatcher call, so it stays until pending
    /// higher-priority work has run.
    /// </summary>
    public BamfMenuItemViewModel SelectedItem
    {
        get => GetValue<BamfMenuItemViewModel>();

        set
        {
            Mouse.OverrideCursor = Cursors.Wait;
            SetValue(value, OnSelectedItemChanged);
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                Mouse.OverrideCursor = null;
            }), DispatcherPriority.Background);
        }
    }

    public bool IsMenuVisible
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public ObservableCollection<BamfMenuItemViewModel> MenuItems
    {
        get => GetValue<ObservableCollection<BamfMenuItemViewModel>>();
        set => SetValue(value);
    }

    #endregion

    #region Obsolet

    private INavigationService NavigationService => this.GetService<INavigationService>();

    /// <summary>
    /// A null selection does nothing. Otherwise TransformAsync is started and WPF is asked to
    /// re-query the CanExecute state of its commands, since those may depend on the new entry.
    /// </summary>
    private void OnSelectedItemChanged()
    {
        if (SelectedItem != null)
        {
            TransformAsync();
            CommandManager.InvalidateRequerySuggested();
        }
    }

    #endregion

    #region Auftrag

    /// <summary>
    /// The remembered menu selection is cleared only when both the old and new Auftrag are non-null
    /// and their IDs differ. Parent must be set before this setter runs, because it calls
    /// Parent.UpdateReadonlyReasons.
    /// </summary>
    public Auftraege Auftrag
    {
        get => _Auftrag;

        set
        {
            if (value != null
             && Auftrag != null
             && value.ID != Auftrag.ID)
            {
                LastSelectedIdentifier = null;
            }

            _Auftrag = value;

            UpdateAuftragNavLink();

            Parent.UpdateReadonlyReasons();

            RaisePropertyChanged(nameof(Auftrag));
            // TeilnahmeFahrtkostenmodell is derived from Auftrag, so it is raised here as well.
            RaisePropertyChanged(nameof(TeilnahmeFahrtkostenmodell));
        }
    }

    /// <summary>
    /// Stored on InGeDaten as a nullable int. The setter needs both Auftrag and InGeDaten to be
    /// non-null.
    /// </summary>
    public BamfZulassungsstatus? KursZulassungsstatus
    {
        get => (BamfZulassungsstatus?)Auftrag?.InGeDaten?.BamfZulassungsstatus;

        set
        {
            Auftrag.InGeDaten.BamfZulassungsstatus = (int?)value;
            RaisePropertiesChanged(nameof(KursZulassungsstatus));
        }
    }

    public ObservableCollection<Transaktionen> Transaktionen
    {
        get => _Transaktionen;

        set
        {
            _Transaktionen = value;
            RaisePropertyChanged(nameof(Transaktionen));
        }
    }

    /// <summary>
    /// Raises no change notification, unlike Teilnehmer, so bindings to it do not refresh on
    /// reassignment.
    /// </summary>
    public List<BamfTransaktionenTnViewModel> TeilnehmerGesamt
    {
        get => _TeilnehmerGesamt;

        set => _TeilnehmerGesamt = value;
    }

    public IEnumerable<BamfTransaktionenTnViewModel> Teilnehmer
    {
        get => _Teilnehmer;

        // Both counts are computed from Teilnehmer, so they are raised together with it.
        set
        {
            _Teilnehmer = value;
            RaisePropertyChanged(nameof(Teilnehmer));
            RaisePropertyChanged(nameof(TnCount));
            RaisePropertyChanged(nameof(BamfTnCount));
        }
    }

    public ObservableCollection<BamfTransaktionenTnViewModel> SelectedTn
    {
        get => GetValue<ObservableCollection<BamfTransaktionenTnViewModel>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Counts only participants whose Anmelden flag is set, and it enumerates Teilnehmer again on
    /// every read.
    /// </summary>
    public int BamfTnCount => Teilnehmer.Count(x => x.Anmelden);

    public int TnCount => Teilnehmer.Count();

    /// <summary>
    /// Gives "Ja" or "Nein" when the flag has a value, and "unbekannt" when Auftrag, InGeDaten or
    /// the flag is null.
    /// </summary>
    public string TeilnahmeFahrtkostenmodell
    {
        get => Auftrag is { InGeDaten: { TeilnahmeFahrtkostenmodell: { } TeilnahmeFahrtkostenmodell } }
            ? TeilnahmeFahrtkostenmodell ? "Ja" : "Nein"
            : "unbekannt";
    }

    private Auftraege _Auftrag;

    private ObservableCollection<Transaktionen> _Transaktionen;

    private List<BamfTransaktionenTnViewModel> _TeilnehmerGesamt;

    private IEnumerable<BamfTransaktionenTnViewModel> _Teilnehmer;

    private const int ÄnderungsfristTage = 14;

    /// <summary>
    /// Kept as decimals so comparisons against these bounds, 1.95 to 15, stay exact.
    /// </summary>
    private static readonly decimal ErstattungssatzMin = 1.95M,
        ErstattungssatzMax = 15M;

    public BamfKursplanNachträglicheErfassungGründe NachträglicheErfassungGrund
    {
        get => GetValue<BamfKursplanNachträglicheErfassungGründe>();

        set => SetValue(value);
    }

    private readonly BamfZulassungsstatus[] ZugelassenStatus =
    {
        BamfZulassungsstatus.AlsUnterrichtsstundeZugelassen,
        BamfZulassungsstatus.AlsIntensivintegrationskursZugelassen
    };

    public bool IsNachträglicheErfassung { get; set; }

    /// <summary>
    /// A plain auto-property; after changing it, call KursortkennungenChanged to refresh bindings.
    /// </summary>
    public Dictionary<int, string> Kursortkennungen { get; set; }

    internal void KursortkennungenChanged()
    {
        RaisePropertyChanged(nameof(Kursortkennungen));
    }

    [DontShowInReport]
    [Browsable(false)]
    [XmlIgnore]
    public bool IsBusy
    {
        get => _IsBusy;
        // Also raises IsNotBusy and BusyVisibility, which are derived from this field.
        set
        {
            _IsBusy = value;

            RaisePropertyChanged(nameof(IsBusy));
            RaisePropertyChanged(nameof(IsNotBusy));
            RaisePropertyChanged(nameof(BusyVisibility));
        }
    }

    [DontShowInReport]
    [Browsable(false)]
    [XmlIgnore]
    public bool IsNotBusy => !IsBusy;

    [DontShowInReport]
    [Browsable(false)]
    [XmlIgnore]
    public Visibility BusyVisibility => _IsBusy.ToVisibility();

    [DontShowInReport]
    [Browsable(false)]
    [XmlIgnore]
    public string BusyContent
    {
        get => _BusyContent;
        set
        {
            _BusyContent = value;
            RaisePropertyChanged(nameof(BusyContent));
        }
    }

    // Zugang
    public string Username { get; set; }
    public string Password { get; set; }

    // Kursportal
    public string Trägerkennung
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Kurskennung
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Kursortkennung
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public Bankverbindungen[] Bankverbindungen { get; set; }

    private bool _IsBusy;
    private string _BusyContent;

    #endregion

    #region Methods

    /// <summary>
    /// The content is set before IsBusy, so the indicator shows the new text as soon as it appears.
    /// The cursor changes only when the caller asks for it.
    /// </summary>
    public void SetBusy(string BusyContent, bool SetMouseWaitCursor = false)
    {
        if (SetMouseWaitCursor)
        {
            Mouse.OverrideCursor = Cursors.Wait;
        }

        this.BusyContent = BusyContent;

        IsBusy = true;
    }

    /// <summary>
    /// Leaves BusyContent as it is. The cursor is reset only on request, so a caller that set it in
    /// SetBusy should pass true here.
    /// </summary>
    public void ClearBusy(bool ClearMouseWaitCursor = false)
    {
        if (ClearMouseWaitCursor)
        {
            Mouse.OverrideCursor = null;
        }

        IsBusy = false;
    }

    #endregion
}
