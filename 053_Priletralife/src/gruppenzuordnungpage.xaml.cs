/*
 * Lists the groups of one GruppenArt for the current client and lets the user add, edit, delete,
 * merge, archive, unarchive and print them, or, when opened for selection, pick groups and hand
 * them back. Loading runs in two phases: LoadDataAsyncBegin clears the list, LoadDataAsync pages
 * groups out of the database on a worker and passes each one to LoadDataAsyncPartial, then
 * LoadDataAsyncComplete starts LoadExtraData, which fills in the members of the static groups
 * before DataLoaded restores the selection. Commands change entities on the shared db context and
 * call SavePage, and they remove entries from the view model's list only after SavePage succeeds.
 * LoadDataAsync, LoadExtraData and SaveData do their database work inside dbLock.
 */
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq;
using Raldero.Components;
using Raldero.Components.Binding;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Printing;
using Priletra.Navigator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Raldero.Components.GridControl;
using Priletra.life.data;
using DevExpress.Xpf.Grid;
using Raldero.Types.Enums;
using Raldero.Components.GridColumns;
using Raldero.Types.NativeTypes;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.DynGruppenSource;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for GruppenzuordnungPage.xaml
    /// </summary>
    public partial class GruppenzuordnungPage : BasePage
    {
        /// <summary>
        /// Busy text shown while LoadExtraData reads group members, both after the first load and
        /// after a retry from DataLoaded.
        /// </summary>
        private static readonly string ExtraLoadText = "Zusätzliche Gruppeninformationen werden abgerufen...";

        /// <summary>
        /// Taken from the page's XAML resources in the constructor and shared by every command
        /// handler and load step on this page.
        /// </summary>
        private readonly GruppenViewModel ViewModel;

        /// <summary>
        /// When a live page is passed, the name comes from its view model and modal state;
        /// otherwise Params must hold a GruppenArt first, and any second entry marks selection
        /// mode. For example, Params { Teilnehmergruppe, true } gives
        /// "GruppenzuordnungPage[Teilnehmergruppe(Auswahl)]".
        /// </summary>
        public static string GetPageName(object[]? Params = null, BasePageCore Page = null)
        {
            if(Page as GruppenzuordnungPage is GruppenzuordnungPage p)
                return nameof(GruppenzuordnungPage) + "[" + p.ViewModel.GruppenArt + (p.IsModal ? "(Auswahl)" : "") + "]";

            return nameof(GruppenzuordnungPage) + "[" + (GruppenArt)Params[0] + (Params.Length > 1 ? "(Auswahl)" : "") + "]";
        }

        /// <summary>
        /// Each command name packs a key, a title and a description separated by '|'.
        /// </summary>
        public static RoutedCommand ArchiveCommand = new("Gruppe_ARC|Gruppen archivieren|Ermöglicht es die Gruppen zu archivieren bzw. die Archivierung aufzuheben.", typeof(GruppenzuordnungPage));
        public static RoutedCommand ToggleArchivCommand = new("ShowGruppen_ARC|Archivierte Gruppen anzeigen|Gestattet es zwischen archivierten und nicht archivierten Gruppen hinund her zu schalten.", typeof(GruppenzuordnungPage));
        private ActionMenuItem _ShowArchivMenuItem;
        private ActionMenuItem _ArchivMenuItem;

        public static RoutedCommand AddCommand = new("Gruppe_ADD|Gruppe hinzufügen|erstellt eine neue Gruppe", typeof(GruppenzuordnungPage));
        /// <summary>
        /// Unlike the other commands, this one is created without a name.
        /// </summary>
        public static RoutedCommand EditCommand = new();
        public static RoutedCommand CombineGroupCommand = new("Gruppe_COMBINE|Gruppen zusammenführen|Erlaubt es, mehrere Gruppen zu einer zusammenzuführen.", typeof(GruppenzuordnungPage));
        public static RoutedCommand DelCommand = new("Gruppe_DEL|Gruppe entfernen|entfernt eine Gruppe", typeof(GruppenzuordnungPage));

        /// <summary>
        /// The view model is a XAML resource, so it can only be looked up after InitializeComponent
        /// has loaded the markup.
        /// </summary>
        public GruppenzuordnungPage(GruppenArt GruppenArt)
        {
            InitializeComponent();

            ViewModel = (GruppenViewModel)FindResource("ViewModel");
            ViewModel.GruppenArt = GruppenArt;
        }

        /// <summary>
        /// Selection mode: the context menu is switched off, so AddCommand and DelCommand cannot
        /// execute, and the caller decides whether dynamic groups are listed.
        /// </summary>
        public GruppenzuordnungPage(GruppenArt GruppenArt, bool ShowDynamicGroups) : this(GruppenArt)
        {
            ViewModel.ShowDynamicGroups = ShowDynamicGroups;
            ViewModel.ContextMenuEnabled = false;
        }

        /// <summary>
        /// Returns Mandant whatever page name or flag is passed.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Mandant;
        }

        /// <summary>
        /// Like the static overload, this ignores its argument and always reports Mandant.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Mandant;
        }

        /// <summary>
        /// Init is set only when the first parameter is a GruppenArt; any other parameters leave
        /// the page state untouched.
        /// </summary>
        public override void NavigatedTo(object[]? Params)
        {
            if (Params?.FirstOrDefault() != null && Params.First() is GruppenArt)
            {
                ViewModel.GruppenArt = (GruppenArt)Params[0];
                // A bool second parameter means selection mode. For example, { Mitgliedergruppe }
                // enables the menu, while { Mitgliedergruppe, false } disables it.
                ViewModel.ContextMenuEnabled = Params.Length == 1 || !(Params[1] is bool);
                // Outside selection mode dynamic groups always show. In selection mode the bool
                // decides: { Mitgliedergruppe, true } shows them and { Mitgliedergruppe, false }
                // hides them.
                ViewModel.ShowDynamicGroups = ViewModel.ContextMenuEnabled || (bool)Params[1];

                Init = true;
            }
        }

        /// <summary>
        /// Builds the same texts as RightsTitle, but from navigation parameters instead of a live
        /// page. It throws when the first parameter is missing or is not a GruppenArt, and also for
        /// any GruppenArt not listed below.
        /// </summary>
        public static string getTitle(params object[] Params)
        {
            if (Params?.FirstOrDefault() != null && Params.First() is GruppenArt)
            {
                // A bool second parameter means selection mode. For example, { Fallgruppe, true }
                // gives "Fallgruppen auswählen" and { Fallgruppe } gives "Fallgruppen
                // konfigurieren".
                bool modal = (Params.Length > 1 && Params[1] is bool);
                string onlyDd = modal ? "auswählen" : "konfigurieren";
                switch ((GruppenArt)Params[0])
                {
                    case GruppenArt.Teilnehmergruppe: return "Tn-Gruppen " + onlyDd;
                    case GruppenArt.Mitgliedergruppe: return "Mitgliedergruppen " + onlyDd;
                    case GruppenArt.Mitarbeitergruppe: return "Mitarbeitergruppen " + onlyDd;
                    case GruppenArt.Fallgruppe: return "Fallgruppen " + onlyDd;
                    default: throw new NotImplementedException("unbekannte Gruppenart");
                }
            }
            throw new NotImplementedException("unbekannte Parameter");
        }

        /// <summary>
        /// The wording depends on IsModal and falls back to the base title for any other
        /// GruppenArt. The empty setter discards assigned values, so the text always follows the
        /// current state.
        /// </summary>
        public override string RightsTitle { get => IsModal ? ViewModel.GruppenArt switch { GruppenArt.Teilnehmergruppe => "Tn-Gruppen auswählen", GruppenArt.Mitgliedergruppe => "Mitgliedergruppen auswählen", GruppenArt.Mitarbeitergruppe => "Mitarbeitergruppen auswählen", GruppenArt.Fallgruppe => "Fallgruppen auswählen", _ => base.RightsTitle } : ViewModel.GruppenArt switch { GruppenArt.Teilnehmergruppe => "Tn-Gruppen konfigurieren", GruppenArt.Mitgliedergruppe => "Mitgliedergruppen konfigurieren", GruppenArt.Mitarbeitergruppe => "Mitarbeitergruppen konfigurieren", GruppenArt.Fallgruppe => "Fallgruppen konfigurieren", _ => base.RightsTitle }; set { } }
        /// <summary>
        /// Like RightsTitle, this is computed from GruppenArt and ignores any value that is set.
        /// </summary>
        public override string RightsDescription { get => ViewModel.GruppenArt switch { GruppenArt.Teilnehmergruppe => "Dieser Programmbereich enthält die Gruppen, denen Teilnehmer zugeordnet werden können", GruppenArt.Mitgliedergruppe => "Dieser Programmbereich enthält die Gruppen, denen Mitglieder zugeordnet werden können", GruppenArt.Mitarbeitergruppe => "Dieser Programmbereich enthält die Gruppen, denen Mitarbeiter zugeordnet werden können", GruppenArt.Fallgruppe => "Dieser Programmbereich enthält die Gruppen, denen Fälle zugeordnet werden können", _ => base.RightsDescription }; set { } }

        /// <summary>
        /// In selection mode only the close entry is offered, so the two archive menu fields stay
        /// null there.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Save, false);
            if (!IsModal)
            {
                AddMenuItem(AddCommand, "Gruppe hinzufügen", Icons.GroupAdd, true);
                AddMenuItem(EditCommand, "Gruppe bearbeiten", Icons.Edit, false, IconColors.Blue, IconColors.Yellow);
                AddMenuItem(DelCommand, "Gruppe entfernen", Icons.Delete, false, IconColors.Red);
                AddMenuItem(CombineGroupCommand, "Gruppen zusammenführen", "cleanup-small", true);
                AddMenuItem(ToggleArchivCommand, null, "Archivierte Gruppen anzeigen", "archive-box-small", "QlYellowDark", "Transparent", true);
                // The menu item is taken as the last entry right after it is added, so
                // ToggleArchivCommandExecuted can relabel it later. The two archive fields are
                // always assigned together here.
                _ShowArchivMenuItem = ActionMenu.LastOrDefault() as ActionMenuItem;
                AddMenuItem(ArchiveCommand, "ARCHIVE", "Gruppe archivieren", "archive-box-secure-small", "QlYellowDark", "Transparent", false);
                _ArchivMenuItem = ActionMenu.LastOrDefault() as ActionMenuItem;
            }
        }

        /// <summary>
        /// ShowArchived decides the direction. The normal list archives the selected groups, while
        /// the archive view unarchives them. In both cases the groups drop out of the current view
        /// once the change is saved.
        /// </summary>
        private void ArchiveCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A snapshot is taken because RemoveGruppe changes the view model while the groups are
            // still being iterated.
            var Gruppen = ViewModel.SelectedGruppen.ToArray();
            if (!ViewModel.ShowArchived)
            {
                if (Msg.Show("Gruppenverwaltung", Gruppen.Length == 1 ? "Gruppe archivieren" : "Gruppen archivieren", (Gruppen.Length == 1 ? "Soll die Gruppe" : $"Sollen die {Gruppen.Length} Gruppen") + " archiviert werden?<br />Es ist nicht möglich nach archivierten Gruppen zu Filtern.", MsgButtons.YesNo, MsgIcons.Warning) == MsgResult.Yes)
                {
                    foreach (var G in Gruppen)
                    {
                        // Archiving stamps the flag, the time and the user's acronym. Unarchiving
                        // further down clears only the Archiviert flag.
                        var TDAT = G.DbEntry.TechDaten;
                        TDAT.Archiviert = true;
                        TDAT.ArchiviertDatum = DateTime.Now;
                        TDAT.ArchiviertUser = MainModule.ActUser.Acronym;
                    }

                    // Groups stay in the list if saving fails; they are removed only once the
                    // archived state is stored.
                    if (SavePage())
                    {
                        foreach (var G in Gruppen)
                            ViewModel.RemoveGruppe(G);

                        TeilnehmerFilter.Refresh();

                        Msg.Show("Gruppenverwaltung", Gruppen.Length == 1 ? "Gruppe archiviert" : "Gruppen archiviert", (Gruppen.Length == 1 ? "Die Gruppe wurde" : "Die Gruppen wurden") + " erfolgreich archiviert.", MsgButtons.Ok, MsgIcons.Info);
                    }
                }
            }
            else if (Msg.Show("Gruppenverwaltung", "Archivierung aufheben", "Sie haben dann wieder die Möglichkeit Personen nach " + (Gruppen.Length == 1 ? "dieser Gruppe" : "diesen Gruppen") + " zu filtern.", MsgButtons.YesNo, MsgIcons.Warning) == MsgResult.Yes)
            {
                // ArchiviertDatum and ArchiviertUser keep their earlier values here.
                foreach (var G in Gruppen)
                    G.DbEntry.TechDaten.Archiviert = false;

                if (SavePage())
                {
                    foreach (var G in Gruppen)
                        ViewModel.RemoveGruppe(G);

                    TeilnehmerFilter.Refresh();

                    Msg.Show("Gruppenverwaltung", "Archivierung aufgehoben", (Gruppen.Length == 1 ? "Die Gruppe" : "Die Gruppen") + " steht wieder im Personenfilter zur Verfügung.", MsgButtons.Ok, MsgIcons.Info);
                }
            }
        }

        /// <summary>
        /// Enabled as soon as at least one group is selected, in either direction.
        /// </summary>
        private void ArchiveCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedGruppen != null && ViewModel.SelectedGruppen.Any();
        }

        /// <summary>
        /// LoadDataAsync reads ShowArchived when it starts, so the flag must be flipped before
        /// RefreshData for the reload to list the other set of groups.
        /// </summary>
        private void ToggleArchivCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.ShowArchived = !ViewModel.ShowArchived;
            // Both archive menu items exist only outside selection mode, where ActivateActionMenu
            // sets them together.
            if (_ShowArchivMenuItem != null)
            {
                if (ViewModel.ShowArchived)
                {
                    _ShowArchivMenuItem.Header = "Zurück zu den Gruppen";
                    _ArchivMenuItem.Header = "Archivierung aufheben";
                }
                else
                {
                    _ShowArchivMenuItem.Header = "Archivierte Gruppen anzeigen";
                    _ArchivMenuItem.Header = "Gruppe archivieren";
                }
            }

            RefreshData(null);
        }

        private void ToggleArchivCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Passing only the GruppenArt, without an ID, opens the edit page for a new group.
        /// </summary>
        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            MainModule.NavigateTo(typeof(GruppeBearbeitenPage), new object[] { ViewModel.GruppenArt }, GruppeBearbeitenPage.getTitle(ViewModel.GruppenArt));
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.ContextMenuEnabled;
        }

        /// <summary>
        /// In selection mode this command confirms the choice by returning the selected groups
        /// instead of opening an editor.
        /// </summary>
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsModal)
                ModalReturnValue = GetReturnValue();
            else
            {
                // Groups assigned globally span all clients, so only a global administrator may
                // open them for editing.
                if (ViewModel.SelectedGruppe.GruppenZuordnung == GruppenZuordnung.Global && !IdentityManager.User.IsGlobalAdmin)
                {
                    Msg.Show("Gruppenverwaltung", "Bearbeitung nicht möglich", "Die Gruppe kann nicht bearbeitet werden, da mandantenübergreifende Gruppen nur von globalen Administratoren bearbeitet werden können.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.Ok, MsgIcons.Warning, MsgResult.Ok);
                    return;
                }

                // The group ID is passed after the GruppenArt, so the edit page loads the existing
                // group; its name goes into the page title.
                MainModule.NavigateTo(typeof(GruppeBearbeitenPage), [ViewModel.GruppenArt, ViewModel.SelectedGruppe.ID], GruppeBearbeitenPage.getTitle(ViewModel.GruppenArt, ViewModel.SelectedGruppe.Bezeichnung));
            }
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.SelectedGruppe != null;
        }

        /// <summary>
        /// Merges the selected groups into one the user picks. Scope assignments and members of the
        /// other groups are copied into the target, and the other groups are soft-deleted, all in
        /// one SavePage call.
        /// </summary>
        private void CombineGroupCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Gruppen = ViewModel.SelectedGruppen.ToArray();

            // CanExecute already allows a single selection, so the two-group minimum is enforced
            // here with a hint.
            if (Gruppen.Length < 2)
            {
                Msg.Show("Gruppenverwaltung", "Gruppen zusammenführen", "Markieren sie zwei oder mehr Gruppen, um diese zu einer Gruppe zusammen zu führen.");
                return;
            }

            // All groups must share the same scope kind. For example, a global group and a client
            // group cannot be merged.
            if (Gruppen.Select(x => x.GruppenZuordnungOrdered).Distinct().Count() > 1)
            {
                Msg.Show("Gruppenverwaltung", "Gruppen zusammenführen", "Sie haben Gruppen unterschiedlicher Art ausgewählt." +
                    "<br/>Es können nur Gruppen zusammengeführt werden, die von derselben Art (global, mandantenabhängid, auftragsabhängig, standortabhängig) sind.", MsgButtons.Ok, MsgIcons.Warning);
                return;
            }

            // Tn is filled in only by LoadExtraData, so it is still null while members are
            // loading.
            if (Gruppen.Any(x => x.Tn == null))
            {
                Msg.Show("Gruppenverwaltung", "Gruppen zusammenführen", "Es fehlen noch Daten, um die Gruppen zusammenzuführen." +
                    "<br/><br/>Warten Sie, bis der Ladevorgang abgeschlossen ist.");
                return;
            }

            // The dialog returns the chosen group ID or null. Only an int result continues, so
            // cancelling leaves everything unchanged.
            if (Dialog.ShowSelectDialog<int?>(typeof(ChooseListPage), "Die primäre Gruppe wählen:", ds => { ds.FixedHeight = 400; ds.FixedWidth = 400; },
                    Gruppen.Select(x => new KeyValuePair<int, string>(x.ID, x.Bezeichnung)).ToList()) is int ZielID)
            {
                var ZielGruppe = Gruppen.FirstOrDefault(x => x.ID == ZielID);
                if (ZielGruppe != null)
                {
                    // Reference comparison separates the target from the groups merged into it.
                    var Quellen = Gruppen.Where(x => x != ZielGruppe).ToArray();

                    // zielTns is grown during the loop, so a member found in several source groups
                    // is added only once.
                    List<GruppeViewModel.TnClass> zielTns = ZielGruppe.Tn.ToList();
                    var zielzuordnungen = ZielGruppe.Zuordnungen;

                    foreach (var Gruppe in Quellen)
                    {
                        // A source scope is copied only if no target scope already covers it, and
                        // a null field on the target acts as a wildcard. For example, target
                        // {MandantID 5} covers source {MandantID 5, AuftragID 7}, but source
                        // {MandantID 6} is added. A target entry with every field null covers all
                        // scopes.
                        var Zustände = Gruppe.DbEntry.Filterzuordnung.ToArray();
                        for(var i=0;i<Zustände.Length; ++i)
                        {
                            var ZustItem = Zustände[i];

                            if (!ZielGruppe.DbEntry.Filterzuordnung.Any(x =>
                                ((!x.AuftragID.HasValue) || (x.AuftragID == ZustItem.AuftragID))
                                && ((!x.MandantID.HasValue) || (x.MandantID == ZustItem.MandantID))
                                && ((!x.StandortID.HasValue) || (x.StandortID == ZustItem.StandortID))
                            ))
                            {
                                ZielGruppe.DbEntry.Filterzuordnung.Add(new TeilnehmerFilterzuordnung()
                                {
                                    AuftragID = ZustItem.AuftragID,
                                    MandantID = ZustItem.MandantID,
                                    StandortID = ZustItem.StandortID
                                });
                            }
                        }

                        // Members match on the person plus the participation, and a null
                        // participation only equals null. So person 10 without a participation and
                        // person 10 with participation 3 count as two entries.
                        var gTns = Gruppe.Tn.ToArray();
                        for (var i = 0; i < gTns.Length; i++)
                        {
                            var Tn = gTns[i];
                            // Each new member is added both to the in-memory list and to the
                            // entity's Teilnehmer collection, so the view and the database stay in
                            // step.
                            if (!zielTns.Any(x => x.PersonID == Tn.PersonID && ((!x.TeilnahmeverlaufID.HasValue && !Tn.TeilnahmeverlaufID.HasValue) || (x.TeilnahmeverlaufID.HasValue && Tn.TeilnahmeverlaufID.HasValue && x.TeilnahmeverlaufID.Value == Tn.TeilnahmeverlaufID.Value))))
                            {
                                zielTns.Add(Tn);
                                ZielGruppe.DbEntry.Teilnehmer.Add(new TeilnehmerfilterReg() { PersonID = Tn.PersonID, TeilnahmeverlaufID = Tn.TeilnahmeverlaufID });
                            }
                        }

                        // The display text of the target's scopes is extended with each source's
                        // text, separated by ", ".
                        if (!string.IsNullOrWhiteSpace(Gruppe.Zuordnungen))
                            zielzuordnungen += ", " + Gruppe.Zuordnungen;

                        // Source groups are soft-deleted by setting the flag, user and time on
                        // TechDaten; they are not removed from the database.
                        Gruppe.TechDaten.Geloescht = true;
                        Gruppe.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                        Gruppe.TechDaten.GeloeschtDatum = DateTime.Now;
                    }

                    ZielGruppe.Tn = zielTns;
                    ZielGruppe.Zuordnungen = zielzuordnungen;

                    // On success only the merged-away groups leave the list. On failure the list
                    // is reloaded with RefreshData instead.
                    if (SavePage())
                    {
                        foreach (var x in Quellen)
                            ViewModel._Gruppen.Remove(x);
                    }
                    else
                        RefreshData(null);
                }
            }
        }

        private void CombineGroupCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.SelectedGruppen != null && ViewModel.SelectedGruppen.Any();
        }

        /// <summary>
        /// With at most one group selected, members are counted in the database. With several, the
        /// loaded TnCount is used, and groups that still have members are left out without further
        /// notice.
        /// </summary>
        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Gruppen = (ViewModel.SelectedGruppen?.ToArray());
            if (Gruppen == null || Gruppen.Length < 2)
            {
                // Only live members count: the person must not be deleted, and a linked
                // participation, if present, must not be deleted either.
                var tnCnt = db.TeilnehmerfilterReg.Where(t => t.KategorieID == ViewModel.SelectedGruppe.ID
                    && t.Person.TechDaten.Geloescht == false && (t.TeilnahmeverlaufID == null || t.Teilnahmeverlauf.TechDaten.Geloescht == false)).Count();

                if (tnCnt > 0)
                {
                    Msg.Show("Gruppenverwaltung", "Gruppe entfernen", "Die Gruppe \"" + ViewModel.SelectedGruppe.Bezeichnung + $"\" kann nicht gelöscht werden, da ihr noch {(tnCnt == 1 ? "ein Teilnehmer angehört" : $"{tnCnt} Teilnehmer angehören")}. Entfernen Sie alle Teilnehmer aus der Gruppe, bevor Sie diese löschen.", MsgButtons.Ok, MsgIcons.Exclam);
                    return;
                }

                // Soft-deletes the group. If SavePage fails, the three fields are reset so the
                // entity matches what is stored again.
                var gr = ViewModel.SelectedGruppe;

                if (Msg.Show("Gruppenverwaltung", "Gruppe entfernen", "Die Gruppe \"" + gr.Bezeichnung + "\" wird gelöscht. Forfahren?", MsgButtons.YesNo, MsgIcons.Delete, MsgResult.No) == MsgResult.Yes)
                {
                    var grtd = gr.TechDaten;
                    grtd.Geloescht = true;
                    grtd.GeloeschtDatum = DateTime.Now;
                    grtd.GeloeschtUser = MainModule.ActUser.Acronym;
                    if (SavePage())
                    {
                        ViewModel._Gruppen.Remove(gr);
                    }
                    else
                    {
                        grtd.Geloescht = false;
                        grtd.GeloeschtDatum = null;
                        grtd.GeloeschtUser = null;
                    }
                }
            }
            else
            {
                // A null TnCount counts as empty. For example, with 5 groups selected of which 2
                // are empty, only those 2 are offered for deletion.
                var emptyGroups = Gruppen.Where(x => x.TnCount == null || x.TnCount.Value == 0).Select(x => x.ID).Distinct().ToArray();

                if (emptyGroups.Length == 0)
                {
                    Msg.Show("Gruppenverwaltung", "Gruppen entfernen", $"Die {Gruppen.Length} gewählten Gruppen können nicht gelöscht werden, da Ihnen noch Teilnehmer zugeordnet sind. Entfernen Sie erst alle Teilnehmer aus den Gruppen, bevor Sie diese löschen.", MsgButtons.Ok, MsgIcons.Exclam);
                    return;
                }
                else if (emptyGroups.Length == 1)
                {
                    // When exactly one selected group is empty, the single-group wording is used
                    // for the prompt.
                    var gr = Gruppen.Single(x => emptyGroups.Contains(x.ID));
                    if (Msg.Show("Gruppenverwaltung", "Gruppe entfernen", "Die Gruppe \"" + gr.Bezeichnung + "\" wird gelöscht. Fortfahren?", MsgButtons.YesNo, MsgIcons.Delete, MsgResult.No) == MsgResult.Yes)
                    {
                        var grtd = gr.TechDaten;
                        grtd.Geloescht = true;
                        grtd.GeloeschtDatum = DateTime.Now;
                        grtd.GeloeschtUser = MainModule.ActUser.Acronym;
                        if (SavePage())
                        {
                            ViewModel._Gruppen.Remove(gr);
                        }
                        else
                        {
                            grtd.Geloescht = false;
                            grtd.GeloeschtDatum = null;
                            grtd.GeloeschtUser = null;
                        }
                    }
                }
                else
                {
                    // Only the empty groups are kept, and the prompt counts them, not the whole
                    // selection.
                    var selGroups = Gruppen.Where(x => emptyGroups.Contains(x.ID)).ToArray();
                    if (Msg.Show("Gruppenverwaltung", "Gruppen entfernen", $"Die {selGroups.Length} ausgewählten Gruppen werden gelöscht. Fortfahren?", MsgButtons.YesNo, MsgIcons.Delete, MsgResult.No) == MsgResult.Yes)
                    {
                        foreach (var gr in selGroups)
                        {
                            var grtd = gr.TechDaten;
                            grtd.Geloescht = true;
                            grtd.GeloeschtDatum = DateTime.Now;
                            grtd.GeloeschtUser = MainModule.ActUser.Acronym;
                        }

                        // All soft-deletes are stored in one SavePage call, so they succeed or are
                        // reverted together.
                        if (SavePage())
                        {
                            foreach (var gr in selGroups)
                            {
                                ViewModel._Gruppen.Remove(gr);
                            }
                        }
                        else
                        {
                            // Undoes the soft-delete on every group so the in-memory entities
                            // match the stored state after a failed save.
                            foreach (var gr in selGroups)
                            {
                                var grtd = gr.TechDaten;
                                grtd.Geloescht = false;
                                grtd.GeloeschtDatum = null;
                                grtd.GeloeschtUser = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs the context menu, so deletion is never possible in selection mode.
        /// </summary>
        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.ContextMenuEnabled && ((ViewModel.SelectedGruppen != null && ViewModel.SelectedGruppen.Any()) || ViewModel.SelectedGruppe != null);
        }

        /// <summary>
        /// Pages through the matching groups. Each page is read under dbLock and each group is
        /// handed on separately, so the list fills while later pages are still being read. It
        /// returns null because the results already went through PartialdataLoaded.
        /// </summary>
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);

            var MandantID = IdentityManager.ClientId; // Muss vorher in Variable gespeichert werden!! Threadsicherheit;
            // The enum value is compared as an int against KategorieArt in the query.
            var ArtAsInt = (int)ViewModel.GruppenArt;
            var ShowDynamicGroups = ViewModel.ShowDynamicGroups; // Muss vorher in Variable gespeichert werden!! Threadsicherheit;
            var ShowArchived = ViewModel.ShowArchived;

            GruppeViewModel[] GruppenBasisdaten;
            // The page size doubles before each query while it is below 1500: 200, 400, 800, then
            // 1600 for every later page. Loading stops at the first page shorter than its size.
            // For example, 500 groups load as 200, then 300 of 400.
            var V = 100;
            
            int cnt = 0;
            int itm = 0;
            do
            {
                if (V < 1500)
                    V *= 2;

                // db is shared with LoadExtraData and SaveData, which take the same lock.
                using (dbLock.EnterScope())
                {
                    // This break leaves the whole do loop; the break in the foreach below only
                    // stops handing on groups, and the next pass ends here.
                    if (worker.CancellationPending)
                        break;

                    // The query keeps groups that are not deleted, match the archive view and the
                    // kind, and are dynamic only when allowed. A group qualifies if it belongs to
                    // this client, or if it has no client and either no scoped assignments at all
                    // or an assignment that reaches the client directly, through a contract's
                    // client, or through a site's company.
                    GruppenBasisdaten = db.Teilnehmerfilter.Where(g => !g.TechDaten.Geloescht
                        && g.TechDaten.Archiviert == ShowArchived
                        && g.KategorieArt == ArtAsInt 
                            && (ShowDynamicGroups || !g.IstDynamischerFilter)
                            && ((g.MandantID != null && g.MandantID == MandantID)
                                || (g.MandantID == null
                                    && (!db.TeilnehmerFilterzuordnung.Any(z => z.TeilnehmerfilterID == g.ID && (z.MandantID != null || z.AuftragID != null || z.StandortID != null))
                                        || db.TeilnehmerFilterzuordnung.Any(z => z.TeilnehmerfilterID == g.ID && z.MandantID == MandantID)
                                        || db.TeilnehmerFilterzuordnung.Any(z => z.TeilnehmerfilterID == g.ID && z.Auftrag.MandantenID == MandantID)
                                        || db.TeilnehmerFilterzuordnung.Any(z => z.TeilnehmerfilterID == g.ID && z.Standort.FirmaId == MandantID)))))
                        .Select(g => new
                        {
                            Gruppe = g,
                            Zuordnungen = db.TeilnehmerFilterzuordnung.Where(z => z.TeilnehmerfilterID == g.ID
                            && (z.MandantID != null
                            || z.AuftragID != null
                            || z.StandortID != null)).ToList()
                        }).OrderBy(a => a.Zuordnungen.Any() ? 
                                (a.Zuordnungen.FirstOrDefault().MandantID != null ? 1 
                                    : (a.Zuordnungen.FirstOrDefault().StandortID != null ? 2 : 3)) : 0)
                            .ThenBy(a => a.Gruppe.Bezeichnung).Skip(itm).Take(V).ToList().Select(a => new GruppeViewModel(a.Gruppe)).ToArray();
                }

                foreach (var GruppenBasisdatum in GruppenBasisdaten)
                {
                    if (worker.CancellationPending)
                        break;

                    PartialdataLoaded(GruppenBasisdatum);
                }

                // itm advances by the rows actually read, so the next page starts right after this
                // one.
                cnt = GruppenBasisdaten.Count();
                itm += cnt;
            } while (cnt == V);

            return null;
        }

        /// <summary>
        /// Receives each group handed to PartialdataLoaded and appends it to the backing list.
        /// </summary>
        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            ViewModel._Gruppen.Add((GruppeViewModel)PartialLoadedData);
        }

        /// <summary>
        /// Runs on a worker thread after the groups are listed: reads the members of each static
        /// group (person, participation and its contract). Dynamic groups compute their members
        /// themselves. Returns null when done, or the exception, which DataLoaded offers to retry.
        /// </summary>
        private object LoadExtraData(object state)
        {
            try
            {
                foreach (var Gruppe in ((GruppeViewModel[])state).Where(g => !g.IsDynamicGroup))
                {
                    // The lock is taken per group, so other users of db can get in between groups.
                    // The query projects four values, and TnClass is built in memory after
                    // ToArray.
                    using (dbLock.EnterScope())
                        Gruppe.Tn = db.TeilnehmerfilterReg.Where(r => r.KategorieID == Gruppe.ID)
                            .Select(r => new { r.PersonID, r.TeilnahmeverlaufID, r.Person.Name, Auftrag = r.Teilnahmeverlauf.Auftrag.Anzeigename })
                            .ToArray()
                            .Select(r => new GruppeViewModel.TnClass { PersonID = r.PersonID, TeilnahmeverlaufID = r.TeilnahmeverlaufID, TnName = r.Name, Auftrag = r.Auftrag })
                            .ToArray();
                }
                return null;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }

        private void DataLoaded(object obj)
        {
            // An exception returned by LoadExtraData arrives here in place of null.
            if (obj is Exception ex)
            {
                // Abort only clears the busy state. Retry sets the busy text again and reruns
                // LoadExtraData on a fresh snapshot of the list.
                if (ViewModel is { } gpvm)
                {
                    switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.AbortRetry, MsgIcons.Exclam, MsgResult.Abort, ex))
                    {
                        case MsgResult.Abort:
                            gpvm.ClearBusy();
                            break;
                        case MsgResult.Retry:
                            gpvm.SetBusy(ExtraLoadText);
                            ThreadHelper.BeginAsyncThenDispatcher(LoadExtraData, DataLoaded, ViewModel._Gruppen.ToArray());
                            break;
                    }
                }
            }
            else
            {
                // The search hits are rebuilt here, once the members they are matched on are loaded.
                ViewModel.RestoreSelection();
                ViewModel.ClearBusy();
            }
        }

        /// <summary>
        /// Returning false on Retry tells the base page to run the load again. On success,
        /// the members of all groups are requested, and selection is restored once they are loaded.
        /// </summary>
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // On Abort the method falls through and returns true, so the page stays with whatever
            // groups were loaded.
            if (Exception != null)
            {
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.AbortRetry, MsgIcons.Exclam, MsgResult.Abort, Exception))
                {
                    case MsgResult.Abort: ViewModel.ClearBusy(); break;
                    case MsgResult.Retry: return false;
                }
            }
            else
            {
                ViewModel.SetBusy(ExtraLoadText);
                // Raised once after all pages are added, so bindings to Gruppen refresh with the
                // complete list.
                ViewModel.Changed(nameof(ViewModel.Gruppen));

                // Hier werden noch weitere daten angefragt...
                ThreadHelper.BeginAsyncThenDispatcher(LoadExtraData, DataLoaded, ViewModel._Gruppen.ToArray());
            }

            return true;
        }

        /// <summary>
        /// Runs before the worker starts: the list is cleared so the pages from LoadDataAsync are
        /// appended to an empty collection.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Gruppen werden vom Server abgerufen...");
            ViewModel.Clear();
            return true;
        }

        /// <summary>
        /// In selection mode this is what EditCommandExecuted stores as ModalReturnValue; the
        /// selected view models are returned as they are.
        /// </summary>
        public override object? GetReturnValue()
        {
            return ViewModel.SelectedGruppen;
        }

        /// <summary>
        /// The report gets the selected group, its members, and the loaded groups split into four
        /// lists by scope kind. Each list entry exposes Tn2 under the name GruppenTeilnehmer.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
            var NavSettings = new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties("Gruppenverwaltung", "", null);
            NavSettings.Add("Gruppe", "ausgewählte_Gruppe", "ausgewählte_Gruppe_");
            NavSettings.Add("Teilnehmer", "ausgewählte_Teilnehmer", "ausgewählte_Teilnehmer_");
            NavSettings.Add("MandantGruppen").Add("Tn2", "GruppenTeilnehmer");
            NavSettings.Add("GlobaleGruppen").Add("Tn2", "GruppenTeilnehmer");
            NavSettings.Add("StandortGruppen").Add("Tn2", "GruppenTeilnehmer");
            NavSettings.Add("AuftragGruppen").Add("Tn2", "GruppenTeilnehmer");

            Dictionary<string, object> parameter = new();
            // The report receives the enum's description text as its Modus parameter, not the enum
            // value.
            parameter.Add("Modus", ViewModel.GruppenArt.GetEnumDescription(true));

            base.Print(PrintDocument.Druck_Gruppen, new
                {
                    ausgewählte_Gruppe = ViewModel.SelectedGruppe,
                    MandantGruppen = ViewModel.Gruppen.Where(x => x.GruppenZuordnung == GruppenZuordnung.Mandant).ToList(),
                    GlobaleGruppen = ViewModel.Gruppen.Where(x => x.GruppenZuordnung == GruppenZuordnung.Global).ToList(),
                    StandortGruppen = ViewModel.Gruppen.Where(x => x.GruppenZuordnung == GruppenZuordnung.Standort).ToList(),
                    AuftragGruppen = ViewModel.Gruppen.Where(x => x.GruppenZuordnung == GruppenZuordnung.Auftrag).ToList(),
                    ausgewählte_Teilnehmer = ViewModel.SelectedGruppe?.Tn2 ?? []
                },
                NavSettings, parameter, Preview, Design, false);
        }

        /// <summary>
        /// With Cancel set nothing is written and true is returned. A false return, after Abort or
        /// Retry in the error prompt, tells SavePage callers the save failed, which makes them
        /// revert or reload.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            try
            {
                if (!Cancel)
                {
                    var DoTnAnmReload = false;
                    using (dbLock.EnterScope())
                    {
                        // DetectChanges makes property edits on tracked entities show up as
                        // Modified before the state entries are read.
                        db.DetectChanges();

                        // The entries are copied with ToList, so detaching or removing
                        // FilterfelderTn rows inside the loop does not change what is being
                        // iterated.
                        var Updated = db.ObjectStateManager.GetObjectStateEntries(Microsoft.EntityFrameworkCore.EntityState.Added | Microsoft.EntityFrameworkCore.EntityState.Modified).ToList();

                        foreach (var stentry in Updated)
                        {
                            // Each changed FilterfelderTn also stamps its participation's change
                            // date and user.
                            if (stentry.Entity is FilterfelderTn u)
                            {
                                if (u.Teilnahmeverlauf != null)
                                {
                                    var td = u.Teilnahmeverlauf.TechDaten;
                                    td.GeaendertDatum = DateTime.Now;
                                    td.GeaendertUser = MainModule.ActUser.Acronym;
                                }

                                // An empty Eintrag means the field has no value. A new row is
                                // detached so it is never inserted, and a stored row is deleted.
                                if (string.IsNullOrWhiteSpace(u.Eintrag))
                                {
                                    if (stentry.State == Microsoft.EntityFrameworkCore.EntityState.Added)
                                        db.Detach(u);
                                    else
                                        db.FilterfelderTn.Remove(u);
                                }
                                else
                                {
                                    // Any field with a value marks the pages that show these
                                    // values for reloading once the save has gone through.
                                    DoTnAnmReload = true;
                                }
                            }
                        }

                        db.SaveChanges();
                    }

                    // This runs after SaveChanges and outside the lock, so the reloads see the
                    // stored data.
                    if (DoTnAnmReload)
                    {
                        // The TnData flags choose which person list to reload; the pages after
                        // this block are reloaded in every case.
                        if (TnData != null)
                        {
                            if (TnData.IsTeilnehmer)
                                MustReload(typeof(TeilnehmerPage));
                            else if (TnData.IsFall)
                                MustReload(typeof(FällePage));
                            else if (TnData.IsMitarbeiter)
                                MustReload(typeof(MitarbeiterPage));
                            else if (TnData.IsMitglied)
                            {
                                MustReload(typeof(MitgliederPage));
                                MustReload(typeof(MitgliedschaftenPage));
                            }
                        }

                        MustReload(typeof(Content.Teilnahme.Views.TnPage));
                        MustReload(typeof(GruppenzuordnungPage));
                        MustReload(typeof(SdPersonPage));
                        MustReload(typeof(TeilnehmerListen));

                        // Dynamic groups are recomputed because their members may depend on the
                        // changed field values.
                        DynGruppenSource.Singelton.UpdateDynamicGroups();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Ignore counts as success, so callers go on as if the data were stored.
                if (Msg.Show(Priletra.life.Resources.Strings.TopError, "Fehler beim Speichern", "Die Daten konnten nicht gespeichert werden. Dies kann u.a. vorkommen, wenn Ihre Netzwerkverbindung instabil ist.", MsgButtons.AbortRetryIgnore, MsgIcons.Exclam, MsgResult.Abort, ex) == MsgResult.Ignore)
                    return true;
                else
                    return false; // Warten bis verbindung wieder steht
            }
        }
    }
}
