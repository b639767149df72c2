/*
 * A WPF wizard window that creates a new order (Auftraege), or completes one handed in through
 * Auftrag, inside its own data context. On load it fills the reference-number list and the branch
 * list. It then either creates an order with default settings or jumps ahead for an order that
 * already has a type or exactly one Emaw number. As the user moves between pages, the
 * page-changing handler rewrites the order's type, InGe/Emaw data, titles, legal basis and BAMF
 * debtor, based on the page being left and the page being entered. Finish checks the type, creates
 * the needed fields, saves through a retry dialog, sets the standard attendance keys and opens the
 * edit page. The window, its view model and the handlers share one Auftrag and one db for the
 * wizard's whole lifetime.
 */
using Microsoft.EntityFrameworkCore;
using Ql;
using DevExpress.Mvvm.Native;
using Raldero.bamf.inge;
using Raldero.Components.Dialogs;
using Raldero.Components.Windows;
using Raldero.Components.Wizard;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Ql.Menu;
using Ql.Logging;
using Ql.UnitOfWork;
using Priletra.life.Aw;
using Priletra.life.Content.Auftrag.InGe.ViewModels;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Infrastructure.IViewModels;
using Priletra.life.Managers;
using Priletra.life.Managers.Auftrag;
using Priletra.life.Resources;
using Raldero.Types.Enums;
using seltania.controlsWPF.ValueConverter;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.ComponentModel;

namespace Priletra.life;

/// <summary>
/// Interaktionslogik für NeuerAuftragWizardWindow.xaml
/// </summary>
public partial class NeuerAuftragWizardWindow : ThemedWindow
{
    /// <summary>
    /// The order the wizard edits. A caller may set it before the window loads; otherwise the
    /// Loaded handler creates and tracks a new one, so every later handler treats it as non-null.
    /// </summary>
    public Auftraege? Auftrag;
    /// <summary>
    /// When true, SaveData skips SaveChanges and the filter notifications, and Finish neither opens
    /// the edit page nor passes the order's ID alone: it hands the unsaved order object to the
    /// attendance-key setup.
    /// </summary>
    internal bool DontSave;

    /// <summary>
    /// Taken from the window resource "ViewModel" in the constructor, so XAML bindings and this
    /// code-behind work on the same instance.
    /// </summary>
    readonly NeuerAuftragWizardViewModel ViewModel;

    /// <summary>
    /// One context per wizard window. Every lookup, the new order and its child rows are tracked
    /// here, so SaveData writes them in a single SaveChanges call.
    /// </summary>
    public QlDataContext db = ConnectionManager.NewDataContext();
    /// <summary>
    /// The global-event subscription made here is removed again in WizardWindow_Closed, so
    /// MainModule stops calling into the window once it is closed.
    /// </summary>
    public NeuerAuftragWizardWindow()
    {
        this.InitializeComponent();
        this.Owner = MainModule.GetMainWindow();
        MainModule.GlobalEvent += GlobalEventExecuted;
        this.Loaded += NeuerAuftragWizardWindow_Loaded;
        this.Closing += WizardWindow_Closing;
        this.Closed += WizardWindow_Closed;

        CommandButtonVZkein.Click += CommandButtonVZkein_Click;
        VzPage.Selected += ManuellPage_Selected;
        VerfahrenszweigeListbox.SelectionChanged += VerfahrenszweigeListbox_SelectionChanged;
        AuftragTypPage.Selecting += AuftragTypPage_Selecting;
        wizard.Finish += Wizard_Finish;
        wizard.SelectedPageChanging += Wizard_SelectedPageChanging;

        // get view model 
        ViewModel = (NeuerAuftragWizardViewModel)FindResource("ViewModel");
        // Back reference that lets the view model reach this window.
        ViewModel.WizardWindow = this;

        Log.Info("Auftrag-Assistent wird aufgerufen");
    }

    /// <summary>
    /// Returns a fresh instance on each call, with Emaw inactive and both auto-send flags on. It is
    /// used for new orders and whenever a non-BAMF order kind is chosen.
    /// </summary>
    private AuftraegeEmawDaten CreateDefaultEmawDataObject()
        => new AuftraegeEmawDaten { EmawAktiv = false, AutoSendAW = true, AutoSendFZ = true };

