/*
 * WPF page for editing one group of people of a given GruppenArt: its name, its assignments to
 * Mandanten, Standorte or Aufträge, its members and its responsibilities. NavigatedTo sets
 * GruppenArt and GruppenID and marks the page for reloading. LoadDataAsync then queries db on a
 * background worker and returns an object array, and LoadDataAsyncPartial and
 * LoadDataAsyncComplete copy that data into the shared ViewModel. Adding or removing members
 * writes TeilnehmerfilterReg rows and saves at once through base.SavePage; the view model lists
 * change only when that save succeeds. SaveData checks the assignment and admin rules before it
 * writes, and UpdateCanSave keeps PageIsInEditMode equal to the inverse of the view model's
 * CanSave. Every db access from commands runs inside dbLock.EnterScope().
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Types;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Content.Orga;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Priletra.Navigator;
using System;
using static Priletra.common.MainClass;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Priletra.life
{
    public partial class GruppeBearbeitenPage : BasePage, IWeakEventListener
    {
        /// <summary>
        /// The command name packs three pipe-separated parts: a key, a short title and a
        /// description. The executed handler of the same name in this class reads its parameter as
        /// null, "DIALOG" or "DIALOGCONTINUE".
        /// </summary>
        public static RoutedCommand AddPersonCommand = new RoutedCommand("Person_ADD|Person einbuchen|Erlaubt es der Gruppe eine Weitere Person hinzuzufügen.", typeof(GruppeBearbeitenPage));
        public static RoutedCommand EditPersonCommand = new RoutedCommand("Person_EDIT|Person bearbeiten|Erlaubt es eine Person in der Gruppe zu bearbeiten.", typeof(GruppeBearbeitenPage));
        /// <summary>
        /// Its handlers expect the parameter "Selected" or "Invalid"; the executed handler throws
        /// ArgumentOutOfRangeException for any other value.
        /// </summary>
        public static RoutedCommand DelPersonCommand = new RoutedCommand("Person_DEL|Person entfernen|Erlaubt es eine Person aus der Gruppe zu entfernen.", typeof(GruppeBearbeitenPage));

        /// <summary>
        /// Executing it appends an empty assignment row, which the user then fills with a Mandant,
        /// a Standort or an Auftrag according to GruppenZuordnung.
        /// </summary>
        public static RoutedCommand AddZuordnungCommand = new RoutedCommand("Zuordnung_ADD|Zuordnung hinzufügen|erlaubt es die Gruppe einem Mandanten, einem Standort oder einem Auftrag zuzuordnen", typeof(GruppeBearbeitenPage));
        public static RoutedCommand DelZuordnungCommand = new RoutedCommand("Zuordnung_DEL|Zuordnung entfernen|erlaubt es die Zuordnung der Gruppe zu einem Mandanten, einem Standort oder einem Auftrag zu entfernen", typeof(GruppeBearbeitenPage));

        /// <summary>
        /// Unlike the commands above, these two are created without a name string.
        /// </summary>
        public static RoutedCommand EditFieldsCommand = new RoutedCommand();
        public static RoutedCommand EditFilterCommand = new RoutedCommand();

        /// <summary>
        /// Set once in the constructor from DataContext and shared by every handler, load step and
        /// save step of the page.
        /// </summary>
        private readonly GroupEditViewModel ViewModel;

        /// <summary>
        /// Null while a new, not yet saved group is edited; SaveData sets it to the generated ID
        /// after the first successful write.
        /// </summary>
        private int? GruppenID;
        /// <summary>
        /// Selects the titles, the rights texts and the dialog headers, and becomes KategorieArt
        /// when LoadDataAsync creates a new group.
        /// </summary>
        public GruppenArt GruppenArt;
        /// <summary>
        /// Last CanSave result seen by UpdateCanSave; it starts as true, so a first computation
        /// that also yields true changes nothing and raises no notification.
        /// </summary>
        private bool _LastUpdateCanSave = true;

        /// <summary>
        /// ViewModel is read from DataContext only after InitializeComponent has loaded the page
        /// markup, and Parent links the view model back to this page. Registering with an empty
        /// property name delivers every PropertyChanged of the view model to ReceiveWeakEvent,
        /// without the view model holding a strong reference to the page.
        /// </summary>
        private GruppeBearbeitenPage()
            : base()
        {
            InitializeComponent();
            ViewModel = (GroupEditViewModel)DataContext;
            ViewModel.Parent = this;
            System.ComponentModel.PropertyChangedEventManager.AddListener(ViewModel, this, string.Empty);
        }

        /// <summary>
        /// Opens an existing group: runs the GruppenArt constructor and the private constructor
        /// first, then stores the ID that LoadDataAsync will query.
        /// </summary>
        public GruppeBearbeitenPage(GruppenArt Art, int ID)
            : this(Art)
        {
            this.GruppenID = ID;
        }

        public GruppeBearbeitenPage(GruppenArt Art)
            : this()
        {
            this.GruppenArt = Art;
        }

        /// <summary>
        /// The static variant ignores both arguments and always reports that no responsibility kind
        /// applies, as the instance override does.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.KeineZuständigkeit;

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.KeineZuständigkeit;
        }

        /// <summary>
        /// Params[0] is the GruppenArt and an optional Params[1] the group ID. Init is set only
        /// when the target differs from the current state, so navigating again to the same group
        /// keeps the loaded data. Example: with art Teilnehmergruppe and ID 5 loaded,
        /// (Teilnehmergruppe, 5) changes nothing, while (Teilnehmergruppe, 7) or (Fallgruppe, 5)
        /// triggers a reload.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            if (Params.Length == 2)
            {
                // True when no ID is held yet, when the requested ID differs from the held one, or
                // when the art differs.
                if (!this.GruppenID.HasValue || !(Convert.ToInt32(Params[1]) == this.GruppenID.GetValueOrDefault() & this.GruppenID.HasValue) || this.GruppenArt != (GruppenArt)Params[0])
                {
                    this.GruppenArt = (GruppenArt)Params[0];
                    this.GruppenID = Convert.ToInt32(Params[1]);
                    this.Init = true;
                }
            }
            else if (this.GruppenID.HasValue || this.GruppenArt != (GruppenArt)Params[0])
            {
                this.GruppenArt = (GruppenArt)Params[0];
                this.GruppenID = new int?();
                this.Init = true;
            }
        }

        /// <summary>
        /// A non-blank name gets a trailing space so it sits between the kind and the verb.
        /// Example: (Fallgruppe, "Nord") gives "Fallgruppe Nord bearbeiten", while (Fallgruppe,
        /// null) or a whitespace name gives "Fallgruppe bearbeiten"; an art without its own case
        /// starts with "Gruppe".
        /// </summary>
        public static string getTitle(GruppenArt Art, string Gruppenname = null)
        {
            if (string.IsNullOrWhiteSpace(Gruppenname))
            {
                Gruppenname = string.Empty;
            }
            else
            {
                Gruppenname = Gruppenname + " ";
            }
            switch (Art)
            {
                case GruppenArt.Teilnehmergruppe:
                    return "Teilnehmergruppe " + Gruppenname + "bearbeiten";
                case GruppenArt.Mitarbeitergruppe:
                    return "Mitarbeitergruppe " + Gruppenname + "bearbeiten";
                case GruppenArt.Mitgliedergruppe:
                    return "Mitgliedergruppe " + Gruppenname + "bearbeiten";
                case GruppenArt.Fallgruppe:
                    return "Fallgruppe " + Gruppenname + "bearbeiten";
                default:
                    return "Gruppe " + Gruppenname + "bearbeiten";
            }
        }

        /// <summary>
        /// The rights title follows the current GruppenArt, so the same page class yields a
        /// separate right for each kind of group; any other art falls back to the base title.
        /// </summary>
        public override string RightsTitle
        {
            get
            {
                switch (this.GruppenArt)
                {
                    case GruppenArt.Teilnehmergruppe:
                        return "Teilnehmergruppe bearbeiten";
                    case GruppenArt.Mitarbeitergruppe:
                        return "Mitarbeitergruppe bearbeiten";
                    case GruppenArt.Mitgliedergruppe:
                        return "Mitgliedergruppe bearbeiten";
                    case GruppenArt.Fallgruppe:
                        return "Fallgruppe bearbeiten";
                    default:
                        return base.RightsTitle;
                }
            }
            // The empty setter discards assigned values, so the title always comes from
            // GruppenArt.
            set
            {
            }
        }

        /// <summary>
        /// Follows the same art switch as RightsTitle; the setter below discards assigned values as
        /// well.
        /// </summary>
        public override string RightsDescription
        {
            get
            {
                switch (this.GruppenArt)
                {
                    case GruppenArt.Teilnehmergruppe:
                        return "In diesem Programmbereich kann eine Teilnehmergruppe konfiguriert werden";
                    case GruppenArt.Mitarbeitergruppe:
                        return "In diesem Programmbereich kann eine Mitarbeitergruppe konfiguriert werden";
                    case GruppenArt.Mitgliedergruppe:
                        return "In diesem Programmbereich kann eine Mitgliedergruppe konfiguriert werden";
                    case GruppenArt.Fallgruppe:
                        return "In diesem Programmbereich kann eine Fallgruppe konfiguriert werden";
                    default:
                        return base.RightsDescription;
                }
            }
            set
            {
            }
        }

        /// <summary>
        /// The menu item for changing the dynamic membership conditions is added only when
        /// IsDynamicEnabled is true at the moment the menu is built.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(new RoutedEventHandler(this.CloseAndSaveActionMenu), "Speichern & schließen", BasePageCore.Icons.save);
            AddMenuItem(new RoutedEventHandler(this.CancelActionMenu), "Abbrechen", BasePageCore.Icons.cancel, false, BasePageCore.IconColors.red);
            AddMenuItem(AddPersonCommand, "Mitglieder hinzufügen", BasePageCore.Icons.user_add);
            AddMenuItem(DelPersonCommand, "Mitglieder entfernen", BasePageCore.Icons.user_delete, false, BasePageCore.IconColors.red);
            if (this.ViewModel.GruppeViewModel.IsDynamicEnabled)
                AddMenuItem(EditFilterCommand, "Mitgliedsschaftbedingungen ändern", BasePageCore.Icons.user_edit, true, BasePageCore.IconColors.blue);
            AddMenuItem(EditFieldsCommand, "Einstellungen für die Merkmale", BasePageCore.Icons.setting, true, BasePageCore.IconColors.darkgreen);
        }

        /// <summary>
        /// UpdateCanSave runs first so that PageIsInEditMode matches the current CanSave before
        /// ClosePage(false) decides. If the page could not be closed, a message explains the most
        /// likely reason: the page is still loading, the name is blank, or the chosen kind of
        /// assignment has no value.
        /// </summary>
        public override void CloseAndSaveActionMenu(object sender, RoutedEventArgs e)
        {
            UpdateCanSave();
            if (ClosePage(false))
                return;
            if (!this.IsLoaded)
                Msg.Show("Gruppe bearbeiten", "Speichern nicht möglich", "Die Gruppe kann nicht gespeichert werden, weil Sie noch geladen wird.", MsgButtons.Continue, MsgIcons.Warning, MsgResult.Ok, null);
            else if (this.ViewModel != null && !this.ViewModel.GruppeViewModel.CanSave)
            {
                // A blank group name is reported before any missing assignment, so at most one
                // message is shown.
                if (string.IsNullOrWhiteSpace(this.ViewModel.GruppeViewModel.Bezeichnung))
                    Msg.Show("Gruppe speichern", "Speichern nicht möglich", "Die Gruppe kann nicht gespeichert werden, weil der Gruppenname ungültig ist.", MsgButtons.Continue, MsgIcons.Warning, MsgResult.Ok, null);
                else
                {
                    switch (this.ViewModel.GruppeViewModel.GruppenZuordnung)
                    {
                        case GruppenZuordnung.Mandant:
                            Msg.Show("Gruppe bearbeiten", "Speichern nicht möglich", "Die Gruppe kann nicht gespeichert werden, weil der Gruppe noch kein Mandant zugeordnet wurde.", MsgButtons.Continue, MsgIcons.Warning, MsgResult.Ok, null);
                            break;
                        case GruppenZuordnung.Standort:
                            Msg.Show("Gruppe bearbeiten", "Speichern nicht möglich", "Die Gruppe kann nicht gespeichert werden, weil der Gruppe noch kein Standort zugeordnet wurde.", MsgButtons.Continue, MsgIcons.Warning, MsgResult.Ok, null);
                            break;
                        case GruppenZuordnung.Auftrag:
                            Msg.Show("Gruppe bearbeiten", "Speichern nicht möglich", "Die Gruppe kann nicht gespeichert werden, weil der Gruppe noch kein Auftrag zugeordnet wurde.", MsgButtons.Continue, MsgIcons.Warning, MsgResult.Ok, null);
                            return;
                        default:
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Edit mode is cleared before the base cancel runs, so the base logic sees the page as no
        /// longer being edited.
        /// </summary>
        public override void CancelActionMenu(object sender, RoutedEventArgs e)
        {
            this.PageIsInEditMode = false;
            base.CancelActionMenu(sender, e);
        }

        /// <summary>
        /// Refreshing the edit-mode flag before the base check makes the close decision use the
        /// current CanSave state.
        /// </summary>
        public override bool canClose(bool silent)
        {
            UpdateCanSave();
            return base.canClose(silent);
        }

        /// <summary>
        /// With no parameter, a selection dialog returns people or participations. Each one gets a
        /// TeilnehmerfilterReg row unless an identical row already exists, and the group is saved
        /// immediately. The "DIALOG" and "DIALOGCONTINUE" parameters hand the work to the view
        /// model instead.
        /// </summary>
        private void AddPersonCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter == null)
            {
                // The parameter object supplies the assignment IDs, the kind of assignment, the
                // group art and the already present person and participation IDs, which are passed
                // on to the TeilnehmerPage selection dialog in that order.
                GroupSelectionParameter groupSelectionParameter = this.ViewModel.GetGroupSelectionParameter();
                string header = "Teilnehmer zur Gruppe hinzufügen";
                switch (groupSelectionParameter.KategorieArt)
                {
                    case GruppenArt.Mitarbeitergruppe:
                        header = "Mitarbeiter zur Gruppe hinzufügen";
                        break;
                    case GruppenArt.Mitgliedergruppe:
                        header = "Mitglieder zur Gruppe hinzufügen";
                        break;
                    case GruppenArt.Fallgruppe:
                        header = "Fall zur Gruppe hinzufügen";
                        break;
                    default:
                        header = "Teilnehmer zur Gruppe hinzufügen";
                        break;
                };
                IEnumerable<TeilnehmerPage.TeilnehmerAnschrift> teilnehmerAnschriftenEnumerable = Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), header, new object[]
                    {
                    groupSelectionParameter.ZuordnungIds,
                        groupSelectionParameter.GruppenZuordnung,
                        groupSelectionParameter.KategorieArt,
                        groupSelectionParameter.ExistingPersonIds,
                        groupSelectionParameter.ExistingTeilnahmeIds
                    });

                // A null result from the dialog leaves the group untouched.
                if (teilnehmerAnschriftenEnumerable != null)
                {
                    // Builds a row view model for each selected entry; RowNumberColumWidth.Value
                    // is copied from the group view model so the new rows line up with the rows
                    // already shown.
                    LinkedList<GruppenTnViewModel> tmpMitglieder = new LinkedList<GruppenTnViewModel>();
                    foreach (TeilnehmerPage.TeilnehmerAnschrift ta in teilnehmerAnschriftenEnumerable)
                    {
                        tmpMitglieder.AddLast(new GruppenTnViewModel
                        {
                            PersonId = ta.ID,
                            TeilnahmeId = ta.TvID,
                            Status = ta.Status.HasValue ? (Teilnahmestatus)ta.Status.Value : (Teilnahmestatus?)null,
                            AuftragID = ta.AuftragID,
                            StandortID = ta.StandortID,
                            MandantID = ta.MandantID,
                            Auftrag = ta.Auftrag,
                            Name = new NameType { Anrede = ta.Anrede, Nachname = ta.Nachname, Vorname = ta.Vorname },
                            RowNumberColumWidth = this.ViewModel.GruppeViewModel.RowNumberColumWidth.Value
                        });
                    }

                    // Entries with a participation are matched by TeilnahmeId and entries without
                    // one by PersonId, the same split the registration rows use.
                    var tnIDs = new List<int>();
                    var tvIDs = new List<int?>();
                    foreach (GruppenTnViewModel mitglied in tmpMitglieder)
                    {
                        if (mitglied.TeilnahmeId == null)
                            tnIDs.Add(mitglied.PersonId);
                        else
                            tvIDs.Add(mitglied.TeilnahmeId.Value);
                    }

                    using (dbLock.EnterScope())
                    {
                        // Finds this group's existing registrations for the selection: rows whose
                        // participation is in tvIDs and neither it nor its Auftrag is deleted or
                        // archived, or person-only rows (no participation) whose person is in
                        // tnIDs. Only PersonID and TeilnahmeverlaufID are fetched, for the
                        // duplicate check below.
                        var entries = db.TeilnehmerfilterReg.Where(d => d.KategorieID == ViewModel.GruppeViewModel.ID 
                                                                        && (tvIDs.Contains(d.TeilnahmeverlaufID)
                                                                            && d.Teilnahmeverlauf.TechDaten.Geloescht == false && d.Teilnahmeverlauf.TechDaten.Archiviert == false
                                                                            && (d.Teilnahmeverlauf.AuftragID == null || (d.Teilnahmeverlauf.Auftrag.TechDaten.Geloescht == false && d.Teilnahmeverlauf.Auftrag.TechDaten.Archiviert == false))
                                                                        || d.TeilnahmeverlaufID == null && tnIDs.Contains(d.PersonID)))
                             .Select(d => new { d.PersonID, d.TeilnahmeverlaufID }).ToArray();

                        // A new row is created only when no fetched row has both the same
                        // participation ID and the same person ID. Example: person 12 already
                        // registered without a participation is skipped when selected again
                        // without one, but gets a new row when selected with participation 40.
                        foreach (GruppenTnViewModel Tn in tmpMitglieder)
                        {
                            if (!entries.Any(d => d.TeilnahmeverlaufID == Tn.TeilnahmeId && d.PersonID == Tn.PersonId))
                            {
                                TeilnehmerfilterReg newEntry = new TeilnehmerfilterReg()
                                {
                                    KategorieID = this.ViewModel.GruppeViewModel.ID,
                                    PersonID = Tn.PersonId,
                                    TeilnahmeverlaufID = Tn.TeilnahmeId
                                };
                                // The new row is added through the group's Teilnehmer collection
                                // and also kept as the member's OriginalItem.
                                this.ViewModel.GruppeViewModel.DbEntry.Teilnehmer.Add(newEntry);
                                Tn.OriginalItem = newEntry;
                            }
                        }

                            (ViewModel.GruppeViewModel.DbEntry.TechDaten ?? (ViewModel.GruppeViewModel.DbEntry.TechDaten = new TechDatenType())).GeaendertUser =
                                MainModule.ActUser?.Acronym;
                        // Stamps the group's TechDaten with the current user and time, creating
                        // TechDaten when it is missing, so the group row is written together with
                        // the new registrations.
                        ViewModel.GruppeViewModel.DbEntry.TechDaten.GeaendertDatum = DateTime.Now;

                        // The visible lists are updated only after a successful save; each added
                        // member then gets RestoreOriginalValues, as loaded members do in
                        // LoadDataAsync.
                        if (base.SavePage())
                        {
                            foreach (GruppenTnViewModel Tn in tmpMitglieder)
                            {
                                this.ViewModel.GruppeViewModel.Mitglieder.Add(Tn);
                                this.ViewModel.GruppeViewModel.MitgliederMandant.Add(Tn);
                                this.ViewModel.GruppeViewModel.FinalizedMembers.Add(Tn);
                                Tn.RestoreOriginalValues();
                            }
                        }

                    }
                }
            }
            else if (e.Parameter.ToString() == "DIALOG")
                this.ViewModel.StartAddPersonByDialog();
            else if (e.Parameter.ToString() == "DIALOGCONTINUE")
                this.ViewModel.StartContinueMembershipByDialog();
        }

        /// <summary>
        /// Manual membership changes are refused for dynamic groups and while the page is loading
        /// or not fully loaded. "DIALOGCONTINUE" also requires a selection whose first entry
        /// reports CanContinueMembership.
        /// </summary>
        private void AddPersonCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !this.ViewModel.GruppeViewModel.IsDynamicGroup && !this.IsLoading && this.IsLoadedComplete;

            if (e.CanExecute && e.Parameter != null)
            {
                if (e.Parameter.ToString() == "DIALOGCONTINUE")
                {
                    e.CanExecute = this.ViewModel.GruppeViewModel.SelectedTeilnehmer != null
                        && this.ViewModel.GruppeViewModel.SelectedTeilnehmer.Any()
                        && this.ViewModel.GruppeViewModel.SelectedTeilnehmer.First().CanContinueMembership();
                }
            }
        }

        /// <summary>
        /// Editing is delegated entirely to the view model; the matching CanExecute below requires
        /// a selection and a non-dynamic, fully loaded group.
        /// </summary>
        private void EditPersonCommandExecuted(object sender, ExecutedRoutedEventArgs e) { this.ViewModel.StartEditPerson(); }
        private void EditPersonCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.ViewModel.GruppeViewModel.GetSelectedTeilnehmer != null
                && this.ViewModel.GruppeViewModel.GetSelectedTeilnehmer.Any()
                && !this.ViewModel.GruppeViewModel.IsDynamicGroup
                && !this.IsLoading && this.IsLoadedComplete;
        }

        /// <summary>
        /// "Selected" removes the selected rows and "Invalid" removes every member flagged
        /// IsInvalid. After confirmation the matching registration rows are deleted and saved, and
        /// the view model lists change only if the save succeeds.
        /// </summary>
        private void DelPersonCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            List<GruppenTnViewModel> tmpMitglieder = new List<GruppenTnViewModel>();
            GruppenTnViewModel[] dellList;
            switch (e.Parameter as string)
            {
                case "Selected":
                    dellList = this.ViewModel.GruppeViewModel.GetSelectedTeilnehmer.ToArray();
                    break;
                case "Invalid":
                    dellList = this.ViewModel.GruppeViewModel.Members.Where(x => x.IsInvalid).ToArray();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Each line lists the name and, when present, the period, joined with "<br/>" for the
            // message box. Example: "- Name (Zeitraum)<br/>- Name".
            string details = string.Join("<br/>", dellList.Select(x => "- " + x.NameString + (x.Zeitraum.IsEmpty ? "" : $" ({x.Zeitraum})")));

            // An empty list returns without any dialog; otherwise any answer except Yes ends the
            // action without changes.
            if (!dellList.Any() || Msg.Show("Gruppenverwaltung", "Gruppenmitglieder entfernen", "Sind Sie sicher, dass folgende Gruppenmitglieder entfernt werden sollen?:<br/><br/>" + details, MsgButtons.YesNo, MsgIcons.Question, MsgResult.No, null) != MsgResult.Yes)
                return;

            // Participation IDs identify rows with a participation, and person IDs, collected once
            // each, identify person-only rows.
            var tnIDs = new List<int>();
            var tvIDs = new List<int?>();
            foreach (GruppenTnViewModel Tn in dellList)
            {
                tmpMitglieder.Add(Tn);
                if (Tn.TeilnahmeId != null)
                    tvIDs.Add(Tn.TeilnahmeId.Value);
                else if (!tnIDs.Contains(Tn.PersonId))
                    tnIDs.Add(Tn.PersonId);
            }

            using (dbLock.EnterScope())
            {
                // Selects every registration of this group whose participation is in tvIDs, or
                // which has no participation and whose person is in tnIDs, and marks each one for
                // removal in db.
                var entries = db.TeilnehmerfilterReg.Where(d => d.KategorieID == ViewModel.GruppeViewModel.ID
                                                               && (tvIDs.Contains(d.TeilnahmeverlaufID)
                                                                   || (d.TeilnahmeverlaufID == null && tnIDs.Contains(d.PersonID)))
                                                               ).ToArray();

                foreach (var entryToRemove in entries)
                {
                    db.TeilnehmerfilterReg.Remove(entryToRemove);
                }
            }

            // Marks the group row as changed before saving, like the manual stamping in the add
            // path.
            ViewModel.GruppeViewModel.DbEntry.TechDaten.ChangedNow();
            if (base.SavePage())
            {
                foreach (var removedMember in tmpMitglieder)
                {
                    this.ViewModel.GruppeViewModel.Mitglieder.Remove(removedMember);
                    this.ViewModel.GruppeViewModel.MitgliederMandant.Remove(removedMember);
                    this.ViewModel.GruppeViewModel.FinalizedMembers.Remove(removedMember);
                }
            }
        }

        /// <summary>
        /// Both cases require a non-dynamic, fully loaded group. "Selected" also needs a selection
        /// and "Invalid" at least one invalid member; any other parameter leaves CanExecute at its
        /// default.
        /// </summary>
        private void DelPersonCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            switch (e.Parameter as string)
            {
                case "Selected":
                    e.CanExecute = this.ViewModel.GruppeViewModel.GetSelectedTeilnehmer != null
                                   && this.ViewModel.GruppeViewModel.GetSelectedTeilnehmer.Any()
                                   && !this.ViewModel.GruppeViewModel.IsDynamicGroup
                                   && !this.IsLoading && this.IsLoadedComplete;
                    break;
                case "Invalid":
                    e.CanExecute = !this.ViewModel.GruppeViewModel.IsDynamicGroup
                                   && !this.IsLoading && this.IsLoadedComplete
                                   && this.ViewModel.GruppeViewModel.Members.Any(x => x.IsInvalid);
                    break;
            }
        }

        /// <summary>
        /// The new, empty assignment entity goes both into the group entity's collection and,
        /// wrapped, into the view model list, so that edits in the view reach the entity.
        /// </summary>
        private void AddZuordnungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            TeilnehmerFilterzuordnung Entry = new TeilnehmerFilterzuordnung();
            this.ViewModel.GruppeViewModel.DbEntry.Filterzuordnung.Add(Entry);
            this.ViewModel.GruppeViewModel.Filterzuordnungen.Add(new GruppeZuordnungViewSource(Entry, this.ViewModel.GruppeViewModel));
        }
        /// <summary>
        /// Adding is allowed only when no empty row of the current kind exists and at least one
        /// available item is not yet used. The first condition also ensures that .Value in the
        /// second never meets null. Example: Mandanten {1, 2} with one row for Mandant 1 allows
        /// adding; rows for 1 and 2 do not.
        /// </summary>
        private void AddZuordnungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            switch (this.ViewModel.GruppeViewModel.GruppenZuordnung)
            {
                case GruppenZuordnung.Auftrag:
                    e.CanExecute = !this.ViewModel.GruppeViewModel.Filterzuordnungen.Any(x => x.AuftragID == null)
                                   && this.ViewModel.GruppeViewModel.Aufträge.Any(x => !this.ViewModel.GruppeViewModel.Filterzuordnungen.Any(y => y.AuftragID.Value == x.Key))
                                   && !this.IsLoading && this.IsLoadedComplete;
                    break;

                case GruppenZuordnung.Standort:
                    e.CanExecute = !this.ViewModel.GruppeViewModel.Filterzuordnungen.Any(x => x.StandortID == null)
                                   && this.ViewModel.GruppeViewModel.Standorte.Any(x => !this.ViewModel.GruppeViewModel.Filterzuordnungen.Any(y => y.StandortID.Value == x.Key))
                                   && !this.IsLoading && this.IsLoadedComplete;
                    break;

                case GruppenZuordnung.Mandant:

                    e.CanExecute = !this.ViewModel.GruppeViewModel.Filterzuordnungen.Any(x => x.MandantID == null)
                                   && this.ViewModel.GruppeViewModel.Mandanten.Any(x => !this.ViewModel.GruppeViewModel.Filterzuordnungen.Any(y => y.MandantID.Value == x.Key))
                                   && !this.IsLoading && this.IsLoadedComplete;
                    break;
                // A group without any kind of assignment never accepts assignment rows.
                case GruppenZuordnung.Nicht:
                    e.CanExecute = false;
                    break;
            }
        }
        /// <summary>
        /// CanSave counts as true while the page is not loaded. Edit mode is the inverse of the
        /// result, and a CanSave notification is raised only when the value changes. Example: once
        /// loaded with a blank name, CanSave false turns edit mode on and notifies once; further
        /// calls with the same result do nothing.
        /// </summary>
        private void UpdateCanSave()
        {
            var canSave = !IsLoaded || ViewModel?.GruppeViewModel?.CanSave == true;
            if (_LastUpdateCanSave != canSave)
            {
                _LastUpdateCanSave = canSave;
                PageIsInEditMode = !_LastUpdateCanSave;
                ViewModel?.GruppeViewModel?.Changed(nameof(GruppeViewModel.CanSave));
            }
        }

        /// <summary>
        /// Receives the weak PropertyChanged events registered in the constructor. Only changes of
        /// Bezeichnung, GruppenZuordnung or GruppenZuordnungLocked recompute CanSave, but every
        /// PropertyChanged event is reported as handled; other event types return false.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (e is PropertyChangedEventArgs)
            {
                if (new string[]{
                    nameof(GruppeViewModel.Bezeichnung),
                    nameof(GruppeViewModel.GruppenZuordnung),
                    nameof(GruppeViewModel.GruppenZuordnungLocked),
                }.Contains(((PropertyChangedEventArgs)e).PropertyName))
                {
                    UpdateCanSave();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// With more than one row, the row passed as parameter is cleared and removed from the
        /// entity collection, from the view model and, if db tracks it, from db. With one row its
        /// IDs are cleared instead, and with none an empty row is created, so at least one row
        /// always stays for editing.
        /// </summary>
        private void DelZuordnungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.ViewModel.GruppeViewModel.Filterzuordnungen.Count > 1)
            {
                // The command parameter must be a GruppeZuordnungViewSource; its IDs are cleared
                // before removal.
                var ze1 = (GruppeZuordnungViewSource)e.Parameter;
                ze1.AuftragID = null;
                ze1.StandortID = null;
                ze1.MandantID = null;

                if (ze1.AuftragID == null && ze1.StandortID == null && ze1.AuftragID == null)
                {
                    this.ViewModel.GruppeViewModel.DbEntry.Filterzuordnung.Remove(ze1.DbEntry);
                    this.ViewModel.GruppeViewModel.Filterzuordnungen.Remove(ze1);
                    // Only an entity that db already tracks is removed from db.
                    if (db.IsInContext(ze1.DbEntry))
                    {
                        db.Remove(ze1.DbEntry);
                    }
                }
            }
            else
            {
                var ze1 = this.ViewModel.GruppeViewModel.Filterzuordnungen.FirstOrDefault();
                if (ze1 == null)
                {
                    TeilnehmerFilterzuordnung Entry = new TeilnehmerFilterzuordnung();
                    this.ViewModel.GruppeViewModel.DbEntry.Filterzuordnung.Add(Entry);
                    this.ViewModel.GruppeViewModel.Filterzuordnungen.Add(new GruppeZuordnungViewSource(Entry, this.ViewModel.GruppeViewModel));
                }
                else
                {
                    ze1.AuftragID = null;
                    ze1.StandortID = null;
                    ze1.MandantID = null;
                }
            }
        }

        /// <summary>
        /// Enabled with two or more rows, or with exactly one row that still holds any of the three
        /// IDs, so clearing that last row is possible.
        /// </summary>
        private void DelZuordnungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.ViewModel.GruppeViewModel.Filterzuordnungen.Count > 1
                           || this.ViewModel.GruppeViewModel.Filterzuordnungen.Count == 1
                           && (this.ViewModel.GruppeViewModel.Filterzuordnungen.Single().MandantID != null
                               || this.ViewModel.GruppeViewModel.Filterzuordnungen.Single().StandortID != null
                               || this.ViewModel.GruppeViewModel.Filterzuordnungen.Single().AuftragID != null)
                           && !this.IsLoading && this.IsLoadedComplete;
        }

        /// <summary>
        /// Opens the field settings page in a tab, passing this page's type as its only parameter.
        /// </summary>
        private void EditFieldsCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(MerkmaleConfigPage),
                                            new object[] { typeof(GruppeBearbeitenPage) },
                                            "Einstellungen für die Merkmale", Priletra.Navigator.PageManager.NewTabOption.Open, null, null, null);
        }

        private void EditFieldsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The dialog may change the dynamic conditions, so CanSave and edit mode are recomputed
        /// afterwards.
        /// </summary>
        private void EditFilterCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.EditDynamicFilterByDialog();
            UpdateCanSave();
        }

        /// <summary>
        /// Only dynamic groups have membership conditions to edit.
        /// </summary>
        private void EditFilterCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.ViewModel != null && this.ViewModel.GruppeViewModel.IsDynamicGroup;
        }

        /// <summary>
        /// Does nothing unless the manager allows a new responsibility for the loaded
        /// responsibility kinds. Pending changes are saved first; then a new entry, active from
        /// now, starts with the first allowed responsibility ID (0 when the list is empty) and is
        /// shown in a dialog. Only a confirmed entry is linked to the group, saved, and followed by
        /// a reload of employee data.
        /// </summary>
        internal void ZuständigkeitenControl_AddRequired()
        {
            if (!ZuständigkeitenManager.Instance.CanAddZuständigkeit(this.ViewModel.GruppeViewModel.Zuständigkeitarten))
                return;

            if (base.SavePage())
            {
                TeilnehmerfilterZuständigkeiten NewEntry = new TeilnehmerfilterZuständigkeiten
                {
                    ZustaendigkeitID = ZuständigkeitenManager.Instance.GetAllowedZuständigkeiten(this.ViewModel.GruppeViewModel.Zuständigkeitarten).Select(z => z.ID).FirstOrDefault(),
                    Status = (int)ResponsibilityState.Active,
                    Zeitraum = new ZeitraumType
                    {
                        Von = DateTime.Now,
                    }
                };
                // The entry is attached to the group entity only after the dialog is confirmed, so
                // a cancelled dialog leaves nothing to save.
                if (this.ViewModel.AddResponsibilityByDialog(NewEntry))
                {
                    NewEntry.Teilnehmerfilter = this.ViewModel.GruppeViewModel.DbEntry;
                    this.ViewModel.GruppeViewModel.Zuständigkeiten.Add(NewEntry);

                    if (base.SavePage())
                    {
                        this.ViewModel.GruppeViewModel.Changed(nameof(GruppeViewModel.Zuständigkeiten));
                        var e = db.Zustaendigkeiten.Single(d => d.ID == NewEntry.ZustaendigkeitID);

                        // Changes are detected again before the employee reload so that the
                        // entries just saved are examined.
                        db.DetectChanges();

                        ReloadMitarbeiterNames();
                    }
                }
            }
        }
        
        /// <summary>
        /// Every change reported by the responsibilities control is written at once.
        /// </summary>
        internal void ZuständigkeitenControl_DataChanged()
        {
            base.SavePage();
        }

        /// <summary>
        /// Copies one responsibility to groups the user selects. Groups that already have a current
        /// responsibility with the same ID, and the same employee, institution or contact where the
        /// source has one, are left out; every other selected group gets a copy, and all of it is
        /// saved in one SaveChanges.
        /// </summary>
        internal void ZuständigkeitenControl_Copy(ZustaendigkeitenBase Entry)
        {
            TeilnehmerfilterZuständigkeiten entry = (TeilnehmerfilterZuständigkeiten)Entry;

            // Only an explicit No cancels; any other result continues to the group selection.
            if (Msg.Show("Zuständigkeit kopieren", "Zuständigkeit kopieren", "Diese Aktion überträgt die gewählte Zuständigkeit auf andere Gruppen. Sollte die Zuständigkeit bei einer Gruppe bereits vorhanden sein, wird sie nur aktualisiert. Fortfahren?", MsgButtons.YesNo,
                    MsgIcons.Information, MsgResult.None, null) == MsgResult.No)
                return;
            List<TeilnehmerfilterZuständigkeiten> EntriesToCopy = new List<TeilnehmerfilterZuständigkeiten>();
            EntriesToCopy.Add(entry);
            Dialog.ShowSelectDialog<IEnumerable<GruppeViewModel>>(typeof(GruppenzuordnungPage), "Gruppen auswählen", x =>
            {
                using (dbLock.EnterScope())
                {
                    // Server time is the cutoff: a responsibility counts as current when its
                    // period has no end or ends at or after this time.
                    var time = db.ServerTime;

                    var GrIDs = x.Select(g => g.ID).ToArray();
                    var compVds = db.TeilnehmerfilterZuständigkeiten.Where(m => GrIDs.Contains(((TeilnehmerfilterZuständigkeiten)m).TeilnehmerfilterID)
                        && (m.Zeitraum.Bis == null || m.Zeitraum.Bis >= time)
                        && ((TeilnehmerfilterZuständigkeiten)m).ZustaendigkeitID == Entry.ZustaendigkeitID
                        && (Entry.MitarbeiterID == null || m.MitarbeiterID == Entry.MitarbeiterID)
                        && (Entry.InstitutionID == null || m.InstitutionID == Entry.InstitutionID)
                        && (Entry.KontaktID == null || m.KontaktID == Entry.KontaktID)
                    ).Select(y => y.TeilnehmerfilterID).ToArray();

                    // A deferred query, run during the foreach, that loads each remaining group
                    // with its responsibilities. Example: with selected IDs {3, 4, 5} and group 4
                    // already matching, copies go to groups 3 and 5.
                    var filtersToCopy = from gr in GrIDs
                                        where !compVds.Contains(gr)
                                        select db.Teilnehmerfilter.Where(i => i.ID == gr).Include(x => x.Zuständigkeiten).First();

                    // The source entry is reset to active from now before cloning, so every copy
                    // starts with that state. The source entry itself is changed too.
                    entry.Status = (int)ResponsibilityState.Active;
                    entry.Zeitraum = new ZeitraumType
                    {
                        Von = DateTime.Now,
                    };
                    foreach (var filterToCopy in filtersToCopy)
                    {
                        // The copy takes the responsibility's values, with a new key and its own
                        // period and technical data.
                        var EntryCopy = new TeilnehmerfilterZuständigkeiten { TechDaten = new TechDatenType(), Zeitraum = new ZeitraumType { Von = entry.Zeitraum.Von } };
                        // Only value-type and string properties are copied, so navigation
                        // properties stay unset. The ID is then reset to 0 and TeilnehmerfilterID,
                        // copied from the source, is replaced by the target group's ID.
                        EntriesToCopy.First().CopyProperties(EntryCopy, p => p.PropertyType.IsValueType || p.PropertyType == typeof(string));
                        EntryCopy.ID = 0;
                        EntryCopy.TeilnehmerfilterID = filterToCopy.ID;
                        filterToCopy.Zuständigkeiten.Add(EntryCopy);
                    }
                    db.SaveChanges();
                }
            }, GruppenArt, false);
        }

        /// <summary>
        /// A confirmed dialog saves and reloads employee data; a cancelled one makes db reject the
        /// changes to the entry so the dialog's edits do not stay pending. CanSave is recomputed in
        /// both cases.
        /// </summary>
        internal void ZuständigkeitenControl_EditRequired(TeilnehmerfilterZuständigkeiten Entry)
        {
            if (this.ViewModel.EditResponsibilityByDialog(Entry))
            {
                if (base.SavePage())
                    ReloadMitarbeiterNames();
            }
            else
                db.RejectChanges(Entry);
            UpdateCanSave();
        }

        /// <summary>
        /// Finds responsibilities that have an employee ID but no loaded employee and queries those
        /// employees inside the lock. The array is not kept, so the query matters only for its
        /// effect on db before DetectChanges runs.
        /// </summary>
        private void ReloadMitarbeiterNames()
        {
            if (this.ViewModel.GruppeViewModel.DbEntry.Zuständigkeiten.Where(z => z.Mitarbeiter == null && z.MitarbeiterID != null).Any())
            {
                var MitarbeiterIDs = this.ViewModel.GruppeViewModel.DbEntry.Zuständigkeiten.Where(z => z.Mitarbeiter == null && z.MitarbeiterID != null)
                 .Select(z => (int?)z.MitarbeiterID).ToList();
                using (dbLock.EnterScope())
                {
                    if (MitarbeiterIDs.Any())
                        db.Mitarbeiter.Where(d => MitarbeiterIDs.Contains(d.ID)).ToArray();
                    db.DetectChanges();
                }
            }
        }
        
        /// <summary>
        /// The view model is cleared on the UI thread at ApplicationIdle priority;
        /// Dispatcher.Invoke waits for it to finish before base.Clear runs.
        /// </summary>
        protected override void Clear()
        {
            Dispatcher.Invoke(() => { this.ViewModel.GruppeViewModel.Clear(); }, DispatcherPriority.ApplicationIdle);
            base.Clear();
        }

        /// <summary>
        /// Runs before the background load: it shows the busy text, empties the group view model
        /// and recomputes CanSave for the empty state.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            this.ViewModel.SetBusy("Gruppeneinstellungen werden abgerufen...");
            this.ViewModel.GruppeViewModel.Clear();
            UpdateCanSave();
            return true;
        }

        /// <summary>
        /// Runs on the worker thread with a renewed context, and GruppenID is copied to a local so
        /// the whole load uses one ID. Cancellation is checked between queries and returns null.
        /// The result is an array of the group, the responsibility kinds, the assignments, the
        /// Mandanten, the Standorte and the Aufträge, plus the members for an existing group.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            int? GruppenID = this.GruppenID;
            if (!worker.CancellationPending)
            {
                using (dbLock.EnterScope())
                {
                    var time = db.ServerTime;
                    //Mandanten
                    var mandantenColl = db.Mandanten.AsNoTracking().Where(m => m.TechDaten.Geloescht == false && m.TechDaten.Archiviert == false);
                    var mandanten = mandantenColl.Select(m => new KeyValuePair<int, string>(m.ID, m.Anzeigename)).ToArray();
                    if (worker.CancellationPending)
                        return null;
                    //Standorte
                    var standortColl = db.FirmenAdressen.AsNoTracking().Where(m => m.TechDaten.Geloescht == false && m.TechDaten.Archiviert == false
                                                                                   && m.FirmaId == IdentityManager.ClientId);
                    var standorte = standortColl.Select(m => new KeyValuePair<int, string>(m.ID, m.Anzeigename)).ToArray();
                    if (worker.CancellationPending)
                        return null;
                    //Aufträge
                    IQueryable<Auftraege> auftragColl = db.Auftraege.AsNoTracking().Where(m => m.TechDaten.Geloescht == false && m.TechDaten.Archiviert == false
                                                                                                && m.MandantenID == IdentityManager.ClientId);
                    var aufträge = auftragColl.Select(m => new KeyValuePair<int, string>(m.ID, m.Anzeigename)).ToArray();
                    if (worker.CancellationPending)
                        return null;
                    //Zuständigkeitsarten
                    var zustAll = db.Zustaendigkeiten.AsNoTracking().Where(m => m.MandantID == IdentityManager.ClientId && m.TechDaten.Geloescht == false && m.IstGruppenZust).OrderBy(m => m.Bezeichnung).ToArray();
                    if (worker.CancellationPending)
                        return null;

                    // For an existing group, loads in turn the members, the assignments, the
                    // responsibilities and the group entity itself, checking for cancellation
                    // after each step.
                    if (GruppenID.HasValue)
                    {
                        // Members are the group's registrations whose person is not deleted,
                        // either without a participation or with a participation that is neither
                        // deleted nor archived and whose Auftrag, if any, is also neither.
                        // StandortID comes from the Auftrag; without one it comes from the
                        // qualification stages: the current stage first (started by now, end open
                        // or not passed), then the latest start, else the earliest stage. Example:
                        // stage A started last month with no end wins over stage B starting next
                        // week; if only B existed, B would be used.
                        var tns = db.TeilnehmerfilterReg.Where(m => m.KategorieID == GruppenID &&
                                                                    m.Person.TechDaten.Geloescht == false)
                            .AsSplitQuery()
                            .AsNoTracking()
                            .Include(x => x.Person)
                            .Include(x => x.Teilnahmeverlauf)
                            .ThenInclude(x => x.Auftrag)
                            .Include(x => x.Teilnahmeverlauf)
                            .ThenInclude(x => x.Qualifizierungsstufen)
                            .Where(m => m.TeilnahmeverlaufID == null ||
                                        (m.Teilnahmeverlauf.TechDaten.Geloescht == false
                                         && m.Teilnahmeverlauf.TechDaten.Archiviert == false
                                         && (m.Teilnahmeverlauf.Auftrag == null || (m.Teilnahmeverlauf.Auftrag.TechDaten.Geloescht == false
                                                                                    && m.Teilnahmeverlauf.Auftrag.TechDaten.Archiviert == false))))
                            .ToArray()
                            .Select(m => new
                            {
                                TnReg = m,
                                Status = m.Teilnahmeverlauf?.Status,
                                Anzeigename = m.Teilnahmeverlauf?.Auftrag?.Anzeigename,
                                AuftragID = m.Teilnahmeverlauf?.AuftragID,
                                StandortID = m.Teilnahmeverlauf != null ? m.Teilnahmeverlauf.AuftragID != null ? m.Teilnahmeverlauf.Auftrag?.StandortID :
                                    m.Teilnahmeverlauf.Qualifizierungsstufen.Where(x => !x.TechDaten.Geloescht && (x.RealerZeitraum.Von == null || x.RealerZeitraum.Von.Value <= time))
                                        .OrderByDescending(x => x.RealerZeitraum.Bis == null || x.RealerZeitraum.Bis.Value >= time)
                                        .ThenByDescending(x => x.RealerZeitraum.Von)
                                        .ThenBy(x => x.RealerZeitraum.Bis)
                                        .ThenByDescending(x => x.GeplanterZeitraum.Von)
                                        .ThenBy(x => x.GeplanterZeitraum.Bis).Take(1)
                                        .Concat(m.Teilnahmeverlauf.Qualifizierungsstufen.Where(x => !x.TechDaten.Geloescht).OrderBy(x => x.RealerZeitraum.Von).Take(1)).Select(x => x.StandortID).FirstOrDefault() : default,
                                m.Person
                            })
                            .Select(m => new 
                            {
                                Reg = m,
                                Tn = new GruppenTnViewModel 
                                {
                                    PersonId = m.TnReg.PersonID,
                                    TeilnahmeId = m.TnReg.TeilnahmeverlaufID,
                                    OriginalItem = m.TnReg,
                                    Status = m.Status.HasValue ? (Teilnahmestatus)m.Status.Value : (Teilnahmestatus?)null,
                                    Name = m.Person.Name,
                                    Auftrag = m.Anzeigename,
                                    AuftragID = m.AuftragID,
                                    StandortID = m.StandortID,
                                    MandantID = m.Person switch { Fälle f => f.MandantID, Mitarbeiter x => x.MandantID, Mitglieder x => x.MandantID, Teilnehmer x => x.MandantenID },
                                    RowNumberColumWidth = this.ViewModel.GruppeViewModel.RowNumberColumWidth.Value
                                }
                            }).ToArray();
                        if (worker.CancellationPending)
                            return null;

                        //Mitglieder
                        var TnList = tns.Select(m => m.Tn).ToArray();
                        if (worker.CancellationPending)
                            return null;

                        // Each member gets RestoreOriginalValues before PartialdataLoaded passes
                        // the array on with a percentage of 0; LoadDataAsyncPartial casts that
                        // data back to GruppenTnViewModel[].
                        foreach (var mitglied in TnList)
                            mitglied.RestoreOriginalValues();
                        PartialdataLoaded(TnList, 0);
                        // The following assignment query keeps the group's rows whose Auftrag and
                        // Standort, when set, belong to the current client; unlike the lookup
                        // lists, it is tracked.
                        if (worker.CancellationPending)
                            return null;

                        //Zuordnungen
                        var zuordnungen = db.TeilnehmerFilterzuordnung
                                            .Where(m =>
                                                       m.TeilnehmerfilterID == GruppenID
                                                       && (m.AuftragID == null || m.Auftrag.MandantenID == IdentityManager.ClientId)
                                                       && (m.StandortID == null || m.Standort.FirmaId == IdentityManager.ClientId)
                                                  )
                                            .ToArray();
                        // The following query loads the group's non-deleted responsibilities,
                        // tracked and with their responsibility kind and employee included.
                        if (worker.CancellationPending)
                            return null;

                        //Zuständigkeiten
                        var zustCtx = db.TeilnehmerfilterZuständigkeiten
                            .Include(x => x.Zustaendigkeit)
                            .Include(x => x.Mitarbeiter)
                            .Where(m =>
                                       ((TeilnehmerfilterZuständigkeiten)m).TeilnehmerfilterID == GruppenID
                                       && m.TechDaten.Geloescht == false
                                  )
                            .ToArray();
                        // The group entity is loaded with its field groups; FirstOrDefault yields
                        // null for an unknown ID, and the complete step then skips SetGruppe.
                        if (worker.CancellationPending)
                            return null;

                        //Gruppe
                        var gruppe = db.Teilnehmerfilter.Include(x => x.FilterfelderGruppen).FirstOrDefault(x => ((FilterCategoriesBase)x).ID == GruppenID);

                        // Index 6, the members, exists only in this branch; LoadDataAsyncComplete
                        // checks the array length before reading it.
                        return new object[] { gruppe, zustAll, zuordnungen, mandanten, standorte, aufträge, TnList };
                    }
                    else
                    {
                        // A new group is added to db with the current art and one empty
                        // assignment, and that assignment collection is returned at index 2 so the
                        // page shows one row to fill.
                        var gruppe = new Teilnehmerfilter { KategorieArt = (int)this.GruppenArt };
                        db.FilterCategoriesBase.Add(gruppe);
                        gruppe.Filterzuordnung.Add(new TeilnehmerFilterzuordnung());
                        return new object[] { gruppe, zustAll, gruppe.Filterzuordnung, mandanten, standorte, aufträge };
                    }
                }
            }
            // Also reached when cancellation is requested before the lookups start.
            return null; // canceled
        }

        /// <summary>
        /// Members are added sorted by name, then by Auftrag; only those whose Mandant is the
        /// current client also go into MitgliederMandant.
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            base.LoadDataAsyncPartial(worker, PartialLoadedData, PercentageLoaded);

            foreach (var mitglied in ((GruppenTnViewModel[])PartialLoadedData).OrderBy(x => x.NameString).ThenBy(x => x.Auftrag))
            {
                this.ViewModel.GruppeViewModel.Mitglieder.Add(mitglied);
                if (mitglied.MandantID == IdentityManager.ClientId)
                    this.ViewModel.GruppeViewModel.MitgliederMandant.Add(mitglied);
            }
        }

        /// <summary>
        /// A load error offers retry or cancel. Otherwise the view model is filled from the array
        /// in the order built by LoadDataAsync, members are taken from index 6 only if no partial
        /// delivery added any, one assignment row is ensured, and the busy state and CanSave are
        /// reset.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (null != Exception)
            {
                switch (Msg.Show(Strings.TopError,
                         Strings.TopFehlerLaden, Strings.TextFehlerLaden,
                         MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, Exception))
                {
                    case MsgResult.Retry:
                        this.ViewModel.ClearBusy();
                        return true;
                    case MsgResult.Cancel:
                        return false;
                    default:
                        return true;
                }
            }

            if (!Canceled)
            {
                // Null data without the canceled flag comes from a cancelled load path, and the
                // page is closed.
                if (LoadedData == null)
                    ClosePage(true);
                else
                {
                    object[] loadedData = (object[])LoadedData;
                    // SetGruppe runs first because the following steps add to DbEntry's
                    // collections and refresh views that read the group.
                    if (loadedData[0] != null)
                        this.ViewModel.GruppeViewModel.SetGruppe((Teilnehmerfilter)loadedData[0]);

                    // Mandant labels carry their ID, e.g. "Nord (#7)"; Standorte and Aufträge keep
                    // their plain display names.
                    foreach (KeyValuePair<int, string> Mandant in loadedData[3] as IEnumerable<KeyValuePair<int, string>>)
                        this.ViewModel.GruppeViewModel.Mandanten.Add(Mandant.Key, $"{Mandant.Value} (#{Mandant.Key})");
                    foreach (KeyValuePair<int, string> Standort in loadedData[4] as IEnumerable<KeyValuePair<int, string>>)
                        this.ViewModel.GruppeViewModel.Standorte.Add(Standort.Key, Standort.Value);
                    foreach (KeyValuePair<int, string> Auftrag in loadedData[5] as IEnumerable<KeyValuePair<int, string>>)
                        this.ViewModel.GruppeViewModel.Aufträge.Add(Auftrag.Key, Auftrag.Value);
                    foreach (Zustaendigkeiten Zust in loadedData[1] as IEnumerable<Zustaendigkeiten>)
                        this.ViewModel.GruppeViewModel.Zuständigkeitarten.Add(Zust);

                    if (loadedData[2] != null)
                    {
                        foreach (var ze in loadedData[2] as IEnumerable<TeilnehmerFilterzuordnung>)
                            this.ViewModel.GruppeViewModel.Filterzuordnungen.Add(new GruppeZuordnungViewSource(ze, this.ViewModel.GruppeViewModel));
                    }

                    // Members from index 6 are used only when LoadDataAsyncPartial has added none,
                    // so members are never added twice.
                    if (loadedData.Length > 6 && !this.ViewModel.GruppeViewModel.Mitglieder.Any())
                    {
                        this.ViewModel.GruppeViewModel.MitgliederMandant.Clear();
                        this.ViewModel.GruppeViewModel.Mitglieder.Clear();
                        foreach (var mitglied in ((GruppenTnViewModel[])loadedData[6]).OrderBy(x => x.NameString).ThenBy(x => x.Auftrag))
                        {
                            this.ViewModel.GruppeViewModel.Mitglieder.Add(mitglied);
                            if (mitglied.MandantID == IdentityManager.ClientId)
                                this.ViewModel.GruppeViewModel.MitgliederMandant.Add(mitglied);
                        }
                    }

                    // At least one assignment row is kept, as in DelZuordnungCommandExecuted, so
                    // the user always has a row to fill.
                    if (!this.ViewModel.GruppeViewModel.Filterzuordnungen.Any())
                    {
                        TeilnehmerFilterzuordnung Entry = new TeilnehmerFilterzuordnung();
                        this.ViewModel.GruppeViewModel.DbEntry.Filterzuordnung.Add(Entry);
                        this.ViewModel.GruppeViewModel.Filterzuordnungen.Add(new GruppeZuordnungViewSource(Entry, this.ViewModel.GruppeViewModel));
                    }
                    foreach (var zu in this.ViewModel.GruppeViewModel.Filterzuordnungen)
                        zu.Refresh();

                    this.ViewModel.GruppeViewModel.Refresh();
                    // ID 0 means the group has not been saved yet, so the view opens on its
                    // settings section.
                    if (this.ViewModel.GruppeViewModel.ID == 0)
                        this.ViewModel.NavigateToSettingsMenuItem();

                    this.ViewModel.EvaluateResponsibilityMenuItemVisibility();
                    this.ViewModel.FinalizeLoadedMembers();
                }

                // Reached only for a load that was not cancelled, including the case where the
                // page was just asked to close.
                this.ViewModel.ClearBusy();
                UpdateCanSave();
            }
            return true;
        }

        /// <summary>
        /// DynGruppen.CheckFilter returns an error text for the group's conditions, and blank means
        /// valid. On an error, Retry returns false so the caller stops saving, and any other answer
        /// returns true so saving goes on despite the error.
        /// </summary>
        private bool CheckDynamicGroup()
        {
            var filter = ViewModel.GruppeViewModel.DbEntry.Filterbedingungen;
            var err = DynGruppen.CheckFilter(GruppenArt, filter);
            if (string.IsNullOrWhiteSpace(err))
            {
                return true;
            }

            switch (Msg.Show("Gruppe bearbeiten", "Dynamische Bedingung fehlerhaft", $"Die Gruppe kann nicht gespeichert werden, da es min. einen Fehler in der Dynamischen Bedingung '{filter}' gibt:<br /><br />{err}", MsgButtons.RetryIgnore, MsgIcons.Warning, MsgResult.Retry))
            {
                case MsgResult.Retry:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// With Cancel true nothing is checked or written and true is returned. Otherwise the rules
        /// are checked in order: valid dynamic conditions, members matching the assignments, the
        /// global admin rule for groups without a client. Then empty rows are dropped and the
        /// changes are written. The loop repeats only when the error dialog is answered with Retry.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                try
                {
                    if (!Cancel)
                    {
                        if (ViewModel.GruppeViewModel.IsDynamicGroup && !CheckDynamicGroup())
                        {
                            ViewModel.ClearBusy();
                            return false;
                        }

                        // Counts members matching no assignment on a set Mandant, Standort or
                        // Auftrag. Example: with only Mandant 3 assigned, a member with Mandant 4
                        // and no matching Standort or Auftrag counts as wrong.
                        if (this.ViewModel.GruppeViewModel.Filterzuordnungen.Any(z => z.MandantID != null || z.StandortID != null || z.AuftragID != null))
                        {
                            var CountWrongMembers = this.ViewModel.GruppeViewModel.Mitglieder.Where(x => !this.ViewModel.GruppeViewModel.Filterzuordnungen.Any(y => x.MandantID != null && x.MandantID == y.MandantID
                                                                                                                                                                   || x.StandortID != null && x.StandortID == y.StandortID
                                                                                                                                                                   || x.AuftragID != null && x.AuftragID == y.AuftragID)).Count();
                            if (CountWrongMembers > 0)
                            {
                                // While closing, Retry stops the save and Ignore ends it reporting
                                // success. Without closing, the method returns true right away and
                                // nothing is written.
                                if (Closing)
                                {
                                    MsgResult result = Msg.Show("Gruppe speichern", "Speichern nicht möglich", $"Die Gruppe kann nicht gespeichert werden, da es {CountWrongMembers.SelectCase("", "ein Mitglied gibt, das", "{} Mitglieder gibt, die")} nach Gruppenart und Zuordnung nicht in der Gruppe vorhanden sein {CountWrongMembers.SelectCase("", "darf", "dürfen")}.", MsgButtons.RetryIgnore, MsgIcons.Warning, MsgResult.Retry, null);
                                    switch (result)
                                    {
                                        case MsgResult.Retry:
                                            ViewModel.ClearBusy();
                                            return false;
                                        case MsgResult.Ignore:
                                            ViewModel.ClearBusy();
                                            return true;
                                    }
                                }
                                else
                                {
                                    ViewModel.ClearBusy();
                                    return true;
                                }
                            }
                        }
                        else if (!IdentityManager.User.IsGlobalAdmin)
                        {
                            Msg.Show("Gruppe speichern", "Speichern nicht möglich", "Die Gruppe kann nicht gespeichert werden, da mandantenübergreifende Gruppen nur von globalen Administratoren angelegt bzw. bearbeitet werden können.<br/><br/>Ändern Sie die Gruppenart oder brechen Sie den Vorgang ab.", MsgButtons.Continue, MsgIcons.Warning, MsgResult.Ok, null);
                            ViewModel.ClearBusy();
                            return false;
                        }

                        // Empty assignment rows are removed from the entity, from db when tracked,
                        // and from the view model; ToArray takes a snapshot because the list is
                        // changed in the loop.
                        foreach (GruppeZuordnungViewSource ze in this.ViewModel.GruppeViewModel.Filterzuordnungen.ToArray())
                        {
                            if (ze.MandantID == null && ze.StandortID == null && ze.AuftragID == null)
                            {
                                this.ViewModel.GruppeViewModel.DbEntry.Filterzuordnung.Remove(ze.DbEntry);
                                if (db.IsInContext(ze.DbEntry))
                                {
                                    db.Remove(ze.DbEntry);
                                }
                                this.ViewModel.GruppeViewModel.Filterzuordnungen.Remove(ze);
                            }
                        }


                        // For users who are not global admins and whose group either has no kind
                        // of assignment or, when already saved, has no stored assignment, pending
                        // added, changed or deleted assignments block the save; the emptied row
                        // list is refilled before the message.
                        if (!IdentityManager.User.IsGlobalAdmin
                            && (this.ViewModel.GruppeViewModel.GruppenZuordnung == GruppenZuordnung.Nicht
                                || this.ViewModel.GruppeViewModel.ID > 0
                                && !db.TeilnehmerFilterzuordnung.Any(x => x.TeilnehmerfilterID == this.ViewModel.GruppeViewModel.ID)
                                )
                            )
                        {
                            if (db.GetEntityEntries(x => x.State == EntityState.Added || x.State == EntityState.Modified || x.State == EntityState.Deleted)
                                  .Any(x => x.Entity is TeilnehmerFilterzuordnung))
                            {
                                if (!this.ViewModel.GruppeViewModel.Filterzuordnungen.Any())
                                {
                                    TeilnehmerFilterzuordnung Entry = new TeilnehmerFilterzuordnung();
                                    this.ViewModel.GruppeViewModel.DbEntry.Filterzuordnung.Add(Entry);
                                    this.ViewModel.GruppeViewModel.Filterzuordnungen.Add(new GruppeZuordnungViewSource(Entry, this.ViewModel.GruppeViewModel));
                                }
                                this.ViewModel.ClearBusy();
                                return !Closing && Msg.Show("Gruppe bearbeiten", "Speichern nicht möglich", "Die mandantenübergreifende Gruppe kann nicht gespeichert werden, nur der globale Administrator die Berechtigung besitzt mandantenübergreifende Gruppen anzulegen.", MsgButtons.RetryIgnore, MsgIcons.Warning, MsgResult.Retry, null) == MsgResult.Retry;
                            }
                        }

                        // erase not releated entries
                        foreach (EntityEntry ent in db.GetModifiedEntityEntries())
                        {
                            // Field entries with a blank Eintrag are not written: newly added ones
                            // are detached so no insert is made, existing ones are deleted.
                            if (ent.Entity is FilterfelderGruppen x && string.IsNullOrWhiteSpace(x.Eintrag))
                            {
                                if (ent.State == EntityState.Added)
                                {
                                    db.Detach(x);
                                }
                                else
                                {
                                    db.FilterfelderGruppen.Remove(x);
                                }
                            }
                        }

                        // After a successful write, GruppenID takes the group's (possibly
                        // generated) ID, so later navigation compares against the saved group, and
                        // the group list page for this art is told to reload.
                        if (db.HasChanges(true))
                        {
                            db.SaveChanges();
                            this.GruppenID = this.ViewModel.GruppeViewModel.ID;
                            BasePage.MustReload(typeof(GruppenzuordnungPage), GruppenzuordnungPage.getTitle(new object[] { this.GruppenArt }));
                        }
                        // Since empty rows were removed before the write, one empty row is added
                        // again so the page still has a row to fill.
                        if (!this.ViewModel.GruppeViewModel.Filterzuordnungen.Any())
                        {
                            TeilnehmerFilterzuordnung Entry = new TeilnehmerFilterzuordnung();
                            this.ViewModel.GruppeViewModel.DbEntry.Filterzuordnung.Add(Entry);
                            this.ViewModel.GruppeViewModel.Filterzuordnungen.Add(new GruppeZuordnungViewSource(Entry, this.ViewModel.GruppeViewModel));
                        }
                    }
                    return true;
                }
                catch (Exception Ex)
                {
                    // Ignore reports success and Cancel failure; Retry or any other answer runs
                    // the whole save again, checks included.
                    ViewModel.ClearBusy();
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte,
                         Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry,
                          MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Retry, Ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Prints the group and its members, with the group art's description as "Modus". Only
        /// members in MitgliederMandant, those of the current client, are printed, each reduced to
        /// name and Auftrag.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
            EntityDataProvider.NavigationProperties print = new EntityDataProvider.NavigationProperties("Gruppenverwaltung", "", null);
            print.Add("Gruppe", "ausgewählte_Gruppe", "ausgewählte_Gruppe_", false);
            print.Add("Teilnehmer", "ausgewählte_Teilnehmer", "ausgewählte_Teilnehmer_", false);
            Dictionary<string, object> mapProps = new Dictionary<string, object>();
            mapProps.Add("Modus", this.GruppenArt.GetEnumDescription(true));
            base.Print(Raldero.Types.Enums.PrintDocument.Gruppenverwaltung,
                               new { Gruppe = this.ViewModel.GruppeViewModel, Teilnehmer = this.ViewModel.GruppeViewModel.MitgliederMandant.Select(x => new GruppeViewModel.TnClass { TnName = x.Name, Auftrag = x.Auftrag }).ToList() }, print, mapProps, Preview, Design);
        }
    }
}
