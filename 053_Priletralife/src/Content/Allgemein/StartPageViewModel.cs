/*
 * Runs the start page of the desktop client as a hamburger-menu view model, and supplies the
 * person print data. The constructor builds the fixed menu and keeps one EMAW menu item. That item
 * is inserted or removed as the active participant, licensing and page rights change. Event
 * handlers for an opened, partly opened or re-registered person reload whichever detail view is
 * current, then re-check the EMAW item's visibility and badge. The badge counts per-registration
 * EMAW states read from the database. The ISupportPrinting members load responsibilities,
 * reference numbers and filter-field values for the active person. They return them as an
 * anonymous object whose property names match the navigation tree built for the report designer.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using static Priletra.Navigator.PageFrame;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.My;
using Priletra.life.Printing;
using Priletra.life.Printing.PrintModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;
using Enum = System.Enum;

namespace Priletra.life.Content.Allgemein
{
    /// <summary>
    /// Child views are reached through NavigationService.Current, which the handlers below
    /// type-check before reloading. The menu collection is shared with code that may run off the UI
    /// thread, so it is guarded by the lock registered in the constructor.
    /// </summary>
    public class StartPageViewModel : HamburgerMenuViewModelBase, ISupportPrinting
    {
        #region Members

        /// <summary>
        /// One instance is created once and reused. Remove works by reference, and
        /// ShowEmawSupportOptionsVisibility compares the selected item against this same object.
        /// </summary>
        private readonly NavigationItem EmawHamburgerMenuItem;
        /// <summary>
        /// Lock object handed to WPF collection synchronization, so menu insertions and removals
        /// from other threads are marshalled safely to bound views.
        /// </summary>
        private readonly object HamburgerMenuItemsLock = new object();

        #endregion

        #region Messenger

        /// <summary>
        /// Shared default messenger, used in ViewChanged to tell the main view which help URL
        /// belongs to the selected page.
        /// </summary>
        public readonly IMessenger Messenger = DevExpress.Mvvm.Messenger.Default;

        #endregion

        #region UI-Bereich

        /// <summary>
        /// Order matters here: the EMAW item must exist before the menu is filled and visibility is
        /// evaluated, because SwitchEmawVisibility inserts this very instance.
        /// </summary>
        public StartPageViewModel()
        {
            // Bound to the EMAW support buttons, which are only shown while the EMAW page is
            // selected; see ShowEmawSupportOptionsVisibility.
            EmawSupportActionCommand = new RelayCommand<string>(EmawSupportActionCommandExecuted);

            // EMAW-Info-MenuItem
            EmawHamburgerMenuItem = new NavigationItem("EMAW-Info")
            {
                NavigationTarget = typeof(EmawInfoView),
                NavigationTargetName = "EmawInfoView",
                NavigationTargetParameter = null,
                Glyph = "EmawLogo",
                ToolTipText = "EMAW-Informationen zur aktuell ausgewählten Teilnahme.",
                IsAutoGlyph = false,
                BadgeKind = BadgeKind.Information
            };

            // Starts with the four fixed entries from InitializeMenuItems; the EMAW entry is added
            // afterwards only if the visibility check passes.
            HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());

            // Passes whether any participant is active as the flag; when it is false the EMAW item
            // is removed or never added.
            EvaluateEmawMenuItemVisibility(MainModule.TeilnehmerOperations.HasActive, SwitchEmawVisibility);

            // Um das Update der ObservableCollection an die UI (vom Hintergrund-Thread)
            // durchzureichen muss die Synchronisation mit dem UI-Thread aktiviert werden
            BindingOperations.EnableCollectionSynchronization(HamburgerMenuItems, HamburgerMenuItemsLock);
        }

        /// <summary>
        /// Schaltet die EMAW-Info im HamburgerMenue ein/aus
        /// </summary>
        /// <param name="EmawMenuItemIsVisible"></param>
        internal void SwitchEmawVisibility(bool EmawMenuItemIsVisible)
        {
            // Both branches are idempotent, because Add and Remove first check whether an item
            // targeting EmawInfoView is already present.
            if (EmawMenuItemIsVisible)
                AddEmawMenuItem();
            else
                RemoveEmawMenuItem();
        }

        /// <summary>
        /// Resolved from the service container on every access rather than cached.
        /// </summary>
        private IRightsguardResolverService PermissionService
            => GetService<IRightsguardResolverService>();

        /// <summary>
        /// Wählt sinnvolles aus HamburgerMenüEintrag aus und zeigt diesen an
        /// </summary>
        internal void EvaluateSelectedMenuItem()
        {
            // Priority order: restore the user's last selection, else show person info for an
            // active participant, else the first menu entry. The last branch throws if the menu is
            // empty.
            if (LastSelectedMenuitem != null)
            {
                HamburgerMenuSelectedItem = LastSelectedMenuitem;
            }
            else if (MainModule.TeilnehmerOperations.HasActive)
            {
                // Wenn bereits ein Teilnehmer aktiv ist zeigen wir die Personen-Info an
                NavigateToPersonInfoView();
            }
            else
            {
                // Standard der Startseite: Vorerst zeigen wir also das erste MenuItem an "News View"
                HamburgerMenuSelectedItem = HamburgerMenuItems.First();
            }
        }

        /// <summary>
        /// Reagiert auf die Info, dass eine Person geöffnet wurde
        /// </summary>
        /// <param name="e"></param>
        internal void PersonOpened(PersonOperations.OpenedEventArgs e)
        {
            // Only a visible PersonInfoViewModel is touched; any other current view is left alone.
            if (NavigationService?.Current != null && NavigationService.Current is PersonInfoViewModel)
            {
                var personInfoViewModel = (PersonInfoViewModel)NavigationService.Current;
                EnsurePersonInfoViewState(e.Tn.ID, personInfoViewModel);
            }
        }

        /// <summary>
        /// Stellt sicher, dass eine sichtbare <see cref="PersonInfoViewModel"/> auf den erwarteten Personen- oder Teilnehmerstand umgeschaltet wird.
        /// </summary>
        private static void EnsurePersonInfoViewState(int personId, PersonInfoViewModel personInfoViewModel)
        {
            // Reloads only when the view shows a different person. For example, a view on person
            // 12 reloads when person 15 is opened, but not when 12 is opened again.
            if (personInfoViewModel.ViewParameter.PersonID != personId)
            {
                personInfoViewModel.LoadData(null);
            }
        }

        /// <summary>
        /// Reagiert auf die Info, dass eine Person versuchsweise geöffnet wurde
        /// </summary>
        /// <param name="e"></param>
        internal void TnPartialOpened(PersonOperations.PartialOpenedEventArgs e)
        {
            // Wenn die Teilnahme-Registrierung geladen sind, dann können wir davon ausgehen, dass die Person klassifiziert wurde
            if (e.Status == TnOpenStatus.RegistrationsLoaded)
            {
                // Queued on the calling thread's dispatcher at Input priority, so the view switch
                // runs after the current work item rather than inside the event raise.
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                {
                    // Three cases: a person-info view is reloaded in place, and an EMAW view is
                    // reloaded only when the new active registration has EMAW active. Anything
                    // else navigates to person info so the EMAW node can be found from there.
                    if (NavigationService?.Current != null)
                    {
                        // Kümmern uns hier um den EMAW, da wir keine NavigationArgs haben, die uns die EmawInfoView anfliegt
                        if (NavigationService.Current is PersonInfoViewModel)
                            ((PersonInfoViewModel)NavigationService.Current).LoadData(null);
                        // ist das aktiver Teilnahme- bzw. Personenobjekt von der Emawansicht aber nicht selektierten das passende Teilnahmeobjekt setzen wir uns auf die PersonInfoView
                        // sonst  finden wir die Emawnode gar nicht.
                        else if (e.Tn.ActiveRegistration is {EmawAktiv: true} &&
                                 NavigationService.Current is EmawInfoViewModel)
                            ((EmawInfoViewModel)NavigationService.Current).LoadData(null);
                        else
                            NavigateToPersonInfoView();

                        // Re-checked after navigation because the now classified registration can
                        // change whether the EMAW entry is allowed.
                        EvaluateEmawMenuItemVisibility(MainModule.TeilnehmerOperations.HasActive, SwitchEmawVisibility);
                    }
                }), DispatcherPriority.Input);
            }
        }

        /// <summary>
        /// Aktualisiert die aktuelle UI (sofern möglich)
        /// </summary>
        internal void RefreshCurrentView()
        {
            // Only views deriving from NavigationAwareDataViewModelBase can be reloaded; otherwise
            // neither the view nor the badge is refreshed.
            if (NavigationService?.Current != null && NavigationService.Current is NavigationAwareDataViewModelBase)
            {
                ((NavigationAwareDataViewModelBase)NavigationService.Current).LoadData(null);
                // The returned task is not awaited, so the badge updates later, once its database
                // queries finish.
                EvaluateEmawBadgeStateAsync(HamburgerMenuItems, MainModule.TeilnehmerOperations.GetActiveRegistration());
            }
        }

        /// <summary>
        /// Navigiert zur PersonInfoView
        /// </summary>
        private void NavigateToPersonInfoView()
        {
            // Single requires exactly one Person-Info entry; InitializeMenuItems supplies it and
            // nothing here adds another.
            HamburgerMenuSelectedItem = HamburgerMenuItems.OfType<NavigationItem>()
                .Single(x => x.NavigationTarget == typeof(PersonInfoView));
        }

        /// <summary>
        /// Reagiert auf die Info, dass sich die die aktive Registrierung im aktiven Personenobjektes geändert hat
        /// </summary>
        /// <param name="e"></param>
        internal void TnActiveRegistrationHasChanged(PersonOperations.ActiveRegistrationChangedEventArgs e)
        {
            // View reloads and the visibility check happen only when some view is current. The
            // badge update further down runs regardless, if licensed.
            if (NavigationService?.Current != null)
            {
                PersonInfoViewModel view = NavigationService.Current as PersonInfoViewModel;

                // The person-info view reloads only when a new registration exists and the view's
                // parameter has no registration or a different one. For example, a parameter ID of
                // 7 with new registration 7 skips the reload, while 8 reloads.
                if (view == null)
                {
                    #region EmawInfoViewModel

                    // The EMAW view reloads only when the registration object itself changed
                    // (reference comparison) and the new one is not null, so reloading the same
                    // already-loaded object is avoided.
                    EmawInfoViewModel emapView = NavigationService.Current as EmawInfoViewModel;

                    // Nur wenn sich die aktive Teilnahme geändert hat wird die EmawInfoViewModel neu geladen,
                    // znsonst wird versucht, die das gerade aktive (und bereits geladene) Objekt neu zu laden
                    // Dami saven wir und die Objekte dürfen noch integrer sein. Ansonsten wird eine Exception geworfen
                    if (emapView != null && !(ReferenceEquals(e.OldActiveRegistration, e.NewActiveRegistration)) &&
                        (e.NewActiveRegistration != null))
                        emapView.LoadData(null);

                    #endregion
                }
                else
                {
                    #region PersonInfoViewModel

                    // PersonInfoViewModel neu laden ...
                    // Nur wenn sich die Registrierung wirklich geändert haben jedoch nicht auf die Registrierung im Personeninfomodul
                    // da sonst die Filterung nicht mehr funktioniert
                    if (view.ViewParameter != null && (e.NewActiveRegistration != null) &&
                        (!view.ViewParameter.TeilnahmeverlaufID.HasValue ||
                         view.ViewParameter.TeilnahmeverlaufID.Value != e.NewActiveRegistration.ID))
                        view.LoadData(null);

                    #endregion
                }

                // Emaw-Node ein/ausblenden EMAW
                EvaluateEmawMenuItemVisibility(MainModule.TeilnehmerOperations.HasActive, SwitchEmawVisibility);
            }
            // Independent of the navigation state above; without the EMAW licence the badge is
            // never recalculated here.
            if (Licensing.IsLicensed(Licensing.Modules.emaw))
            {
                // Fire-and-forget like in RefreshCurrentView; a null registration makes the called
                // overload return without touching the badge.
                EvaluateEmawBadgeStateAsync(HamburgerMenuItems, e.NewActiveRegistration);
            }
        }

        /// <summary>
        /// Entscheidet, ob der EMAW angezeigt wird und ruft das entsprechende Event auf
        ///
        /// Der EMAW wird angezeigt, wenn ...
        /// die aktuelle Teilnahme einen aktiven EMAW hat UND
        /// die Lizenz für das EMAW gegeben ist UND 
        /// die Rechte für die EMAW-Postfachansicht vorliegen
        /// </summary>
        /// <param name="TnEmawAktiv"></param>
        /// <param name="EvaluationEndedAction"></param>
        public static void EvaluateEmawMenuItemVisibility(bool TnEmawAktiv, Action<bool> EvaluationEndedAction)
        {
            // The single & binds tighter than &&, so this reads (licensed AND flag) && rights
            // manager present && page right. The right check runs only when everything before it
            // is true.
            bool EmawMenuItemIsVisible =
                Licensing.IsLicensed(Licensing.Modules.emaw) & //  Lizenzierung
                TnEmawAktiv &&
                Priletra.Navigator.PageFrame.Manager.RightManager != null &&
                MainModule.GetRightsManager().AllowViewPage("emawPostfachPage", //  Recht, die EMAW-Postfachseite anzeigen zu dürfen
                    PageRightZuständigkeitart.näher);

            // The result is delivered through the callback instead of a return value; a null
            // callback makes the evaluation a no-op apart from the checks.
            EvaluationEndedAction?.Invoke(EmawMenuItemIsVisible);
        }

        /// <summary>
        /// Fügt das EMAW-MenuItem desartet im HamburgerMenü ein.
        /// </summary>
        private void AddEmawMenuItem()
        {
            // Detection is by navigation target, not by reference, so any item pointing at
            // EmawInfoView counts as already present.
            var EmawMenuItems = HamburgerMenuItems.OfType<NavigationItem>().Where(NavItem =>
                NavItem.NavigationTarget == typeof(EmawInfoView));

            // Index 2 places EMAW right after News and Person-Info, ahead of Videos. This relies
            // on the menu holding at least two items, as InitializeMenuItems guarantees.
            if (!EmawMenuItems.Any())
                HamburgerMenuItems.Insert(2, EmawHamburgerMenuItem);
        }

        /// <summary>
        /// Entfernt das EMAW-MenuItem desartet im HamburgerMenü.
        /// </summary>
        private void RemoveEmawMenuItem()
        {
            // Same target-based check as in AddEmawMenuItem, so removal is skipped when no EMAW
            // item is shown.
            var EmawMenuItems = HamburgerMenuItems.OfType<NavigationItem>().Where(NavItem =>
                NavItem.NavigationTarget == typeof(EmawInfoView));

            // Removes by reference, so only the instance created in the constructor can be taken
            // out.
            if (EmawMenuItems.Any())
                HamburgerMenuItems.Remove(EmawHamburgerMenuItem);
        }

        /// <summary>
        /// Setzt die Benachrichtigungsmarker für das <see cref="EmawInfoView"/> Menüelement im HamburgerMenü.
        /// </summary>
        /// <param name="PageMenuItems"></param>
        /// <param name="NewActiveRegistration">Das Teilnahmeobjekt, für das der Status berechnet werden soll</param>
        internal static async Task EvaluateEmawBadgeStateAsync(IEnumerable<IHamburgerMenuItem> PageMenuItems, Teilnahmeverlauf NewActiveRegistration)
        {
            // Without a registration the badge keeps its current state.
            if (NewActiveRegistration != null)
            {
                await EvaluateEmawBadgeStateAsync(PageMenuItems, NewActiveRegistration.ID, NewActiveRegistration.EmawAktiv);
            }
        }

        /// <summary>
        /// Setzt die Benachrichtigungsmarker für das <see cref="EmawInfoView"/> Menüelement im HamburgerMenü.
        /// </summary>
        /// <param name="PageMenuItems"></param>
        /// <param name="TnId">Die TN-Id</param>
        /// <param name="EmawAktiv">Der aktuelle Wert <see cref="Teilnahmeverlauf.EmawAktiv"/> für diese Teilnahme.</param>
        internal static async Task EvaluateEmawBadgeStateAsync(IEnumerable<IHamburgerMenuItem> PageMenuItems, int TnId, bool? EmawAktiv)
        {
            // SingleOrDefault tolerates a missing EMAW item, in which case nothing happens. It
            // would throw if two items targeted EmawInfoView, which Add prevents.
            var emawMenuItem = PageMenuItems.OfType<NavigationItem>().SingleOrDefault(NavItem => NavItem.NavigationTarget == typeof(EmawInfoView));

            if (emawMenuItem != null)
            {
                // A null EmawAktiv is treated like false and hides the badge.
                if (EmawAktiv == true)
                {
                    // One state per EMAW record of this registration; see GetEmawStatesAsync.
                    var states = await GetEmawStatesAsync(TnId);


                    // für die ASA
                    bool overrideAsaBadge = false;
                    // Verfahrensabschnitt in dem die TN ggf. gerade ist
                    if (states.Any(x => x.Verfahrenszweig == "10"))
                    {
                        // A separate short-lived context, disposed in the finally block even when
                        // a query throws.
                        var db = ConnectionManager.NewDataContext();
                        bool asaIsInPhase2 = false;

                        try
                        {
                            var stufen = await db.TeilnahmeverlaufsStufen
                                .Include(nameof(TeilnahmeverlaufsStufen.Auftragsstufe))
                                .AsNoTracking()
                                .Where(x => x.TeilnahmeverlaufID == TnId && !x.TechDaten.Geloescht)
                                .ToArrayAsync();

                            // The ASA type is read from the globally active registration, while
                            // the stages above are loaded for TnId.
                            var activeRegistration = MainModule.TeilnehmerOperations.GetActiveRegistration();

                            var ts = activeRegistration?.Auftrag?.Typ?.Kuerzel;

                            // True whenever the order type code is anything but "AsA", including
                            // when the registration, order or type is null; passed to every
                            // ShowBadge call below.
                            overrideAsaBadge = ts != "AsA";

                            var time = DateTime.Now;
                            // Picks the current stage and tests whether it is stage "AP". It keeps
                            // stages already started (or with no real start) and prefers those not
                            // yet ended, then the latest real start, earliest real end, latest
                            // planned start and earliest planned end. If no stage has started, the
                            // Concat fallback supplies the stage with the earliest real start. For
                            // example, a finished stage and an open-ended one that began later
                            // yield the open one. No stages at all gives false.
                            asaIsInPhase2 = stufen
                                .Where(x => x.RealerZeitraum.Von.HasValue ? x.RealerZeitraum.Von.Value <= time : true)
                                .OrderByDescending(x => x.RealerZeitraum.Bis.HasValue ? x.RealerZeitraum.Bis.Value >= time : true)
                                .ThenByDescending(x => x.RealerZeitraum.Von)
                                .ThenBy(x => x.RealerZeitraum.Bis)
                                .ThenByDescending(x => x.GeplanterZeitraum.Von)
                                .ThenBy(x => x.GeplanterZeitraum.Bis)
                                .Take(1)
                                .Concat(stufen
                                    .OrderBy(x => x.RealerZeitraum.Von)
                                    .Take(1)
                                )
                                .Take(1)
                                .Any(x => x.AuftraegeStufenID.HasValue && x.Auftragsstufe.Kuerzel == "AP");
                        }
                        finally
                        {
                            if (db != null)
                                await db.DisposeAsync();
                        }

                        // Only branch-10 records get the phase flag; other branches keep whatever
                        // default the state type has.
                        foreach (var item in states.Where(x => x.Verfahrenszweig == "10"))
                            item.AsaIsInPhase2 = asaIsInPhase2;
                    }


                    // Each state decides itself whether it counts towards the badge, given the ASA
                    // override.
                    var count = states.Count(x => x.ShowBadge(overrideAsaBadge));

                    // A count of zero hides the badge, though the content is still set to "0".
                    emawMenuItem.ShowBadge = count > 0;
                    emawMenuItem.BadgeContent = $"{count}";
                }
                else
                {
                    // der Badge darf natürlich auch nicht gezeigt werden, wenn das EMAW nicht aktiv ist
                    if (emawMenuItem.ShowBadge)
                        emawMenuItem.ShowBadge = false;
                }
            }
        }

        /// <summary>
        /// Ermittelt die <see cref="EmawOverviewBadgeState"/> für eine Registrierung
        /// </summary>
        /// <param name="TeilnahmeverlaufID">Die TN-Registrierung</param>
        private static async Task<EmawOverviewBadgeState[]> GetEmawStatesAsync(int TeilnahmeverlaufID)
        {
            // Each call opens and disposes its own context, so concurrent badge updates do not
            // share one.
            var db = ConnectionManager.NewDataContext();
            try
            {
                // The projection runs in the database and only returns which of the dates are
                // filled, not the dates themselves.
                return await db.TeilnehmerEmawDaten
                    .AsNoTracking()
                    .Where(a => a.RegistrierungID == TeilnahmeverlaufID)
                    .Select(a => new EmawOverviewBadgeState
                    {
                        Verfahrenszweig = a.VerfahrenszweigNummer,
                        HasEintrittDatum = a.Eintritt.Datum.HasValue,
                        HasAustrittDatum = a.Austritt.Datum.HasValue,
                        HasAnmeldungKontaktDatum = a.AnmeldungKontakt.Datum.HasValue,
                        HasRückmeldungKontaktDatum = a.RueckmeldungKontakt.Datum.HasValue,
                        HasAnmeldungDatum = a.Anmeldung.Datum.HasValue,
                        HasAsaPhase1EndeDatum = a.AsaPhase1Ende.Datum.HasValue,
                        HasAghZusageTrägerDatum = a.ZusageTräger.Datum.HasValue,
                        HasAghAbsageTrägerDatum = a.AbsageTräger.Datum.HasValue,
                        HasAghZusageAADatum = a.ZusageAA.Datum.HasValue,
                        HasAghAbsageAADatum = a.AbsageAA.Datum.HasValue,
                        HasAghNichtantrittDatum = a.NichtantrittTräger.Datum.HasValue,
                    })
                    .ToArrayAsync();
            }
            finally
            {
                if (db is not null)
                    await db.DisposeAsync();
            }
        }

        #region Überschriebene UI-Funktionen

        /// <summary>
        /// Fixed order matters: AddEmawMenuItem inserts at index 2, and NavigateToPersonInfoView
        /// looks up the PersonInfoView entry.
        /// </summary>
        public override IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            return new List<IHamburgerMenuItem>
            {
                new NavigationItem("Aktuelle Nachrichten")
                {
                    NavigationTarget = typeof(NewsView),
                    NavigationTargetParameter = null,
                    Glyph = "news-filled",
                    ToolTipText = "Aktuelle Nachrichten",
                    IsAutoGlyph = false
                },
                new NavigationItem("Personen-Info")
                {
                    NavigationTarget = typeof(PersonInfoView),
                    NavigationTargetName = typeof(PersonInfoView).Name,
                    NavigationTargetParameter = null,
                    Glyph = "PI",
                    ToolTipText = "Informationen zur aktuell ausgewählten Person.",
                    IsAutoGlyph = false
                },
                new NavigationItem("Videos")
                {
                    NavigationTarget = typeof(VideoView),
                    NavigationTargetParameter = null,
                    Glyph = "tv-play",
                    ToolTipText = "Videos zu Priletra.life",
                    IsAutoGlyph = false
                },
                new NavigationItem("Hilfe und Leitfäden")
                {
                    NavigationTarget = typeof(HelpView),
                    NavigationTargetParameter = null,
                    Glyph = "button-help",
                    ToolTipText = "Hilfe und Leitfäden",
                    IsAutoGlyph = false
                }
            };
        }

        public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
        {
            return null;
        }

        /// <summary>
        /// Visible only while the shared EMAW item is the selected menu entry; recalculated when
        /// ViewChanged raises the change notification.
        /// </summary>
        public Visibility ShowEmawSupportOptionsVisibility =>
            (HamburgerMenuSelectedItem == EmawHamburgerMenuItem).ToVisibility();

        /// <summary>
        /// Runs on every page switch so the support buttons and help link follow the newly selected
        /// page.
        /// </summary>
        public override void ViewChanged()
        {
            base.ViewChanged();
            // Without this notification the bound visibility would keep its old value after
            // navigation.
            RaisePropertyChanged(nameof(ShowEmawSupportOptionsVisibility));
            // Wir informieren den Mainview, damit der die Hilfe-URL darstellen kann
            Messenger.Send(new HelpNavigationMessage(null, ((NavigationItem)HamburgerMenuSelectedItem)?.HelpUrl));
        }

        public RelayCommand<string> EmawSupportActionCommand { get; private set; }

        private void EmawSupportActionCommandExecuted(string Parameter)
        {
            // The direct cast assumes the EMAW view is current, which holds while the support
            // buttons are shown; any other view makes it throw.
            var view = (EmawInfoViewModel)NavigationService.Current;
            // The command parameter comes from the view as a fixed string; only "MOVE" and
            // "DELETE" are handled.
            switch (Parameter)
            {
                case "MOVE":
                    view.StartMoveSelectedEmawProcess();
                    break;
                case "DELETE":
                    view.StartDeleteSelectedEmawProcess();
                    break;
                default:
                    // Any other parameter is a programming error and surfaces immediately as an
                    // exception.
                    throw new NotImplementedException(
                        $"Parameter {Parameter} für die Funktion {nameof(EmawSupportActionCommand)} nicht implementiert!");
            }
        }

        #endregion

        #endregion

        #region ISupportPrinting

        /// <summary>
        /// Report selected by default when printing from the start page.
        /// </summary>
        public Raldero.Types.Enums.PrintDocument PrintDocument { get; set; } = Raldero.Types.Enums.PrintDocument.Priletra_Klassifizierung;

        public bool OneTimeDefinitionRequest { get; set; }

        public PrintDataTypes PrintDataType { get; set; }

        public int? PrintSubId { get; set; }

        public bool IsExport { get; set; }

        /// <summary>
        /// The printing hooks are part of ISupportPrinting but need no work here.
        /// </summary>
        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
        {
            // do nothing
        }

        public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            // do nothing
            return Task.CompletedTask;
        }

        public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {
            // do nothing
        }

        public void PrintFinished(object sender, EventArgs e)
        {
            // do nothing
        }

        /// <summary>
        /// Liefert die aktuellen Druckdaten
        /// </summary>
        /// <returns>Druckdaten</returns>
        public async Task<object> GetPrintDataAsync()
        {
            // Without an active person nothing is printed and null is returned.
            var ActivePerson = MainModule.TeilnehmerOperations.Active;

            if (ActivePerson == null)
            {
                return null;
            }

            // Falls back to an empty registration so the queries below have an ID to filter on.
            var ActiveRegistration = ActivePerson.ActiveRegistration ?? new Teilnahmeverlauf();
            var leereAusbildung = new BerufsdatenAusbildungen();
            var responsList = new List<ResponsibilityEntryViewModel>();
            var additonalproperties = new List<AdditionalPropertyEntryViewModel>();

            var db = ConnectionManager.NewDataContext();
            try
            {
                var berufsdatenAusbildung = await db.BerufsdatenAusbildungen
                    .AsNoTracking()
                    .Include(x => x.Ausbildungsbetrieb)
                    .Include(x => x.AnsprechpartnerBetrieb)
                    .ThenInclude(x => x.Adressen.Where(aa => aa.IstHauptanschrift && aa.TechDaten.Geloescht == false))
                    .Where(x => x.BerufsdatenTeilnehmerID == ActivePerson.ID && x.IstAktuell)
                    .FirstOrDefaultAsync();

                // Only undeleted reference numbers of the active person are loaded, once, and then
                // matched in memory.
                var PersonRefNumbers = await db.Referenznummern
                    .AsNoTracking()
                    .Where(d => (d.PersonID == ActivePerson.ID) == true && !d.TechDaten.Geloescht)
                    .ToArrayAsync();

                // One entry per person-type reference kind that has a number. Single expects
                // exactly one number per kind, so two undeleted numbers of the same kind would
                // throw.
                var referenznummern = Listings.ReferenzNrArten
                    .Where(m => m.IstPerson && PersonRefNumbers.Any(x => x.ArtID == m.ID))
                    .Select(m => new ReferenznummerPrintModel
                    {
                        Bezeichnung = m.Bezeichnung,
                        Wert = PersonRefNumbers.Where(x => x.ArtID == m.ID).Select(x => x.Wert).Single()
                    })
                    .ToArray();

                // Person-level responsibilities; entries whose staff member is deleted are
                // excluded, while entries without a staff member are kept.
                var MedDatZust = await db.MedDatZuständigkeiten
                    .AsNoTracking()
                    .Include(x => x.Mitarbeiter)
                    .Include(x => x.Zustaendigkeit)
                    .Where(d => d.PersonID == ActivePerson.ID && !d.TechDaten.Geloescht &&
                                (!d.MitarbeiterID.HasValue || !d.Mitarbeiter.TechDaten.Geloescht))
                    .ToArrayAsync();

                // Registration and order responsibilities are combined with the person-level ones
                // from MedDatZust.
                if (ActiveRegistration != null)
                {
                    var TnZust = await db.TeilnehmerZustaendigkeiten
                        .AsNoTracking()
                        .Include(x => x.Mitarbeiter)
                        .Include(x => x.Zustaendigkeit)
                        .Where(d => d.TeilnahmeverlaufID == ActiveRegistration.ID && !d.TechDaten.Geloescht &&
                                    (!d.MitarbeiterID.HasValue || !d.Mitarbeiter.TechDaten.Geloescht))
                        .ToArrayAsync();

                    var AufZust = await db.AuftraegeZustaendigkeiten
                        .AsNoTracking()
                        .Include(x => x.Mitarbeiter)
                        .Include(x => x.Zustaendigkeit)
                        .Where(d => d.AuftragID == ActiveRegistration.AuftragID && !d.TechDaten.Geloescht &&
                                    (!d.MitarbeiterID.HasValue || !d.Mitarbeiter.TechDaten.Geloescht))
                        .ToArrayAsync();

                    // Walks every responsibility kind in enum order, so the printed list follows
                    // that order and skips kinds nobody holds.
                    foreach (var item in typeof(Zuständigkeitsarten).GetEnumValues().OfType<Zuständigkeitsarten>())
                    {
                        // The combined array is rebuilt on each pass; the three sources are
                        // treated alike through their common base type.
                        var alleZust = TnZust.OfType<ZustaendigkeitenBase>().Concat(AufZust).Concat(MedDatZust).ToArray();

                        if (alleZust.Any(x =>
                                x.Zustaendigkeit.InternArt.HasValue && x.Zustaendigkeit.InternArt.Value == (int)item))
                        {
                            // Only entries with a staff member contribute a name. A kind held only
                            // by unassigned entries still gets a row, with an empty name column.
                            var positions = alleZust.Where(x =>
                                    x.Zustaendigkeit.InternArt.HasValue &&
                                    x.Zustaendigkeit.InternArt.Value == (int)item && x.MitarbeiterID.HasValue)
                                .Select(x => x.Mitarbeiter.Name.ToString(NameType.NameFormat.VornameNachname));

                            // Label is the description up to the first '(' plus a suffix chosen by
                            // the enum value. Below 100 there is no suffix, 100–149 gives "
                            // (Auftrag)", 150–249 gives " (Gruppen)", and 250 or more gives none.
                            // For example, value 120 with description "Coach (x)" prints "Coach
                            // (Auftrag)". Names are joined one per line.
                            var adr = new ResponsibilityEntryViewModel()
                            {
                                Bezeichnung1 = string.Concat(EnumFunctions.GetEnumDescription(item, true).Split('(')[0].TrimEnd(),
                                    (int)item < 50 ? "" : (int)item < 100 ? "" : (int)item < 150 ? " (Auftrag)" : (int)item < 250 ? " (Gruppen)" : ""),
                                Name2 = positions.ConcatString(Environment.NewLine)
                            };

                            responsList.Add(adr);
                        }
                    }

                    // Filter-field values are chosen by person kind; the first matching flag wins,
                    // so a person is treated as exactly one kind.
                    if (ActivePerson.IsTeilnehmer)
                    {
                        await AddPersonMerkmale(db, m => m.IstTeilnehmerfilter || m.IstPersonenfilter, ActivePerson.ID, ActiveRegistration.ID, additonalproperties);
                    }
                    else if (ActivePerson.IsMitarbeiter)
                    {
                        await AddPersonMerkmale(db, m => m.IstMitarbeiterfilter, ActivePerson.ID, ActiveRegistration.ID, additonalproperties);
                    }
                    else if (ActivePerson.IsFall)
                    {
                        await AddPersonMerkmale(db, m => m.IstFallfilter || m.IstPersonenfilter, ActivePerson.ID, ActiveRegistration.ID, additonalproperties);
                    }
                    else if (ActivePerson.IsMitglied)
                    {
                        // Members pass no registration, so only person-level values are read;
                        // membership filter values are then added separately.
                        await AddPersonMerkmale(db, m => m.IstMitgliedschaftsfilter, ActivePerson.ID, null, additonalproperties);

                        // Filter entries stored on memberships whose member is this person.
                        var filterEntries = await db.FilterfelderMitgliedschaften
                            .AsNoTracking()
                            .Where(f => f.Mitgliedschaft.MitgliedPersonID.HasValue && f.Mitgliedschaft.MitgliedPersonID.Value == ActivePerson.ID)
                            .ToArrayAsync();

                        foreach (var filterEntry in filterEntries)
                        {
                            if (Listings.Filterfelder.Any(m => m.IstMitgliedschaftsfilter && m.ID == filterEntry.FilterfeldID))
                            {
                                var additionalProperty = CreateAdditionalPropertyEntry(filterEntry.FilterfeldID, filterEntry.Eintrag);
                                additonalproperties.Add(additionalProperty);
                            }
                        }
                    }
                }

                // Current stage of the active registration, or an empty stage when there is none.
                var Stufe = ActivePerson.ActiveRegistration != null
                    ? MainModule.TeilnehmerOperations.GetActualAbschnitt(ActivePerson.ActiveRegistration.ID)
                    : new TeilnahmeverlaufsStufen();

                // Despite the name, this holds the stage's Bezeichnung, or GrundKeineStufe when no
                // order stage is linked.
                var StufeKuerzel = Stufe?.AuftraegeStufenID == null
                    ? Stufe?.GrundKeineStufe
                    : Stufe.Auftragsstufe.Bezeichnung;

                // Ergebnis

                if (ActivePerson.IsTeilnehmer)
                {
                    // The property names here must match the navigation tree in
                    // GetPrintNavigationParameter, because the report reads fields by these names.
                    return new
                    {
                        Teilnehmer = ActivePerson.TeilnehmerData,
                        Ausbildung = berufsdatenAusbildung ?? leereAusbildung,
                        Referenznummern = referenznummern,
                        Geschlecht = ActivePerson.Data.Geschlecht,
                        AdditionalProperties = additonalproperties,
                        AktMaßnahme = ActivePerson.ActiveRegistration ?? new Teilnahmeverlauf(),
                        Abschnitt = new { Kuerzel = StufeKuerzel },
                        AktMaßnahmeStufe = Stufe,
                        Zuständigkeiten = responsList
                    };
                }
                else if (ActivePerson.IsMitarbeiter)
                {
                    return new
                    {
                        Teilnehmer = ActivePerson.MitarbeiterData,
                        Ausbildung = berufsdatenAusbildung ?? leereAusbildung,
                        Referenznummern = referenznummern,
                        Geschlecht = ActivePerson.Data.Geschlecht,
                        AdditionalProperties = additonalproperties,
                        AktMaßnahme = ActivePerson.ActiveRegistration ?? new Teilnahmeverlauf(),
                        Abschnitt = new { Kuerzel = StufeKuerzel },
                        AktMaßnahmeStufe = Stufe,
                        Zuständigkeiten = responsList
                    };
                }
                else if (ActivePerson.IsFall)
                {
                    return new
                    {
                        Teilnehmer = ActivePerson.FallData,
                        Ausbildung = berufsdatenAusbildung ?? leereAusbildung,
                        Referenznummern = referenznummern,
                        Geschlecht = ActivePerson.Data.Geschlecht,
                        AdditionalProperties = additonalproperties,
                        AktMaßnahme = ActivePerson.ActiveRegistration ?? new Teilnahmeverlauf(),
                        Abschnitt = new { Kuerzel = StufeKuerzel },
                        AktMaßnahmeStufe = Stufe,
                        Zuständigkeiten = responsList
                    };
                }
                else if (ActivePerson.IsMitglied)
                {
                    // Members always get an empty registration, even when one is active.
                    return new
                    {
                        Teilnehmer = ActivePerson.MitgliedData,
                        Ausbildung = berufsdatenAusbildung ?? leereAusbildung,
                        Referenznummern = referenznummern,
                        Geschlecht = ActivePerson.Data.Geschlecht,
                        AdditionalProperties = additonalproperties,
                        AktMaßnahme = new Teilnahmeverlauf(),
                        Abschnitt = new { Kuerzel = StufeKuerzel },
                        AktMaßnahmeStufe = Stufe,
                        Zuständigkeiten = responsList
                    };
                }

                // A person of none of the four kinds yields no print data.
                return null;
            }
            finally
            {
                // Disposes the context on every exit, including the early returns above.
                if (db != null)
                    await db.DisposeAsync();
            }
        }
        public NavigationProperties GetPrintNavigationParameter()
        {
            // Describes the data shape for the report designer; the top-level names mirror the
            // anonymous object from GetPrintDataAsync, and nested Add calls declare related
            // tables.
            var root = new NavigationProperties("Informationen");


            var tn = root.Add("Teilnehmer", "Teilnehmer", "Person", false);

            tn.Add("Foto", "Foto", "", false);

            tn.Add("Adressen");

            var referenznummern = tn.Add("Referenznummern");
            referenznummern.Add("Art");
            var staatsangehoerigkeiten = tn.Add("Staatsangehörigkeiten");
            staatsangehoerigkeiten.Add("Land");
            var reg = tn.Add("Registrierungen");
            var au = reg.Add("Auftrag");
            au.Add("Typ");
            var quas = reg.Add("Qualifizierungsstufen");
            quas.Add("Auftragsstufe");

            // Training data with the company and contact person, each with their addresses.
            var ausbildung = root.Add("Ausbildung");
            ausbildung.Add("Ausbildungsbetrieb").Add("Adressen");
            ausbildung.Add("AnsprechpartnerBetrieb").Add("Adressen");


            var zuordnung = root.Add("Zuordnungen");

            var aks = root.Add("AktMaßnahme");
            var auAks = aks.Add("Auftrag");
            auAks.Add("Typ");
            var quasAks = aks.Add("Qualifizierungsstufen");
            quasAks.Add("Auftragsstufe");

            _ = root.Add("AktMaßnahmeStufe");

            var zst = root.Add("Zuständigkeiten");

            return root;
        }
        public Dictionary<string, object> GetPrintVariables()
        {
            var variables = new Dictionary<string, object>();

            object _foto = My.Resources.Resources.UnknownUserPicturePng;

            // The placeholder picture is registered first, so the variable always exists for the
            // report.
            variables.Add("Teilnehmer.Foto", new WritableTuple<object, evrilix.Reporting.LlFieldType>()
            {
                Item1 = _foto,
                Item2 = (evrilix.Reporting.LlFieldType)0x20000000
            });

            // The placeholder picture stays when no person is active or no photo is stored.
            if (MainModule.TeilnehmerOperations.Active?.Data.Foto != null)
            {
                // Replaces the placeholder with the stored picture of the active person.
                _foto = MainModule.TeilnehmerOperations.Active.Data.Foto.PictureData;

                variables["Teilnehmer.Foto"] = new WritableTuple<object, evrilix.Reporting.LlFieldType>()
                {
                    Item1 = _foto,
                    Item2 = (evrilix.Reporting.LlFieldType)0x20000000
                };
            }

            return variables;
        }

        private async Task AddPersonMerkmale(QlDataContext db, Func<Filterfelder, bool> FilterFeldFilter,
            int ActivePersonID, int? ActiveRegistrationID,
            List<AdditionalPropertyEntryViewModel> AdditionalProperties)
        {
            // With a registration, values tied to it or to the person are loaded; without one,
            // only person-level values are.
            var personMerkmale = await db.FilterfelderTn
                .AsNoTracking()
                .Where(f => ActiveRegistrationID.HasValue
                    ? (f.TeilnahmeverlaufID != null &&
                       f.TeilnahmeverlaufID == ActiveRegistrationID.Value) ||
                      (f.PersonID != null && f.PersonID == ActivePersonID)
                    : f.PersonID != null && f.PersonID == ActivePersonID)
                .ToArrayAsync();

            for (int index = 0; index < personMerkmale.Length; index++)
            {
                var item = personMerkmale[index];

                // Keeps a value only if its field definition passes the caller's kind filter.
                // Entries with no field ID never match, so the .Value below is only reached with
                // an ID.
                if (Listings.Filterfelder.Any(m =>
                    FilterFeldFilter(m) && m.ID == item.FilterfeldID))
                {
                    // The field definition is known to exist here because the check above just
                    // found it.
                    var additionalProperty = CreateAdditionalPropertyEntry(item.FilterfeldID.Value, item.Eintrag);
                    AdditionalProperties.Add(additionalProperty);
                }
            }
        }

        private AdditionalPropertyEntryViewModel CreateAdditionalPropertyEntry(int FilterfeldID, string Eintrag)
        {
            // SingleOrDefault returns null for an unknown ID; callers check existence first,
            // because a null definition would throw below.
            var Item = Listings.Filterfelder.Where(m => m.ID == FilterfeldID).SingleOrDefault();

            // An empty stored entry falls back to the field's default value.
            return new AdditionalPropertyEntryViewModel()
            {
                Bezeichnung = Item.Bezeichnung,
                DatenTyp = Item.Datentyp,
                IsLink = Item.DatentypIsLink,
                Eintrag = Eintrag ?? Item.Standardwert
            };
        }
        #endregion
    }
}