    private void NeuerAuftragWizardWindow_Loaded(object? sender, RoutedEventArgs e)
    {
        // Sorted by Nummer. The same array feeds the list box and the preselection lookups below,
        // so a preselected item is an element of ItemsSource.
        var vectors = db.Verfahrenszweige.OrderBy(v => v.Nummer).ToArray();

        // Keeps reference-number kinds that are global (MandantID null) or belong to the current
        // client, are meant for orders or firms, and are not deleted. ToArray runs that query
        // first; each kind then costs its own SingleOrDefault query for the active client's
        // number, which throws if a kind has two undeleted numbers. Kinds with no number are
        // dropped before they are wrapped as view models.
        ViewModel.MandantReferenznummern = db.Referenznummerarten
                        .Where(art => (art.MandantID == null || art.MandantID == IdentityManager.ClientId) && ((art.IstAuftrag || art.IstFirma) && art.TechDaten.Geloescht == false))
                        .ToArray()
                        .Select(x => db.Referenznummern
                            .SingleOrDefault(y => y.ArtID == x.ID && y.FirmaID == MainModule.ActMandant!.ID && !y.TechDaten.Geloescht)
                        ).Where(x => x != null)
                        .Select(x => new ReferenznummerViewModel(x, RefNumOwnerType.AktMandant))
                        .ToObservableCollection();
        ViewModel.InitReferenznummern();

        VerfahrenszweigeListbox.ItemsSource = vectors;

        // Set only when the order already has a type. The jump to ManuellPage3 is then made at the
        // end, after the view model holds the order.
        bool SkipPages = false;

        // There are three start cases: no order, so create one; an order with a type, so preselect
        // branch and type and skip ahead; otherwise, with exactly one Emaw number, preselect that
        // branch and open the type page.
        if (Auftrag == null)
        {
            Auftrag = new()
            {
                MandantenID = IdentityManager.ClientId,
                Auftragsdatum = DateTime.Now.Date,
                VerwendetStufen = false,
            };
            // Adding the order to the context marks it for insert, so the later SaveChanges writes
            // it and its child objects.
            db.Auftraege.Add(Auftrag);

            // StandortId
            Auftrag.StandortID = MainModule.ActMandant!.Adressen
                .Where(x => x.IstHauptanschrift)
                .Select(x => x.ID)
                .FirstOrDefault()
                ;

            Auftrag.EmawDaten = CreateDefaultEmawDataObject();

            Auftrag.Konfig ??= new AuftraegeKonfig { ArtAWListe = (int)Auftragsart.Alle, FreezeAWList = true, FreezeAWListDay = 10, UseOwnDocPath = false,
                BeendigungsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
                VerbleibsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
            };

            // A new order starts with Emaw switched off. Choosing a branch in the list box
            // switches it on.
            Auftrag.Konfig.IsEmawActive = false;

            // Makes the context register the property and navigation values just assigned to the
            // tracked order.
            db.DetectChanges();
        }
        else if (Auftrag.TypID != null)
        {
            // Single throws when the stored TypID has no matching type. The exception is not
            // caught here.
            var Typ = db.AuftraegeTypen.Single(x => x.ID == Auftrag.TypID!.Value);

            VerfahrenszweigeListbox.SelectedItem = vectors.FirstOrDefault(Item => Item.Nummer == Typ.Verfahrenszweig);

            // Opens the type page first, so the type view model is in place before the selected
            // type is assigned to it.
            wizard.NavigationController.SetPage(AuftragTypPage);
            ViewModel.AuftragTypViewModel.SelectedItem = new AuftragstypViewModel(Typ);

            SkipPages = true;
        }
        else
        {
            if (Auftrag.EmawNummern.Count == 1)
            {
                VerfahrenszweigeListbox.SelectedItem = vectors.FirstOrDefault(Item => Item.Nummer == Auftrag.EmawNummern.First().VerfahrenszweigNummer)!;
                wizard.NavigationController.SetPage(AuftragTypPage);
            }
        }

        // After this line Konfig is non-null in all three start cases. Later handlers rely on that
        // when they write Konfig! directly.
        Auftrag.Konfig ??= new AuftraegeKonfig { ArtAWListe = (int)Auftragsart.Alle, FreezeAWList = true, FreezeAWListDay = 10, UseOwnDocPath = false,
            BeendigungsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
            VerbleibsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
        };

        ViewModel.NeuerAuftrag = Auftrag;

        if (SkipPages)
        {
            wizard.NavigationController.SetPage(ManuellPage3);
        }
    }

    private void CommandButtonVZkein_Click(object? sender, RoutedEventArgs e)
    {
        // Clearing the selection raises SelectionChanged, which then empties the order's
        // Verfahrenszweig and disables Next.
        VerfahrenszweigeListbox.SelectedItem = null;
    }

    private void ManuellPage_Selected(object? sender, WizardSelectedPageChangeEventArgs e)
    {
        // Next stays disabled until a branch is chosen.
        wizard.NextButtonEnabled = VerfahrenszweigeListbox.SelectedItem != null;
    }

    private void VerfahrenszweigeListbox_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        wizard.NextButtonEnabled = VerfahrenszweigeListbox.SelectedItem != null;
        var item = (Verfahrenszweige?)VerfahrenszweigeListbox.SelectedItem;

        // EmawDaten can be null here, because choosing a BAMF order kind sets it to null.
        Auftrag.EmawDaten ??= new();

        // With no branch, only Verfahrenszweig is emptied. EmawAktiv and Konfig.IsEmawActive keep
        // whatever values they had.
        if (item == null)
        {
            Auftrag!.EmawDaten.Verfahrenszweig = string.Empty;
            return;
        }

        // A chosen branch turns Emaw on in both places, the Emaw data and the Konfig, and sets
        // both auto-send flags.
        var emawDaten = Auftrag.EmawDaten;
        emawDaten.EmawAktiv = true;
        emawDaten.Verfahrenszweig = item.Nummer;
        emawDaten.AutoSendAW = true;
        emawDaten.AutoSendFZ = true;

        Auftrag.Konfig ??= new AuftraegeKonfig { ArtAWListe = (int)Auftragsart.Alle, FreezeAWList = true, FreezeAWListDay = 10, UseOwnDocPath = false,
            BeendigungsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
            VerbleibsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
        };

        Auftrag.Konfig.IsEmawActive = true;
    }

    private async void AuftragTypPage_Selecting(object? sender, WizardSelectedPageChangeEventArgs e)
    {
        var selected = (Verfahrenszweige?)VerfahrenszweigeListbox.SelectedItem;

        // Loads the order types for the chosen branch number, or with null when no branch is
        // selected. The handler is async void, so the code after the await runs once loading has
        // finished.
        await ViewModel.AuftragTypViewModel.LoadDataAsync(LoadEventMessage.DefaultSelfRequest(this, new AuftragTypSelectViewParameter(selected?.Nummer)));
        // When exactly one type fits, the choice is made automatically and the wizard is sent
        // straight on to ManuellPage3. With zero or several types, the user picks one.
        if (ViewModel.AuftragTypViewModel.Items.Count == 1)
        {
            ViewModel.AuftragTypViewModel.SelectedItem = ViewModel.AuftragTypViewModel.Items.First();
            e.NewSelectedPage = ManuellPage3;
        }
    }

    private void Wizard_Finish(object? sender, CancelEventArgs e)
    {
        // Any exception cancels the finish, which keeps the wizard open, and is logged and shown
        // to the user.
        try
        {
            if (Auftrag == null)
                throw new InvalidOperationException("Der Auftrag konnte nicht erstellt werden, weil der neue Auftrag fehlt. Kontaktieren Sie den Support.");

            // The first lookup uses TypID. The fallback uses the ID of the Typ navigation
            // property, which covers an order whose Typ was set while TypID was not yet updated.
            var Typ = Listings.Auftragstypen.SingleOrDefault(x => x.ID == Auftrag.TypID) // find selected type
                ?? Listings.Auftragstypen.SingleOrDefault(x => Auftrag.Typ != null && x.ID == Auftrag.Typ.ID);   // fallback

            // Only fails when both the lookup result and the order's Typ are null. A Typ missing
            // from Listings is accepted.
            if (Typ == null && Auftrag.Typ == null)
                throw new InvalidOperationException("Der Auftrag kann nicht erstellt werden, weil der Auftragstyp fehlt. Kontaktieren Sie den Support.");

            Log.Info("Auftrag-Assistent wird fertiggestellt: " + Auftrag.Anzeigename);

            // Only orders that have InGe data get the BAMF course-location and LiD feature fields
            // created for the client.
            if (Auftrag.InGeDaten != null)
            {
                MerkmaleManager.CheckOrCreateBamfKursortkennung(db, IdentityManager.ClientId);
                MerkmaleManager.CheckOrCreateBamfLidFelder(db, IdentityManager.ClientId);
            }
            // Compares the type's Kürzel, lower-cased, with the lower-cased name of the enum
            // member, so differences in letter case do not matter.
            if (Typ?.Kürzel.ToLower() == nameof(Auftragstyp.DeuFöV).ToLower())
            {
                MerkmaleManager.CheckOrCreateDeuFövFields(db, IdentityManager.ClientId);
            }

            // For BBF and LAVK types, services are frozen from day 10.
            if (Typ?.Kürzel.ToLower() == nameof(Auftragstyp.BBF).ToLower() || Typ?.Kürzel.ToLower() == nameof(Auftragstyp.LAVK).ToLower())
            {
                Auftrag.Konfig!.FreezeLeistungen = true;
                Auftrag.Konfig!.FreezeLeistungenDay = 10;
            }

            // Attendance keys are set only after a successful save, or after Ignore in SaveData's
            // error dialog. When DontSave is true, the order object itself is passed along,
            // because nothing has been written yet.
            if (SaveData())
            {
                Aw.Anwesenheiten.SetStandardAnwesenheitsschluessel(db, Auftrag.ID, Auftrag.TypID, DontSave ? Auftrag : null, Auftrag.InGeDaten != null);

                // A non-null DialogResult also lets WizardWindow_Closing allow the window to
                // close.
                DialogResult = true;

                if (!DontSave)
                {
                    // Loads the saved order by its ID and only then opens the edit page.
                    AuftragContainer.LoadAuftragThenAction(Auftrag.ID, () => MainModule.NavigateTo(typeof(AuftraegeBearbeitenPage), new object[] { false }, AuftraegeBearbeitenPage.GetTitle, false, null));
                        Log.Info($"Auftrag-Assistent fertiggestellt: Erfolgreich ID={Auftrag.ID}");
                }
                else
                    Log.Info($"Auftrag-Assistent fertiggestellt: Erfolgreich aber noch nicht in der Datenbank gespeichert.");

            }
            else
            {
                // Cancelling the finish keeps the wizard open, so the user can change the data and
                // try again.
                e.Cancel = true;
                Log.Info("Auftrag-Assistent abgebrochen: Probleme beim Speichern");
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Fehler beim Speichern des neuen Auftrags");
            e.Cancel = true;
            Msg.Show("Aufträge", Strings.SaveErrorMessageTitle, $"Es trat ein Fehler bei der Anlage des Auftrags auf:<br/><br/>{ex.Message}<br/><br/>Wenden Sie sich ggfs. an den Support.", MsgButtons.Ok, MsgIcons.Error, exception: ex);
        }
    }

    private bool SaveData()
    {
        // Each Retry runs the whole block again, including the stage clean-up and the
        // reference-number write. A dialog result that matches no case also loops again.
        while (true)
        {
            try
            {
                // quickfix: Stufen aus der DB löschen, wenn gar keine in der Liste auftauchen
                if (!Auftrag!.VerwendetStufen && Auftrag.Stufen.Count > 0)
                {
                    foreach (var item in Auftrag.Stufen.ToArray())
                    {
                        if (db.IsInContext(item))
                            db.Remove(item);
                    }
                    Auftrag.Stufen.Clear();
                }

                // Runs even when DontSave is true, so reference numbers are written into the
                // context in either case.
                ViewModel.WriteReferenznummern();

                if (!DontSave)
                {
                    db.SaveChanges();

                    // After a real save, the participant filter lists for locations and measures
                    // are told to refresh.
                    TeilnehmerFilter.TnFilterListe.Changed("StandortSet");
                    TeilnehmerFilter.TnFilterListe.Changed("MassnahmeSet");
                }

                return true;
            }
            catch (Exception ex)
            {
                switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex))
                {
                    // Ignore reports success although SaveChanges has failed. Cancel reports
                    // failure, and Wizard_Finish then keeps the wizard open.
                    case MsgResult.Ignore: return true;
                    case MsgResult.Cancel: return false;
                    case MsgResult.Retry: continue;
                }
            }
        }
    }

    private void WizardWindow_Closing(object? sender, CancelEventArgs e)
    {
        // Closing is blocked only while no result has been set and the Cancel button is disabled.
        // For example, DialogResult null with CancelButtonEnabled false cancels the close;
        // DialogResult true allows it.
        e.Cancel = DialogResult == null && wizard.CancelButtonEnabled == false;
    }

    private void WizardWindow_Closed(object? sender, EventArgs e)
    {
        MainModule.GlobalEvent -= GlobalEventExecuted;
        Log.Info("Auftrag-Assistent geschlossen!");
    }

    private void GlobalEventExecuted(MainModule.PossibleGlobalEvents Eventtype, ref bool ContinueNavigate, object? Parameter)
    {
        if (Eventtype == MainModule.PossibleGlobalEvents.DbContextMustDetectChanges)
        {
            // Locks on the shared context, so concurrent DetectChanges requests through this
            // handler do not run at the same time.
            lock (db)
            {
                db.DetectChanges();
            }
        }
    }

    private void Wizard_SelectedPageChanging(object? sender, WizardSelectedPageChangeEventArgs e)
    {
        // Only programmatic page changes rewrite the order. When the user navigates backward by
        // hand, only the legal basis is cleared.
        bool isReverseNavigation = e.SelectionFlags.HasFlag(WizardPageSelectionFlags.BackwardProgress);
        bool isCustomNavigation = e.SelectionFlags.HasFlag(WizardPageSelectionFlags.Programmatic);
        if (isCustomNavigation)
        {
            // Leaving ManuellPage4 commits the values edited in the order view model.
            if (e.OldSelectedPage == ManuellPage4 && ViewModel.Auftrag != null)
            {
                ViewModel.Auftrag.AcceptValues();
            }
            // Because && binds tighter than ||, the InGeData null check guards only the
            // BamfLidPage case. The other three pages commit without that check.
            if (e.OldSelectedPage == BamfKursartPage || e.OldSelectedPage == BamfSprachtestPage || e.OldSelectedPage == BamfDeuFövPage || e.OldSelectedPage == BamfLidPage && ViewModel.InGeData != null)
            {
                ViewModel.InGeData.AcceptValues();
            }
        }
        if (isCustomNavigation)
        {
            // Leaving either order-kind page clears the legal basis and the type. The destination
            // page then decides the order's kind.
            if (e.OldSelectedPage == AuftragsartPage || e.OldSelectedPage == AuftragsartBamfPage)
            {
                Auftrag!.GesetzlicheGrundlage = string.Empty;
                Auftrag.Typ = null;

                // BAMF destinations get fresh InGe data and no Emaw data. The type is looked up by
                // Kuerzel, and only the language-test page sets IsDtz.
                if (e.NewSelectedPage == BamfKursartPage || e.NewSelectedPage == BamfSprachtestPage || e.NewSelectedPage == BamfDeuFövPage || e.NewSelectedPage == BamfLidPage)
                {
                    ViewModel.StufenActionsVisibility = Visibility.Visible;
                    Auftrag.InGeDaten = new AuftraegeInGeDaten();
                    Auftrag.EmawDaten = null;
                    
                    if (e.NewSelectedPage == BamfKursartPage)
                    {
                        Auftrag.Typ = db.AuftraegeTypen.FirstOrDefault(x => x.InGeUnterstuetzung == true && x.Kuerzel == nameof(Auftragstyp.IntK));
                        Auftrag.InGeDaten.IsDtz = false;
                    }
                    else if (e.NewSelectedPage == BamfDeuFövPage)
                    {
                        Auftrag.Typ = db.AuftraegeTypen.FirstOrDefault(x => x.Kuerzel == nameof(Auftragstyp.DeuFöV));
                        Auftrag.InGeDaten.IsDtz = false;
                    }
                    else if (e.NewSelectedPage == BamfSprachtestPage)
                    {
                        Auftrag.Typ = db.AuftraegeTypen.FirstOrDefault(x => x.InGeUnterstuetzung == true && x.Kuerzel == nameof(Auftragstyp.DTZ));
                        Auftrag.InGeDaten.IsDtz = true;
                    }
                    else if (e.NewSelectedPage == BamfLidPage)
                    {
                        Auftrag.Typ = db.AuftraegeTypen.FirstOrDefault(x => x.InGeUnterstuetzung == true && x.Kuerzel == nameof(Auftragstyp.LiD));
                        Auftrag.InGeDaten.IsDtz = false;
                    }

                    // DeuFöV uses its own view model and does not set IsInGeActive. The other BAMF
                    // kinds do set it.
                    if (e.NewSelectedPage == BamfDeuFövPage)
                    {
                        ViewModel.InGeData = new AuftragDeuFövViewModel(Auftrag.InGeDaten);
                    }
                    else
                    {
                        ViewModel.InGeData = new AuftragInGeDatenViewModel(Auftrag.InGeDaten);
                        Auftrag.Konfig!.IsInGeActive = true;
                    }
                }
                else if (e.NewSelectedPage == BaPage)
                {
                    Auftrag.EmawDaten = CreateDefaultEmawDataObject();

                    Auftrag.InGeDaten = null;
                    Auftrag.Typ = null;
                }
                else if (e.NewSelectedPage == DrvLeistungPage)
                {
                    Auftrag.EmawDaten = CreateDefaultEmawDataObject();

                    Auftrag.InGeDaten = null;

                    // First throws if the context holds no LTA type.
                    Auftrag.Typ = db.AuftraegeTypen.First(x => x.Kuerzel == nameof(Auftragstyp.LTA));
                    Auftrag.Konfig ??= new AuftraegeKonfig { ArtAWListe = (int)Auftragsart.Alle, FreezeAWList = true, FreezeAWListDay = 10, UseOwnDocPath = false,
            BeendigungsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
            VerbleibsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
        };

                    Auftrag.Konfig.IsLbrActive = true;

                    Auftrag.Leistungstitel = "Leistung zur Teilhabe am Arbeitsleben";
                    Auftrag.Anzeigename = "Leistung zur Teilhabe am Arbeitsleben";
                    Auftrag.VerwendetStufen = false;
                }
                else if (e.NewSelectedPage == KursPage)
                {
                    Auftrag.EmawDaten = CreateDefaultEmawDataObject();

                    Auftrag.InGeDaten = null;
                    Auftrag.Typ = db.AuftraegeTypen.First(x => x.Kuerzel == nameof(Auftragstyp.Kurs));
                }
                else if (e.NewSelectedPage != AuftragsartBamfPage)
                {
                    Auftrag.EmawDaten = CreateDefaultEmawDataObject();

                    Auftrag.InGeDaten = null;

                    if (Auftrag.TypID != null)
                    {
                        Auftrag.Typ = db.AuftraegeTypen.FirstOrDefault(x => x.ID == Auftrag.TypID);
                    }

                    Auftrag.Typ ??= db.AuftraegeTypen.FirstOrDefault(x => x.Kuerzel == nameof(Auftragstyp.sonstige));

                    Auftrag.VerwendetStufen = false;
                }
            }
            else if (e.OldSelectedPage == BamfSprachtestPage)
            {
                Auftrag.Leistungstitel = "Deutschtest für Zuwanderer";
                // The reference number is appended in parentheses when one exists. With the number
                // 4711 the name becomes "DTZ (4711)"; with none it is "DTZ " with a trailing
                // space.
                Auftrag.Anzeigename = $"DTZ " + (string.IsNullOrEmpty(MainModule.GetReferenzNr<Auftraege>(RefNrArten.Auftragsnummer, Auftrag)) ? "" : $"({MainModule.GetReferenzNr<Auftraege>(RefNrArten.Auftragsnummer, Auftrag)})");

                Auftrag.GesetzlicheGrundlage = "§ 6 IntV";

                Auftrag.Konfig ??= new AuftraegeKonfig { ArtAWListe = (int)Auftragsart.Alle, FreezeAWList = true, FreezeAWListDay = 10, UseOwnDocPath = false,
            BeendigungsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
            VerbleibsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
        };

                AddBamfContactAsDebitor();
            }
            else if (e.OldSelectedPage == BamfLidPage)
            {
                Auftrag.Leistungstitel = $"Skalierter Test \"Leben in Deutschland\"";
                Auftrag.Anzeigename = $"LiD";
                Auftrag.GesetzlicheGrundlage = "§ 17 Abs. 1 Satz 1 Nr. 2 IntV";

                Auftrag.Konfig ??= new AuftraegeKonfig { ArtAWListe = (int)Auftragsart.Alle, FreezeAWList = true, FreezeAWListDay = 10, UseOwnDocPath = false,
            BeendigungsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
            VerbleibsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
        };

                // Unlike the DTZ path, LiD switches InGe on in the Konfig explicitly.
                Auftrag.Konfig.IsInGeActive = true;
                AddBamfContactAsDebitor();
            }
            else if (e.OldSelectedPage == BamfKursartPage)
            {
                // With a course type, the course titles come from the enum's display name, and the
                // legal basis is chosen from the course section and the course type.
                if (Auftrag.InGeDaten.Kursart != null)
                {
                    var displayAttribute = EnumToDisplayAttributeConverter.Instance.Convert((BamfKursarten)Auftrag.InGeDaten.Kursart!.Value);
                    Auftrag.Leistungstitel = $"{displayAttribute.Name} des BAMF";
                    Auftrag.Anzeigename = displayAttribute.Name;

                    // With no course section, the legal basis keeps the value it already had.
                    if (Auftrag.InGeDaten.Kursabschnitt != null)
                    {
                        switch (Auftrag.InGeDaten.Kursabschnitt)
                        {
                            // The three orientation-course sections use § 12. Any other section
                            // falls through to the choice by course type: § 10 with
                            // alphabetisation, § 11 for a language course, § 13 otherwise.
                            case (int)BamfKursabschnitte.OrientierungskursOrientierungskurs45:
                            case (int)BamfKursabschnitte.OrientierungskursOrientierungskurs60:
                            case (int)BamfKursabschnitte.OrientierungskursOrientierungskurs100:
                                Auftrag.GesetzlicheGrundlage = "§ 12 IntV";
                                break;
                            default:
                                switch (Auftrag.InGeDaten.Kursart)
                                {
                                    case (byte)BamfKursarten.IntegrationskursMitAlphabetisierung:
                                        Auftrag.GesetzlicheGrundlage = "§ 10 IntV";
                                        break;
                                    case (byte)BamfKursarten.Sprachkurs:
                                        Auftrag.GesetzlicheGrundlage = "§ 11 IntV";
                                        break;
                                    default:
                                        Auftrag.GesetzlicheGrundlage = "§ 13 IntV";
                                        break;
                                }
                                break;
                        }
                    }

                    // This default Konfig, unlike the other default blocks, starts with InGe
                    // already active.
                    Auftrag.Konfig ??= new AuftraegeKonfig { ArtAWListe = (int)Auftragsart.Alle, FreezeAWList = true, FreezeAWListDay = 10, UseOwnDocPath = false, IsInGeActive = true,
            BeendigungsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
            VerbleibsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
        };

                    AddBamfContactAsDebitor();

                    // BAMF courses use stages. Old tracked stages are removed before the view
                    // model creates the standard InGe sections. DetectChanges then registers the
                    // new sections.
                    Auftrag.VerwendetStufen = true;

                    foreach (var item in Auftrag.Stufen.ToArray())
                    {
                        if (db.IsInContext(item))
                            db.Remove(item);
                    }

                    ViewModel.GenerateStdInGeAbschnitte();
                    db.DetectChanges();
                }
                else
                {
                    // Without a course type, a warning lets the user stay on the page (Cancel) or
                    // go on (Ignore). The generic titles below and the stage removal are applied
                    // in both cases.
                    e.Cancel = Msg.Show("BAMF-Kurs", "Kursart und Kursabschnitt", $"Geben Sie die Kursart <u>und</u> den Kursabschnitt ein, um den Kurs anzulegen, da diese Angaben unbedingt erforderlich sind. Wenn Sie diese Meldung ignorieren können Sie ohne diese Daten fortfahren, jedoch z.B. keine Kursbeginnmeldung senden.", MsgButtons.IgnoreCancel, MsgIcons.Warning, MsgResult.Cancel) == MsgResult.Cancel;

                    Auftrag.Leistungstitel = "Integrationskurs";
                    Auftrag.Anzeigename = "Integrationskurs";
                    Auftrag.GesetzlicheGrundlage = "Integrationskursverordnung";
                    Auftrag.VerwendetStufen = false;

                    foreach (var item in Auftrag.Stufen.ToArray())
                    {
                        if (db.IsInContext(item))
                            db.Remove(item);
                    }
                    Auftrag.Stufen.Clear();
                }
            }
            else if (e.OldSelectedPage == BamfDeuFövPage)
            {
                if (Auftrag.InGeDaten.Kursart != null)
                {
                    // The course type value is read as a DeuFöV enum, and the title uses that
                    // value's Display2Attribute name.
                    var attr = (((Raldero.Types.Enums.DeuFövKursarten)Auftrag.InGeDaten.Kursart!.Value).GetAttribute<Raldero.Types.Attributes.Display2Attribute>());
                    Auftrag.Leistungstitel = $"Berufsbezogene Deutschsprachförderung - {attr.Name}";
                    Auftrag.Anzeigename = attr.Name;
                }
                else
                {
                    Auftrag.Leistungstitel = "Berufsbezogene Deutschsprachförderung";
                    Auftrag.Anzeigename = "DeuFöV";
                }

                Auftrag.GesetzlicheGrundlage = "Verordnung über die berufsbezogene Deutschsprachförderung";

                Auftrag.Konfig ??= new AuftraegeKonfig { ArtAWListe = (int)Auftragsart.Alle, FreezeAWList = true, FreezeAWListDay = 10, UseOwnDocPath = false,
            BeendigungsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
            VerbleibsgründeType = (int)AnwesenheitsschluesselArt.Beendigung,
        };

                AddBamfContactAsDebitor();
            }
            else if (e.OldSelectedPage == AuftragTypPage)
            {
                // After the view model applies the chosen type, Typ is reloaded from TypID, so the
                // navigation property matches the ID.
                ViewModel.ApplyOrderType();
                Auftrag.Typ = db.AuftraegeTypen.FirstOrDefault(x => x.ID == Auftrag.TypID);
            }

            if (e.NewSelectedPage == ManuellPage3)
            {
                // Entering ManuellPage3 wraps the order in a new view model without a
                // view-permission object and empties the order's Stufen collection.
                ViewModel.Auftrag = new AuftragViewModel(Auftrag, default(Raldero.Infrastructure.Interfaces.ISupportViewPermission));

                Auftrag.Stufen.Clear();
            }

            // Copies the ID of any Typ set above into TypID. Wizard_Finish and later loads read
            // the type from TypID.
            if (Auftrag.Typ != null && Auftrag.Typ.ID != Auftrag.TypID)
            {
                Auftrag.TypID = Auftrag.Typ.ID;
            }
        }
        else
        {
            if (isReverseNavigation)
            {
                if (e.OldSelectedPage == ManuellPage3)
                {
                    // Going back by hand from ManuellPage3 sets the legal basis to null. Leaving
                    // the order-kind pages sets it to an empty string instead.
                    Auftrag!.GesetzlicheGrundlage = null;
                }
            }
        }
    }

    /// <summary>
    /// The BAMF pays these courses: its contact in this client (found by its name) becomes a debtor
    /// of the order, the primary one when the order has none yet. Nothing is added when no such
    /// contact exists or it is a debtor already.
    /// </summary>
    private void AddBamfContactAsDebitor()
    {
        // Looks for the client's undeleted contact by its exact display name. A renamed contact is
        // not found.
        var Bamf = db.Kontakte.FirstOrDefault(x => x.MandantenId == IdentityManager.ClientId && !x.TechDaten.Geloescht && x.Anzeigename == "Bundesamt für Migration und Flüchtlinge");
        if (Bamf == null || Auftrag!.Debitoren.Any(x => x.DebitorID == Bamf.ID)) return;
        // The new debtor is primary only when the order had no debtors yet. With one debtor
        // already present, the BAMF contact is added as non-primary.
        Auftrag.Debitoren.Add(new AuftraegeDebitoren { DebitorID = Bamf.ID, IstPrimaer = !Auftrag.Debitoren.Any() });
    }
}
