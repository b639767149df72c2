// file: Priletra.life/Pages/Qualifizierung/Berichte/BerichtCreatePage.xaml.cs
using evrilix.Reporting;
using evrilix.Reporting.Dom;
using DevExpress.Xpf.Editors;
using Microsoft.EntityFrameworkCore;
using NLog;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Infrastructure.Extensions;
using Raldero.Tokens;
using Priletra.life.Identity;
using Priletra.life.Pages.Qualifizierung.Berichte;
using Priletra.life.Pages.Qualifizierung.Berichte.Interfaces;
using Priletra.life.Printing;
using Priletra.life.Ziele;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using seltania.controlsWPF;
using Priletra.Navigator;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für BerichtCreatePage.xaml
    /// </summary>
    public partial class BerichtCreatePage : Priletra.life.BasePage, Priletra.life.Pages.Qualifizierung.Berichte.Interfaces.IDragDropTarget
    {
        /// <summary>
        /// Row object for the earlier-reports list, filled from the Berichte query in
        /// LoadDataAsync; Name joins the date in the current culture's short date format, a colon
        /// and a space, and the label.
        /// </summary>
        public class BerichtLoadObj
        {
            public DateTime Datum { get; set; }
            public string Bezeichnung { get; set; }
            public string Name
            {
                get
                {
                    return Datum.ToShortDateString() + ": " + Bezeichnung;
                }
            }
        }

        /// <summary>
        /// Pairs a visible report module with the data returned by its GetData call, as built per
        /// group in AsyncPrintFetch. Setting DataItem bumps the static Count shared by every
        /// instance. On the fourth assignment since the last reset the sequence is copied into an
        /// array and Count returns to 0; the other assignments store the sequence as given. With
        /// Count reset to 0 before each group, a group of five modules stores modules 1 to 3 and 5
        /// as returned and module 4 as an array.
        /// </summary>
        private class LoadData
        {
            /// <summary>
            /// Shared by all LoadData instances rather than held per object; AsyncPrintFetch sets
            /// it to 0 before building each group's items, so the every-fourth counting restarts
            /// per group.
            /// </summary>
            public static int Count;
            public Berichtsmodul m = null!;
            private IEnumerable _d = null!;
            public IEnumerable DataItem
            {
                get
                {
                    return _d;
                }
                set
                {
                    Count++;
                    if (Count >= 4)
                    {
                        Count = 0;
                        // The sequence is enumerated once here, so this module's data is read at
                        // assignment time, while the table building loop runs later.
                        _d = value.ToIEnumerable<object>().ToArray();
                        return;
                    }
                    _d = value;
                }
            }
        }

        /// <summary>
        /// Each command has a handler pair below named after it with Executed and CanExecute.
        /// ProfilCB_EditSource executes EditProfilCommand directly. ActivateActionMenu adds all of
        /// them to the action menu except EditProfilOkCommand and EditProfilCancelCommand.
        /// </summary>
        public static RoutedCommand SaveReportCommand = new RoutedCommand("Report_SAVE", typeof(BerichtCreatePage));
        public static RoutedCommand PrintReportCommand = new RoutedCommand();
        public static RoutedCommand EditProfilOkCommand = new RoutedCommand();
        public static RoutedCommand EditProfilCancelCommand = new RoutedCommand();
        public static RoutedCommand EditProfilCommand = new RoutedCommand("Profil_EDIT", typeof(BerichtCreatePage));
        public static RoutedCommand SaveProfilCommand = new RoutedCommand("Profil_SAVE", typeof(BerichtCreatePage));
        public static RoutedCommand SaveAsProfilCommand = new RoutedCommand("Profil_SAVEAS", typeof(BerichtCreatePage));
        public static RoutedCommand DelProfilCommand = new RoutedCommand("Profil_DEL", typeof(BerichtCreatePage));
        /// <summary>
        /// These four collections are the sources of the matching CollectionViewSource resources
        /// set in the constructor. LoadDataAsyncBegin empties them and LoadDataAsyncPartial fills
        /// them item by item.
        /// </summary>
        readonly ObservableCollection<object> Zielvereinbarungen = new ObservableCollection<object>();
        readonly ObservableCollection<object> Sozialanalysen = new ObservableCollection<object>();
        readonly ObservableCollection<BerichtLoadObj> Berichte = new ObservableCollection<BerichtLoadObj>();
        readonly ObservableCollection<Priletra.life.data.EntityClasses.Berichtsprofile> Berichtsprofile = new ObservableCollection<Priletra.life.data.EntityClasses.Berichtsprofile>();
        /// <summary>
        /// Resolved in the constructor from the XAML ObjectDataProvider "Bericht", so code and
        /// bindings work on one shared instance; it holds the report entity, the module groups and
        /// the selected profile.
        /// </summary>
        private readonly BerichtObject Bericht;
        /// <summary>
        /// Document library that receives exported report files; AfterPrintExecute creates it on
        /// the first successful export and reuses it after that.
        /// </summary>
        OnlineDokumentenBibliothek? Libary;
        /// <summary>
        /// Keeps the ID of the profile selected before a reload. LoadDataAsyncBegin stores it and
        /// LoadDataAsyncComplete uses it to reselect the profile once the list has been refilled,
        /// then clears it.
        /// </summary>
        int? ProfilID = null;
        /// <summary>
        /// Text module that AsyncPrintFetch puts at position 0 of the first group when that group
        /// starts with a "Zielvereinbarung" module; PrintFinished removes it again and resets this
        /// field.
        /// </summary>
        BerichtTextModule? DummyModul = null;
        /// <summary>
        /// DataSet built by AsyncPrintFetch. AsyncPrintStart passes it to Print and
        /// BeforePrintExecute uses it as the data source. AfterPrintExecute disposes it and sets it
        /// back to null.
        /// </summary>
        DataSet? PrintData;
        /// <summary>
        /// Copied from the arguments of Print when the worker starts, and handed on to Print in
        /// AsyncPrintStart after the data has been fetched; the same values serve a retry.
        /// </summary>
        bool PrintBW_Preview = false;
        bool PrintBW_Design = false;
        /// <summary>
        /// Created on the first Print call and kept for the page's lifetime. It is also the lock
        /// object shared by Print and AsyncPrintStart.
        /// </summary>
        BackgroundWorker? PrintBW;

        public BerichtCreatePage() : base()
        {
            InitializeComponent();

            // The report object comes from the page resources instead of being created here, so
            // its db reference must be set by hand. LoadDataAsync sets it again after
            // RenewContext.
            Bericht = (BerichtObject)((ObjectDataProvider)FindResource("Bericht")).ObjectInstance;
            Bericht.db = db;

            // The measure type comes from the type of the active registration's order and is null
            // when any link in that chain is missing; LoadDataAsync works it out again on every
            // load.
            if (ActiveRegistration != null && ActiveRegistration.Auftrag != null && ActiveRegistration.Auftrag.Typ != null)
            {
                Bericht.MassnahmeTyp = ZieleKompetenzenPage.GetAuftragTyp(ActiveRegistration.Auftrag.Typ);
            }
            else
            {
                Bericht.MassnahmeTyp = null;
            }

            ((CollectionViewSource)FindResource("ZielvereinbarungenViewSource")).Source = Zielvereinbarungen;
            ((CollectionViewSource)FindResource("SozialanalysenViewSource")).Source = Sozialanalysen;
            ((CollectionViewSource)FindResource("BerichteViewSource")).Source = Berichte;
            ((CollectionViewSource)FindResource("BerichtsprofileViewSource")).Source = Berichtsprofile;

            // Confirming the edit dialog opened by SaveReportCommandExecuted starts the export
            // that stores the report.
            EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;

            ProfilCB.EditSource += ProfilCB_EditSource;
            ProfilCB.SelectedItemChanged += ProfilCB_SelectedItemChanged;

            // The F12 key builds a template data structure filled with sample values (see
            // ZieleKompetenzenPage_PreviewKeyDown).
            this.PreviewKeyDown += ZieleKompetenzenPage_PreviewKeyDown;
            // Drops on the page surface itself go to DragEndOnMe, which adds the dropped item to
            // the last module group.
            Drop += DragEndOnMe;
        }

        /// <summary>
        /// Hides the static base member, and like the instance override below returns "alle"
        /// whatever arguments are passed.
        /// </summary>
        public new static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.alle;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.alle;
        }
        /// <summary>
        /// A date whose year is before 1900 counts as unset. Bis is cleaned first so the Von rule
        /// sees the cleaned value. Von becomes today when Bis is null or today or later, and
        /// becomes Bis when Bis is in the past. For example, Von with year 1 and Bis ten days ago
        /// gives Von equal to Bis, so the range never starts after it ends.
        /// </summary>
        private void SaveReportCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Bericht.Bericht.Gültigkeitszeitraum.Bis.HasValue && Bericht.Bericht.Gültigkeitszeitraum.Bis.Value.Year < 1900)
            {
                Bericht.Bericht.Gültigkeitszeitraum.Bis = null;
            }
            if (Bericht.Bericht.Gültigkeitszeitraum.Von.HasValue && Bericht.Bericht.Gültigkeitszeitraum.Von.Value.Year < 1900)
            {
                Bericht.Bericht.Gültigkeitszeitraum.Von = Bericht.Bericht.Gültigkeitszeitraum.Bis == null || Bericht.Bericht.Gültigkeitszeitraum.Bis >= DateTime.Now.Date ? DateTime.Now.Date : Bericht.Bericht.Gültigkeitszeitraum.Bis.Value;
            }
            // The dialog edits the report entity itself in New mode; EditWindow_OkButtonClicked
            // starts the export once the user confirms.
            EditWindow.DataContext = Bericht.Bericht;
            EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.New);
        }

        /// <summary>
        /// IsExport must be set before PrintPage runs, because AfterPrintExecute reads it to decide
        /// whether the finished run is stored as a report or only cleans up. The dialog is closed
        /// and unbound right after the print run has been started.
        /// </summary>
        private void EditWindow_OkButtonClicked(object? sender, seltania.controlsWPF.EditDialogWindow e)
        {
            IsExport = true;
            PrintPage(false, false, false);
            EditWindow.Close();
            EditWindow.DataContext = null;
        }

        /// <summary>
        /// Runs after a print run. The DataSet is disposed in every case. Only an export without an
        /// exception stores anything: the exported stream becomes a PDF in the report library, the
        /// report entity gets the file's ID, a creation time and the registration ID, it is added
        /// and saved, and the page closes. Any other case only resets the export flag and hides the
        /// busy indicator.
        /// </summary>
        public override void AfterPrintExecute(object? sender, Priletra.life.Printing.AfterPrintEventArgs e)
        {
            if (PrintData != null)
            {
                PrintData.Dispose();
                PrintData = null;
            }
            if (IsExport && !e.HasException)
            {
                IsExport = false;

                // The library is created only once per page and reused for later exports.
                if (Libary == null) Libary = new OnlineDokumentenBibliothek("Berichtelib", MainModule.DbConnectionString, "[intern] Berichte_(Berichte)", Raldero.Types.Enums.InterneBibliotheksarten.__BERICHTE);
                Bericht.Bericht.Status = 0;
                // The file name joins Bezeichnung and "pdf" with ConcatString and "." as the
                // separator.
                string name = Bericht.Bericht.Bezeichnung.ConcatString("pdf", ".");
                // The stream is stored in the library's root folder, and the ID of the new file
                // links the report row to its document.
                Bericht.Bericht.DokumentID = Libary.CreateFile(e.ExportStream, Libary.DirectoryRootTreeNode, name).File.ID;
                Bericht.Bericht.TechDaten.ErstelltDatum = DateTime.Now;
                // SaveReportCommandCanExecute requires TvID > 0, so an export started through that
                // command links the report to a real registration.
                Bericht.Bericht.TeilnahmeverlaufID = (int)Bericht.TvID;

                db.Berichte.Add(Bericht.Bericht);

                db.SaveChanges();

                // Tells the reports overview page that it must reload, so it shows the new report.
                MustReload(typeof(Priletra.life.Content.Doku.Berichte.BerichtePage));
                Log.Info($"Bericht mit ID: {Bericht.Bericht.ID} angelegt");

                Msg.Show("Berichtsmanager", "Bericht erstellt", "Der angeforderte Bericht wurde erstellt und gespeichert.<br/>Sie finden ihn im Programmbereich \"Berichte\" unter dem Namen<br/><b>\"" + Bericht.Bericht.Bezeichnung + "\"</b>.");

                // The page closes only after the report row has been saved.
                ClosePage(true);
            }
            else
            {
                IsExport = false;
                BusyIndicator.IsBusy = false;
            }
        }

        /// <summary>
        /// Enabled only when there is at least one module group and a non-blank report name, and
        /// the entity is either new (ID 0) or has tracked changes. TvID &gt; 0 also excludes the
        /// case of no active registration, where LoadDataAsync sets TvID to 0 through
        /// GetValueOrDefault.
        /// </summary>
        private void SaveReportCommandCanExecute(object? sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute =
                Bericht != null &&
                Bericht.Modulgruppen != null && Bericht.Modulgruppen.Any() &&
                Bericht.Bericht != null &&
                !string.IsNullOrWhiteSpace(Bericht.Bericht.Bezeichnung) &&
                (Bericht.Bericht.ID == 0 || db.GetState(Bericht.Bericht) != Microsoft.EntityFrameworkCore.EntityState.Unchanged) &&
                (Bericht.TvID > 0);
        }
        /// <summary>
        /// A preview needs no saved name or registration, unlike the save command.
        /// </summary>
        private void PrintReportCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            PrintPage(true, false, false);
        }

        private void PrintReportCommandCanExecute(object? sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute =
                Bericht != null &&
                Bericht.Modulgruppen != null && Bericht.Modulgruppen.Any();
        }

        /// <summary>
        /// Saves all pending tracked changes, the profile edits among them, then unbinds the edit
        /// area and returns the tab to read-only.
        /// </summary>
        private void EditProfilOkCommandExecuted(object? sender, ExecutedRoutedEventArgs e)
        {
            db.SaveChanges();
            BerichtsTab.EditContent.DataContext = null;
            BerichtsTab.EditMode = seltania.controlsWPF.EditModeEventArgs.Modes.ReadOnly;
        }

        private void EditProfilOkCommandCanExecute(object? sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Discards the edits made to the current profile through RejectChanges before leaving edit
        /// mode, so nothing of the dialog reaches a later SaveChanges.
        /// </summary>
        private void EditProfilCancelCommandExecuted(object? sender, ExecutedRoutedEventArgs e)
        {
            db.RejectChanges(Bericht.Profil);
            BerichtsTab.EditContent.DataContext = null;
            BerichtsTab.EditMode = seltania.controlsWPF.EditModeEventArgs.Modes.ReadOnly;
        }

        private void EditProfilCancelCommandCanExecute(object? sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Shows the report tab and binds its edit area to the current profile; the Ok and Cancel
        /// commands above end this mode.
        /// </summary>
        private void EditProfilCommandExecuted(object? sender, ExecutedRoutedEventArgs e)
        {
            MainTab.SelectedItem = BerichtsTab;
            BerichtsTab.EditContent.DataContext = Bericht.Profil;
            BerichtsTab.EditMode = seltania.controlsWPF.EditModeEventArgs.Modes.Edit;
        }

        private void EditProfilCommandCanExecute(object? sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Bericht != null && Bericht.Profil != null;
        }

        /// <summary>
        /// Only a profile selected in ProfilCB is saved. The serialized module structure and the
        /// audit fields are written only when the structure differs from the stored KonfigDaten.
        /// SaveChanges runs either way, so other pending edits on the profile are saved too,
        /// matching the CanExecute rule that also enables the command for a changed entity state.
        /// </summary>
        private void SaveProfilCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (ProfilCB.EditValue is Priletra.life.data.EntityClasses.Berichtsprofile profil)
            {
                string Config = Bericht.SerializedModules;
                if (profil.KonfigDaten != Config)
                {
                    Log.Info($"Ändere Berichtsprofil \"{profil.Bezeichnung}\" von [{profil.KonfigDaten}] zu [{Config}]");
                    profil.KonfigDaten = Config;
                    profil.TechDaten.GeaendertDatum = DateTime.Now;
                    profil.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                }
                // dbLock is the same lock LoadDataAsync holds while it queries, so saving here
                // cannot overlap a running load.
                using (dbLock.EnterScope())
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Internal profiles can never be overwritten. Other profiles can be saved when their
        /// tracked state is not Unchanged or their stored structure differs from the current
        /// serialized modules.
        /// </summary>
        private void SaveProfilCommandCanExecute(object? sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ProfilCB != null && ProfilCB.EditValue != null && ProfilCB.EditValue is Priletra.life.data.EntityClasses.Berichtsprofile &&
                                    !((Priletra.life.data.EntityClasses.Berichtsprofile)ProfilCB.EditValue).IstIntern &&
                                     (db.GetState((Priletra.life.data.EntityClasses.Berichtsprofile)ProfilCB.EditValue) != Microsoft.EntityFrameworkCore.EntityState.Unchanged ||
                                     ((Priletra.life.data.EntityClasses.Berichtsprofile)ProfilCB.EditValue).KonfigDaten != Bericht.SerializedModules);
        }

        /// <summary>
        /// Stores the current module structure as a new profile. The suggested name is the current
        /// profile's name with " (Kopie)" appended, or "Berichtsprofil" plus today's short date
        /// when no profile is loaded. A cancelled or blank input creates nothing.
        /// </summary>
        private void SaveAsProfilCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string Config = Bericht.SerializedModules;
            var p = Bericht.Profil;
            string suggest = p != null ? string.Concat(p.Bezeichnung, " (Kopie)") : string.Concat("Berichtsprofil ", DateTime.Now.Date.ToShortDateString());
            if (seltania.controlsWPF.Input.Show("Bezeichnung eingeben", "Geben Sie eine Bezeichnung für das neue Profil ein:", ref suggest) && !string.IsNullOrWhiteSpace(suggest))
            {
                var newProfil = new Priletra.life.data.EntityClasses.Berichtsprofile { Bezeichnung = suggest };

                // The report label is inherited from the current profile; if that is missing or
                // blank, the new profile's own name serves as the label.
                newProfil.Berichtsbezeichnung = (p == null || string.IsNullOrWhiteSpace(p.Berichtsbezeichnung)) ? suggest : p.Berichtsbezeichnung;
                newProfil.IstIntern = false;
                newProfil.KonfigDaten = Config;
                newProfil.MandantID = Priletra.life.Identity.IdentityManager.ClientId;
                // The measure type ID and the standard flag are also taken from the current
                // profile; with no profile they become null and false.
                newProfil.MassnahmetypID = p?.MassnahmetypID;
                newProfil.StandardMassnahmetyp = p != null && p.StandardMassnahmetyp;

                // The profile goes into the tracked set and into the bound list before saving, so
                // the combo box already holds it when it is selected below.
                db.Berichtsprofile.Add(newProfil);
                Berichtsprofile.Add(newProfil);
                using (dbLock.EnterScope())
                {
                    db.SaveChanges();
                }
                ProfilCB.EditValue = newProfil;
            }
        }

        /// <summary>
        /// Enabled when a profile is loaded or the structure has more than one group or at least
        /// one module in the first group, so an empty structure is not offered for saving.
        /// </summary>
        private void SaveAsProfilCommandCanExecute(object? sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ProfilCB != null && (Bericht.Profil != null || Bericht.Modulgruppen.Count() > 1 || Bericht.Modulgruppen.First().Children.Any());
        }

        /// <summary>
        /// Deletion is a soft delete: the profile is flagged as deleted with time and user and then
        /// saved. LoadDataAsync only loads profiles not flagged this way, so it stays gone after a
        /// reload. The list entry, the selection and the report's profile are cleared only after
        /// the save.
        /// </summary>
        private void DelProfilCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (ProfilCB.EditValue is Priletra.life.data.EntityClasses.Berichtsprofile p)
            {
                if (Msg.Show("Berichtsprofil", "Berichtsprofil löschen?", "Möchten sie das Berichtsprofil: " + p.Bezeichnung + " wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
                {
                    p.TechDaten.Geloescht = true;
                    p.TechDaten.GeloeschtDatum = DateTime.Now;
                    p.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                    using (dbLock.EnterScope())
                    {
                        db.SaveChanges();
                    }
                    Berichtsprofile.Remove(p);
                    ProfilCB.EditValue = null;
                    Bericht.Profil = null;
                }
            }
        }

        /// <summary>
        /// Internal profiles cannot be deleted; any non-internal profile selected in the combo box
        /// can.
        /// </summary>
        private void DelProfilCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ProfilCB != null && ProfilCB.EditValue != null &&
                                    ProfilCB.EditValue is Priletra.life.data.EntityClasses.Berichtsprofile &&
                                    !((Priletra.life.data.EntityClasses.Berichtsprofile)ProfilCB.EditValue).IstIntern;
        }

        /// <summary>
        /// Adds the page commands to the action menu in the order shown.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(PrintReportCommand, "Berichtsvorschau anzeigen", "printer-small");
            AddMenuItem(SaveReportCommand, "Bericht jetzt generieren", BasePageCore.Icons.Toggle, false, BasePageCore.IconColors.Custom, BasePageCore.IconColors.Custom);
            AddMenuItem(CancelActionMenu, "Abbrechen & schließen", BasePageCore.Icons.Cancel, false, BasePageCore.IconColors.Custom, BasePageCore.IconColors.Custom);
            AddMenuItem(SaveProfilCommand, "Strukturänderungen im Profil speichern", BasePageCore.Icons.Download, true, BasePageCore.IconColors.Custom, BasePageCore.IconColors.Custom);
            AddMenuItem(SaveAsProfilCommand, "Struktur als neues Profil speichern", BasePageCore.Icons.Download, false, BasePageCore.IconColors.Custom, BasePageCore.IconColors.Custom);
            AddMenuItem(EditProfilCommand, "Berichtsprofil bearbeiten", BasePageCore.Icons.Document, true, BasePageCore.IconColors.Custom, BasePageCore.IconColors.Custom);
            AddMenuItem(DelProfilCommand, "Berichtsprofil löschen", BasePageCore.Icons.Cross, false, BasePageCore.IconColors.Custom, BasePageCore.IconColors.Custom);           
        }

        /// <summary>
        /// Runs before the background load. The selected profile's ID is kept in ProfilID so
        /// LoadDataAsyncComplete can select it again. The selection is then cleared and all four
        /// lists are emptied, so the partial results of the new load never mix with old entries.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object? Argument)
        {
            BusyIndicator.BusyContent = "Berichtsprofile werden abgerufen...";
            BusyIndicator.IsBusy = true;
            
            var p = ProfilCB.EditValue as Priletra.life.data.EntityClasses.Berichtsprofile;

            if (p != null)
            {
                ProfilID = p.ID;
                ProfilCB.EditValue = null;
            }
            ProfilCB.EditValue = null;

            Sozialanalysen.Clear();
            Zielvereinbarungen.Clear();
            Berichtsprofile.Clear();
            Berichte.Clear();
            return true;
        }
        
        /// <summary>
        /// Runs on the background worker. Module data is reloaded first, then each data set is
        /// queried under dbLock and sent to the UI item by item through ReportProgress. The
        /// progress value is a category code: 1 tag categories, 2 target agreements, 3 social
        /// analyses, 4 earlier reports, 0 report profiles. Each query is preceded by a cancellation
        /// check that returns null, and the registration ID is the result.
        /// </summary>
        protected override object? LoadDataAsync(BackgroundWorker worker, object? Argument, ref bool Close)
        {
            int? tvId = TnData?.ActiveRegistration?.ID;

            Bericht.MassnahmeTyp = ActiveRegistration?.Auftrag?.Typ == null
                ? null
                : ZieleKompetenzenPage.GetAuftragTyp(ActiveRegistration.Auftrag.Typ);
            // With no active registration TvID becomes 0, which keeps SaveReportCommandCanExecute
            // disabled.
            Bericht.TvID = tvId.GetValueOrDefault();
            Bericht.TvIDs = ActiveRegistrationIDs.ToArray();
            // After RenewContext the report's db reference is set again below, so the modules load
            // their new data through the current db.
            RenewContext(worker);

            using (dbLock.EnterScope())
            {
                Bericht.db = db;
                foreach (var gruppe in Bericht.Modulgruppen)
                {
                    foreach (var modul in gruppe.Children)
                    {
                        modul.LoadNewData(db);
                    }
                }
            }

            IEnumerable<object> items;
            using (dbLock.EnterScope())
            {
                if (worker.CancellationPending) return null;
                // Categories are sent as one array; LoadDataAsyncPartial casts the whole payload
                // to an EntryCategories array under code 1.
                items = MainModule.Queries.QueryKategorienForQualifizierung(db, IdentityManager.ClientId).ToArray();
            }
            worker.ReportProgress(1, items);

            // Target agreements and social analyses depend on a registration and are skipped
            // entirely when there is none; earlier reports and profiles are still queried.
            if (tvId.HasValue)
            {
                using (dbLock.EnterScope())
                {
                    if (worker.CancellationPending) return null;
                    // Each entry carries its ID and a display text made of the type name and the
                    // period. For example, a set LuVTyp shows as the enum name followed by " (" +
                    // Zeitraum + ")"; a null LuVTyp shows as "nicht definiert" followed by the
                    // period.
                    items = db.Zielvereinbarungen.AsNoTracking()
                        .Where(z => z.TeilnahmeverlaufID == tvId && !z.TechDaten.Geloescht)
                        .Select(z => new { z.ID, Bez = string.Format("{0} ({1})", z.LuVTyp.HasValue ? ((Raldero.Types.Enums.LuvTypen)z.LuVTyp).ToString() : "nicht definiert", z.Zeitraum) })
                        .ToArray();
                }
                foreach (var item in items)
                {
                    if (worker.CancellationPending) return null;
                    worker.ReportProgress(2, item);
                }

                using (dbLock.EnterScope())
                {
                    if (worker.CancellationPending) return null;
                    // The nullable comparison combined with "== true" keeps only rows whose
                    // registration ID equals tvId; the rows are ordered by ID.
                    items = db.SozialanalyseTnProfile
                        .Where(sa => sa.TeilnahmeverlaufID == tvId == true && sa.TechDaten.Geloescht == false)
                        .Select(sa => new { sa.ID, Bez = sa.Bezeichnung })
                        .OrderBy(a => a.ID)
                        .ToArray();
                }
                foreach (var item in items)
                {
                    if (worker.CancellationPending) return null;
                    worker.ReportProgress(3, item);
                }
            }

            using (dbLock.EnterScope())
            {
                if (worker.CancellationPending) return null;
                // Only reports of Art 0 that are not deleted are taken, newest ID first. ToArray
                // runs the query while the lock is held, and only the mapping to BerichtLoadObj
                // runs in memory afterwards. The newest report therefore arrives first and is the
                // one LoadDataAsyncComplete preselects.
                items = db.Berichte
                    .Where(z => z.TeilnahmeverlaufID == tvId == true && z.Art == 0 && z.TechDaten.Geloescht == false)
                    .OrderByDescending(z => z.ID)
                    .Select(z => new { z.Datum, z.Bezeichnung })
                    .ToArray()
                    .Select(b => new BerichtLoadObj() { Datum = b.Datum, Bezeichnung = b.Bezeichnung });
            }
            foreach (var item in items)
            {
                if (worker.CancellationPending) return null;
                worker.ReportProgress(4, item);
            }

            using (dbLock.EnterScope())
            {
                if (worker.CancellationPending) return null;
                // Because == binds tighter than | and | tighter than &&, the filter reads (profile
                // belongs to the current client | profile is internal) && not deleted.
                items = db.Berichtsprofile
                    .Where(z => z.MandantID == IdentityManager.ClientId == true | z.IstIntern && z.TechDaten.Geloescht == false)
                    .OrderBy(z => z.ID)
                    .ToArray();
            }
            foreach (var item in items)
            {
                if (worker.CancellationPending) return null;
                worker.ReportProgress(0, item);
            }

            return tvId;
        }

        /// <summary>
        /// PercentageLoaded carries the category codes sent by LoadDataAsync, not a percentage, so
        /// each code selects the list it goes to.
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object? PartialLoadedData, int PercentageLoaded)
        {
            switch (PercentageLoaded)
            {
                case 1:
                    var kat = (Priletra.life.data.EntityClasses.EntryCategories[])PartialLoadedData!;
                    // The categories become display models with name, colour and ID, and are set
                    // as the report's available tags in one assignment.
                    Bericht.AvailableTags = kat.Select(x => new CategoryDisplayViewModel() { Bezeichnung = x.Bezeichnung, Color = x.Farbe, ID = x.ID }).ToArray();
                    break;

                case 2:
                    Zielvereinbarungen.Add(PartialLoadedData!);
                    break;

                case 3:
                    Sozialanalysen.Add(PartialLoadedData!);
                    break;

                case 4:
                    Berichte.Add((BerichtLoadObj)PartialLoadedData!);
                    break;

                // Code 0 falls through to here together with any unknown code, and only
                // Berichtsprofile payloads are added.
                default:
                    if (PartialLoadedData is Priletra.life.data.EntityClasses.Berichtsprofile profil)
                    {
                        Berichtsprofile.Add(profil);
                    }
                    break;
            }
        }
        

        /// <summary>
        /// On an error the user chooses between Retry and Cancel; Retry is the only path that
        /// returns false. A cancelled load leaves the page as it is. A successful load hides the
        /// busy indicator, restores the remembered profile and preselects an earlier report.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object? Argument, object? LoadedData, Exception? Exception, bool Canceled)
        {
            if (Exception != null)
            {
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Warning, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Cancel:
                        BusyIndicator.IsBusy = false;
                        break;
                    case MsgResult.Retry:
                        return false;
                }
            }
            else if (!Canceled)
            {
                BusyIndicator.IsBusy = false;

                if (ProfilID != null)
                {
                    // The remembered profile is restored only if nothing has been selected in the
                    // meantime; ProfilID is cleared either way, so a later load does not bring it
                    // back.
                    if (ProfilCB.EditValue == null)
                    {
                        ProfilCB.EditValue = Berichtsprofile.FirstOrDefault(p => p.ID == ProfilID);
                    }
                    ProfilID = null;
                }
                if (VorberichteCombo.SelectedItem == null)
                {
                    // Berichte is ordered newest first, so this preselects the most recent earlier
                    // report, or null when there is none.
                    VorberichteCombo.SelectedItem = Berichte.FirstOrDefault();
                }
            }
            return true;
        }

        /// <summary>
        /// The loop runs again only when the error dialog returns Retry or an unlisted result;
        /// Cancel returns false and Ignore returns true.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                BusyIndicator.BusyContent = Priletra.life.Resources.Strings.BusySaveData;
                try
                {
                    return true;
                }
                catch (Exception ex)
                {
                    var result = Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte,
                                          Priletra.life.Resources.Strings.SaveErrorMessageTitle,
                                          Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry,
                                          MsgButtons.AbortRetryIgnore, MsgIcons.Warning, MsgResult.Cancel, ex);
                    switch (result)
                    {
                        case MsgResult.Cancel:
                            return false;

                        case MsgResult.Ignore:
                            return true;

                        case MsgResult.Retry:
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// F12 builds a data structure for designing the print template. There is one table per
        /// possible module type (groups are skipped), a child table per collection property, and
        /// one sample row with three sample child rows. The result is then printed with the preview
        /// and design arguments, in the positions AsyncPrintStart uses, set to false and true.
        /// </summary>
        private void ZieleKompetenzenPage_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F12)
            {
                var ds = new DataSet("Berichtsdaten");
                Dictionary<string, int> SameTableName = new Dictionary<string, int>();
                // The table layout matches the one AsyncPrintFetch builds, so fields placed in the
                // designer have the same names as the real print data.
                foreach (var modulType in BerichtObject._PossibleModules)
                {
                    if (modulType.Modultype == typeof(BerichtsmodulGruppe)) continue;
                    while (true)
                    {
                        // Each module type is created with a single null constructor argument,
                        // only so that its data type and internal name can be read.
                        var m = (Berichtsmodul?)Activator.CreateInstance(modulType.Modultype, new object?[] { null });
                        try
                        {
                            Type datatype = m!.GetDataType;
                            // The first module with a given internal name gets a table of that
                            // name, and later ones get _1, _2 and so on. For example, two types
                            // named "Text" produce the tables "Text" and "Text_1".
                            if (!SameTableName.ContainsKey(m.ModulBezeichnungIntern))
                            {
                                SameTableName.Add(m.ModulBezeichnungIntern, 0);
                            }
                            else
                            {
                                SameTableName[m.ModulBezeichnungIntern]++;
                            }
                            var dt = new DataTable(m.ModulBezeichnungIntern + (SameTableName[m.ModulBezeichnungIntern] > 0 ? $"_{SameTableName[m.ModulBezeichnungIntern]}" : ""));
                            // The integer key column is auto-incremented, so every new row gets
                            // its own key, which child rows copy into their Fk column.
                            dt.Columns.Add(new DataColumn("Pk" + dt.TableName, typeof(int)));
                            var pkCol = dt.Columns[0];
                            pkCol.AutoIncrement = true;

                            ds.Tables.Add(dt);

                            foreach (var prop in datatype.GetProperties())
                            {
                                // Strings also implement IEnumerable, so they are excluded here.
                                // Every other enumerable property becomes a child table whose
                                // columns come from the properties of its first generic argument,
                                // plus an Fk column linked to the parent key by a DataRelation.
                                if (prop.PropertyType != typeof(string) && prop.PropertyType.GetInterfaces().Contains(typeof(IEnumerable)))
                                {
                                    DataTable newChild = new DataTable(dt.TableName + prop.Name);
                                    foreach (var subprop in prop.PropertyType.GetGenericArguments()[0].GetProperties())
                                    {
                                        DataColumn col = new DataColumn();
                                        col.ColumnName = subprop.Name;
                                        // Nullable types are unwrapped to their underlying type,
                                        // because DataColumn does not accept Nullable<T>; for
                                        // example, int? becomes an int column.
                                        col.DataType = subprop.PropertyType.IsGenericType ? subprop.PropertyType.GetGenericArguments()[0] : subprop.PropertyType;
                                        newChild.Columns.Add(col);
                                    }
                                    var FkCol = new DataColumn("Fk" + dt.TableName, typeof(int));
                                    newChild.Columns.Add(FkCol);
                                    ds.Tables.Add(newChild);
                                    ds.Relations.Add(new DataRelation(dt.TableName + "_" + newChild.TableName, pkCol, FkCol));
                                }
                                else
                                {
                                    DataColumn col = new DataColumn();
                                    col.ColumnName = prop.Name;
                                    col.DataType = prop.PropertyType.IsGenericType ? prop.PropertyType.GetGenericArguments()[0] : prop.PropertyType;
                                    dt.Columns.Add(col);
                                }
                            }

                            var r = dt.NewRow();
                            dt.Rows.Add(r);

                            foreach (var prop in datatype.GetProperties())
                            {
                                if (prop.PropertyType != typeof(string) && prop.PropertyType.GetInterfaces().Contains(typeof(IEnumerable)))
                                {
                                    var table = ds.Tables[dt.TableName + prop.Name];
                                    // Each child table gets three rows with i = 1..3: text
                                    // numbered by i, dates 3, 6 and 9 days before today, integers
                                    // equal to i, decimals i × 3.14159, and true only for i = 2.
                                    // Properties of other types stay empty.
                                    for (int i = 1; i <= 3; i++)
                                    {
                                        var newrow = table!.NewRow();
                                        newrow.SetParentRow(r);
                                        newrow["Fk" + dt.TableName] = r[pkCol];
                                        foreach (var subprop in prop.PropertyType.GetGenericArguments()[0].GetProperties())
                                        {
                                            Type t = subprop.PropertyType;
                                            if (t == typeof(string))
                                            {
                                                newrow[subprop.Name] = $"{i}. [{subprop.Name}] Lorem ipsum dolor sit amet, consetetur sadipscing elitr";
                                            }
                                            else if (t == typeof(DateTime) || t == typeof(DateTime?))
                                            {
                                                newrow[subprop.Name] = DateTime.Now.Date.AddDays(-i * 3);
                                            }
                                            else if (t == typeof(short) || t == typeof(short?) || t == typeof(int) || t == typeof(int?) || t == typeof(long) || t == typeof(long?))
                                            {
                                                newrow[subprop.Name] = i;
                                            }
                                            else if (t == typeof(float) || t == typeof(float?) || t == typeof(double) || t == typeof(double?) || t == typeof(decimal) || t == typeof(decimal?))
                                            {
                                                newrow[subprop.Name] = i * 3.14159;
                                            }
                                            else if (t == typeof(bool) || t == typeof(bool?))
                                            {
                                                newrow[subprop.Name] = i % 2 == 0;
                                            }
                                        }
                                        table.Rows.Add(newrow);
                                    }
                                }
                                else
                                {
                                    var t = prop.PropertyType;
                                    if (t == typeof(string))
                                    {
                                        // The parent row gets fixed samples: the property name in
                                        // text, today's date, 42, 3.14159 and true. Other types
                                        // stay empty.
                                        r[prop.Name] = $"[{prop.Name}] Lorem ipsum dolor sit amet, consetetur sadipscing elitr";
                                    }
                                    else if (t == typeof(DateTime) || t == typeof(DateTime?))
                                    {
                                        r[prop.Name] = DateTime.Now.Date;
                                    }
                                    else if (t == typeof(short) || t == typeof(short?) || t == typeof(int) || t == typeof(int?) || t == typeof(long) || t == typeof(long?))
                                    {
                                        r[prop.Name] = 42;
                                    }
                                    else if (t == typeof(float) || t == typeof(float?) || t == typeof(double) || t == typeof(double?) || t == typeof(decimal) || t == typeof(decimal?))
                                    {
                                        r[prop.Name] = 3.14159;
                                    }
                                    else if (t == typeof(bool) || t == typeof(bool?))
                                    {
                                        r[prop.Name] = true;
                                    }
                                }
                            }
                            break;
                        }
                        catch (Exception err)
                        {
                            // Only a Cancel result stops the whole build; every other result
                            // repeats the attempt for the same module type with a new instance.
                            if (Msg.Show("Druckvorlage", "Fehler beim Erstellen der Datenstruktur", $"Beim erstellen der Datenstruktur des Berichtsmodules \"{m!.ModulBezeichnung}\" ist ein Fehler aufgetreten", MsgButtons.AbortRetryIgnore, MsgIcons.Warning, MsgResult.Cancel, err) == MsgResult.Cancel)
                            {
                                return;
                            }
                        }
                    }
                }

                Dictionary<string, object?> PrintVariables = new Dictionary<string, object?>();
                PrintVariables.Add("Berichtsbezeichnung", Bericht.Bericht.Bezeichnung);
                Print(Raldero.Types.Enums.PrintDocument.Bericht, ds, PrintVariables, false, true, false, false, false);
            }
        }

        /// <summary>
        /// DoWork handler of PrintBW, run off the UI thread. It builds one DataSet table per
        /// visible module, in group and module order, and fills it from the module's GetData. It
        /// then resolves the placeholders in all text cells through the tokenizer and stores the
        /// DataSet, or the exception it caught, in e.Result for AsyncPrintStart.
        /// </summary>
        private void AsyncPrintFetch(object? sender, DoWorkEventArgs e)
        {
            try
            {
                // The tokenizer is a static field of BerichtTextModule, set to the current
                // registration, and is reused below to replace placeholders.
                BerichtTextModule.tkn = new Tokenizer(Bericht.TvID, ReferenceType.Teilnahme);
                
                var ds = new DataSet("Berichtsdaten");
                Dictionary<string, int> subItemTables = new Dictionary<string, int>();
                var Modulgruppe = Bericht.Modulgruppen.First();
                var firstModul = Modulgruppe.Children.FirstOrDefault();
                // When the first module of the first group is a target agreement, a text module is
                // put in front of it; PrintFinished takes it out again.
                if (firstModul != null && firstModul.ModulBezeichnungIntern == "Zielvereinbarung")
                {
                    DummyModul = new BerichtTextModule( Modulgruppe ) { Text = "DUMMY" };
                    Modulgruppe.Insert(DummyModul, 0);
                }

                foreach (var Gruppe in Bericht.Modulgruppen.OrderBy(x => x.Reihenfolge))
                {
                    // Count is reset per group so the every-fourth materialization in LoadData
                    // starts again; GetData runs for all visible modules of the group inside this
                    // ToArray, before any table is built.
                    LoadData.Count = 0;
                    var items = Gruppe.Children.Where(x => x.Anzeigen).OrderBy(x => x.Reihenfolge).Select(x => new LoadData() { m = x, DataItem = x.GetData(db) }).ToArray();
                    // Busy texts are set through the Dispatcher because this method runs on the
                    // worker thread.
                    Dispatcher.BeginInvoke(() =>
                    {
                        BusyIndicator.BusyContent = "Datenstruktur wird erstellt...";
                    });
                    foreach (var item in items)
                    {
                        var m = item.m;
                        try
                        {
                            var dataList = item.DataItem;
                            Type datatype = m.GetDataType;
                            // The name counter covers all groups, with the same scheme as the F12
                            // builder and BeforePrintExecute: the first "Text" module is "Text"
                            // and the second, even in another group, is "Text_1". That matching is
                            // what lets BeforePrintExecute find each module's table.
                            if (!subItemTables.ContainsKey(m.ModulBezeichnungIntern))
                            {
                                subItemTables.Add(m.ModulBezeichnungIntern, 0);
                            }
                            else
                            {
                                subItemTables[m.ModulBezeichnungIntern]++;
                            }
                            var dt = new DataTable(m.ModulBezeichnungIntern + (subItemTables[m.ModulBezeichnungIntern] > 0 ? $"_{subItemTables[m.ModulBezeichnungIntern]}" : ""));
                            dt.Columns.Add(new DataColumn("Pk" + dt.TableName, typeof(int)));
                            var pkCol = dt.Columns[0];
                            pkCol.AutoIncrement = true;

                            ds.Tables.Add(dt);

                            foreach (var prop in datatype.GetProperties())
                            {
                                if (prop.PropertyType != typeof(string) && prop.PropertyType.GetInterfaces().Contains(typeof(IEnumerable)))
                                {
                                    DataTable newChild = new DataTable(dt.TableName + prop.Name);
                                    foreach (var subprop in prop.PropertyType.GetGenericArguments()[0].GetProperties())
                                    {
                                        DataColumn col = new DataColumn();
                                        col.ColumnName = subprop.Name;
                                        col.DataType = subprop.PropertyType.IsGenericType ? subprop.PropertyType.GetGenericArguments()[0] : subprop.PropertyType;
                                        newChild.Columns.Add(col);
                                    }
                                    var FkCol = new DataColumn("Fk" + dt.TableName, typeof(int));
                                    newChild.Columns.Add(FkCol);
                                    ds.Tables.Add(newChild);
                                    ds.Relations.Add(new DataRelation(dt.TableName + "_" + newChild.TableName, pkCol, FkCol));
                                }
                                else
                                {
                                    DataColumn col = new DataColumn();
                                    col.ColumnName = prop.Name;
                                    col.DataType = prop.PropertyType.IsGenericType ? prop.PropertyType.GetGenericArguments()[0] : prop.PropertyType;
                                    dt.Columns.Add(col);
                                }
                            }

                            // One row per data item. Null values are stored as DBNull, and each
                            // element of a non-null collection property becomes a child row linked
                            // to this row by SetParentRow and by the Fk value copied from the
                            // auto-incremented key.
                            foreach (var data in dataList)
                            {
                                var r = dt.NewRow();
                                dt.Rows.Add(r);
                                foreach (var prop in data.GetType().GetProperties())
                                {
                                    if (prop.PropertyType != typeof(string) && prop.PropertyType.GetInterfaces().Contains(typeof(IEnumerable)))
                                    {
                                        if (prop.GetValue(data, null) != null)
                                        {
                                            var table = ds.Tables[dt.TableName + prop.Name];
                                            foreach (var val in (IEnumerable)(prop.GetValue(data, null)!))
                                            {
                                                var newrow = table!.NewRow();
                                                newrow.SetParentRow(r);
                                                newrow["Fk" + dt.TableName] = r[pkCol];
                                                foreach (var subprop in prop.PropertyType.GetGenericArguments()[0].GetProperties())
                                                {
                                                    object? o = subprop.GetValue(val, null);
                                                    newrow[subprop.Name] = o != null ? o : DBNull.Value;
                                                }
                                                table.Rows.Add(newrow);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        object? o = prop.GetValue(data, null);
                                        r[prop.Name] = o != null ? o : DBNull.Value;
                                    }
                                }
                            }
                        }
                        catch (Exception err)
                        {
                            // The error is rethrown with the module's display name and lands in
                            // the outer catch, which hands it to AsyncPrintStart as e.Result.
                            throw new Exception($"Beim erstellen der Datenstruktur des Berichtsmodules \"{m.ModulBezeichnung}\" ist ein Fehler aufgetreten", err);
                        }
                    }
                }

                Dispatcher.BeginInvoke(() =>
                {
                    BusyIndicator.BusyContent = "Platzhalter werden ersetzt...";
                });
                // Placeholder replacement works in two phases: every non-blank text cell in every
                // table is first registered with a callback that writes the resolved text back
                // into the cell, and ExecuteCollection then resolves them all.
                BerichtTextModule.tkn!.BeginCollection();
                foreach (var t in ds.Tables.OfType<DataTable>())
                {
                    var cols = t.Columns.OfType<DataColumn>().Where(c => c.DataType == typeof(string)).ToList();
                    foreach (var r in t.Rows.OfType<DataRow>())
                    {
                        foreach (var c in cols)
                        {
                            if (r[c] != DBNull.Value)
                            {
                                if (!string.IsNullOrWhiteSpace(r[c]?.ToString()))
                                {
                                    BerichtTextModule.tkn.Collect(r[c]?.ToString(), (Result) =>
                                    {
                                        r[c] = Result;
                                    });
                                }
                            }
                        }
                    }
                }
                // The asynchronous execution is awaited on a pool thread and this worker thread
                // blocks until it ends, so every cell is replaced before the DataSet is handed on.
                Task.Run(async () =>
                {
                    await BerichtTextModule.tkn.ExecuteCollection();
                }).Wait();

                Dispatcher.BeginInvoke(() =>
                {
                    BusyIndicator.BusyContent = "Bericht wird generiert...";
                });
                Thread.Sleep(50);

                e.Result = ds;
            }
            catch (Exception err)
            {
                // The exception is passed on as the result instead of being thrown, so
                // AsyncPrintStart sees it through the result type and can offer a retry.
                e.Result = err;
            }
        }

        /// <summary>
        /// RunWorkerCompleted handler of PrintBW. It holds the same lock as Print. On an error it
        /// asks to retry, which restarts the worker with the same preview and design flags, or to
        /// cancel. If no table holds a row it shows a message and stops. Otherwise it keeps the
        /// DataSet in PrintData and starts printing.
        /// </summary>
        private void AsyncPrintStart(object? sender, RunWorkerCompletedEventArgs e)
        {
            lock (PrintBW!)
            {
                if (e.Result is Exception err)
                {
                    if (Msg.Show("Druckvorschau", "Fehler beim Erstellen der Datenstruktur", "Eine genauere Fehlermeldung entnehmen sie den Details.", MsgButtons.RetryCancel, MsgIcons.Warning, MsgResult.Cancel, err) == MsgResult.Cancel)
                    {
                        BusyIndicator.IsBusy = false;
                        return;
                    }
                    else
                    {
                        BusyIndicator.BusyContent = "Berichtsdaten werden abgerufen...";
                        PrintBW!.RunWorkerAsync();
                        return;
                    }
                }

                PrintData = (DataSet)e.Result!;

                // A data set with tables but no rows anywhere counts as having no data; one row in
                // any table is enough to go on.
                bool HasRows = false;
                foreach (DataTable t in PrintData.Tables)
                {
                    if (t.Rows.Count > 0)
                    {
                        HasRows = true; break;
                    }
                }
                if (!HasRows)
                {
                    Msg.Show("Berichtsgenerator", "Fehlende Daten", "Zum Generieren dieses Berichtes stehen keine Daten zur Verfügung.", MsgButtons.OK, MsgIcons.Information);
                    BusyIndicator.IsBusy = false;
                    return;
                }
                else
                {

                    Dictionary<string, object?> PrintVariables = new Dictionary<string, object?>();
                    PrintVariables.Add("Berichtsbezeichnung", Bericht.Bericht.Bezeichnung);
                    BusyIndicator.BusyContent = "Bericht wird generiert, " + (IsExport ? "Dokument wird exportiert..." : "Vorschau wird geöffnet...");
                    // Print is queued on the Dispatcher instead of being called here, so it runs
                    // after this handler has returned and released the lock.
                    Dispatcher.BeginInvoke(() =>
                    {
                        Print(Raldero.Types.Enums.PrintDocument.Bericht, PrintData, PrintVariables, PrintBW_Preview, PrintBW_Design, false, false, false);
                    });
                }
            }
        }

        /// <summary>
        /// Binds a copy of a module's table to the copy's own data table: the table and every field of its lines
        /// that names the module's table.
        /// </summary>
        private static void RenameDataSource(SubItemTable Table, string Name, string NewName)
        {
            // Example: Name "Text" and NewName "Text_1" turn a field reading "Text.X" into
            // "Text_1.X" in the header, data and footer lines alike.
            Table.TableId = NewName;
            foreach (var line in Table.Lines.Header.Concat(Table.Lines.Data).Concat(Table.Lines.Footer))
                foreach (var field in line.Fields.OfType<TableFieldText>().Where(f => f.Contents != null))
                    field.Contents = field.Contents.Replace(Name + ".", NewName + ".");
        }

        /// <summary>
        /// Starts the background data fetch for a preview or print. Calls made while the worker is
        /// already running are ignored, including their flags.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
            // A text editor that still has focus may not have pushed its last input to its
            // binding, so its EditValue binding is updated first and the fetch sees the typed
            // value.
            if (Keyboard.FocusedElement is TextBox t && t.DataContext is Raldero.Components.Editors.TextEdit te)
            {
                te.GetBindingExpression(BaseEdit.EditValueProperty)?.UpdateSource();
            }

            // The worker and its two handlers are set up only once; Clear detaches the handlers
            // again.
            if (PrintBW == null)
            {
                PrintBW = new BackgroundWorker();
                PrintBW.DoWork += AsyncPrintFetch;
                PrintBW.RunWorkerCompleted += AsyncPrintStart;
            }

            lock (PrintBW)
            {
                if (!PrintBW.IsBusy)
                {
                    PrintBW_Preview = Preview;
                    PrintBW_Design = Design;
                    BusyIndicator.IsBusy = true;
                    BusyIndicator.BusyContent = "Berichtsdaten werden abgerufen...";
                    PrintBW.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Detaches the print worker's handlers before the base class clears the page.
        /// </summary>
        protected override void Clear()
        {
            if (PrintBW != null)
            {
                PrintBW.DoWork -= AsyncPrintFetch;
                PrintBW.RunWorkerCompleted -= AsyncPrintStart;
            }
            base.Clear();
        }

        /// <summary>
        /// Rebuilds the report project before printing. The incoming project serves as the
        /// template: its variables, layers, layout, parameters except PDF.PDFAMode, templates,
        /// regions, sections, settings, sum variables, user data and the listed kinds of top-level
        /// objects are copied into a new project in memory. A new ReportContainer then gets one
        /// table per visible module, copied from the template sub-item with the module's internal
        /// name, with group and module title lines. The saved result replaces e.ProjectStream.
        /// </summary>
        public override async Task BeforePrintExecute(object? sender, BeforePrintEventArgs e)
        {
            if (e != null && e.ProjectStream != null && e.ProjectStream.Length > 0 && e.ListLabel != null && Bericht != null)
            {
                try
                {
                    Dictionary<string, int> subItemTables = new Dictionary<string, int>();
                    ProjectList vorlagen = new ProjectList(e.ListLabel);
                    vorlagen.Open(e.ProjectStream, e.ListLabel.AutoPrinterSettingsStream, LlDomSettings.DefaultAll);

                    var business = PrintManager.NewListLabelObject();

                    var memory = new MemoryStream();
                    ProjectList project = new ProjectList(business);
                    project.Open(memory, business.AutoPrinterSettingsStream, LlDomSettings.DefaultAll);
                    // The new project works on PrintData, whose table names follow the same
                    // numbering as the tables added below.
                    business.DataSource = PrintData;

                    business.Core.LlDbAddTable("Dummy"); // Damit Vorlage aus anderem Projekt erfolgreich Layer u.ä. übernimmt.

                    // The template's ReportContainer is not one of the object types copied below;
                    // it is used only as the source of the module sub-items and of the position of
                    // the new container.
                    var rootItem = (ObjectReportContainer)vorlagen.Objects["ReportContainer"];

                    PrintManager.LLAutoDefineNewPage(business);
                    project.UserVariables.CopyFrom(vorlagen.UserVariables, false);
                    project.Layers.CopyFrom(vorlagen.Layers, false);
                    project.Layout.CopyFrom(vorlagen.Layout, false);
                    foreach (var ppara in vorlagen.ProjectParameters.Where(x => x.Name != "PDF.PDFAMode").ToArray())
                    {
                        project.ProjectParameters.Add(ppara);
                    }

                    project.ProjectTemplates.CopyFrom(vorlagen.ProjectTemplates, false);
                    project.Regions.CopyFrom(vorlagen.Regions, false);
                    project.ReportSections.CopyFrom(vorlagen.ReportSections, false);
                    project.Settings.CopyFrom(vorlagen.Settings, false);
                    project.SumVariables.CopyFrom(vorlagen.SumVariables, false);
                    project.UserData = vorlagen.UserData;

                    // Only the object types listed here are copied; a template object of any other
                    // type does not appear in the new project.
                    foreach (var item in vorlagen.Objects)
                    {
                        if(item is ObjectDrawing drawing)
                        {
                            project.Objects.AddNewDrawing().CopyFrom(drawing, false);
                        }
                        else if (item is ObjectEllipse ellipse)
                        {
                            project.Objects.AddNewEllipse().CopyFrom(ellipse, false);
                        }
                        else if (item is ObjectHtml html)
                        {
                            project.Objects.AddNewHtml().CopyFrom(html, false);
                        }
                        else if (item is ObjectLine line)
                        {
                            project.Objects.AddNewLine().CopyFrom(line, false);
                        }
                        else if (item is ObjectPdf pdf)
                        {
                            project.Objects.AddNewPdf().CopyFrom(pdf, false);
                        }
                        else if (item is ObjectRectangle rect)
                        {
                            project.Objects.AddNewRectangle().CopyFrom(rect, false);
                        }
                        else if (item is ObjectRtf rtf)
                        {
                            project.Objects.AddNewRtf().CopyFrom(rtf, false);
                        }
                        else if (item is ObjectText text)
                        {
                            project.Objects.AddNewText().CopyFrom(text, false);
                        }
                        else if (item is ObjectDataGraphic datagraphic)
                        {
                            project.Objects.AddNewDataGraphic().CopyFrom(datagraphic, false);
                        }
                        else if (item is ObjectBarcode barcode)
                        {
                            project.Objects.AddNewBarcode().CopyFrom(barcode, false);
                        }
                        else if (item is ObjectInputButton inputbutton)
                        {
                            project.Objects.AddNewInputButton().CopyFrom(inputbutton, false);
                        }
                        else if (item is ObjectInputCheckbox inputcheckbox)
                        {
                            project.Objects.AddNewInputCheckbox().CopyFrom(inputcheckbox, false);
                        }
                        else if (item is ObjectInputCombobox inputcombobox)
                        {
                            project.Objects.AddNewInputCombobox().CopyFrom(inputcombobox, false);
                        }
                        else if (item is ObjectInputEdit inputedit)
                        {
                            project.Objects.AddNewInputEdit().CopyFrom(inputedit, false);
                        }
                    }

                    var mainContainer = new ObjectReportContainer(project.Objects) { Name = "ReportContainer" };
                    mainContainer.Position.CopyFrom(rootItem.Position, false);

                    // Add Modules
                    int i = 0;
                    int j = 0;

                    // i counts every visible module across all groups and names the tables
                    // AUTOModuleTable0, AUTOModuleTable1 and so on, also counting modules whose
                    // template is missing.
                    foreach (var Gruppe in Bericht.Modulgruppen.OrderBy(x => x.Reihenfolge))
                    {
                        // groupAllowPrint is set to false once the group title has been placed, so
                        // each group gets its title at most once.
                        bool groupAllowPrint = Gruppe.AllowPrinting;
                        bool groupHasValues = false;
                        foreach (var m in Gruppe.Children.Where(x => x.Anzeigen).OrderBy(x => x.Reihenfolge))
                        {
                            string tablename;
                            // The table name is computed exactly as in AsyncPrintFetch, so the
                            // n-th module with a given internal name refers to the n-th table of
                            // that name in PrintData.
                            if (!subItemTables.ContainsKey(m.ModulBezeichnungIntern))
                            {
                                subItemTables.Add(m.ModulBezeichnungIntern, 0);
                                tablename = m.ModulBezeichnungIntern;
                            }
                            else
                            {
                                subItemTables[m.ModulBezeichnungIntern] += 1;
                                tablename = m.ModulBezeichnungIntern + $"_{subItemTables[m.ModulBezeichnungIntern]}";
                            }

                            // A group counts as having values once any of its modules processed so
                            // far has rows. If the first module is empty and the second has rows,
                            // the group title goes on the second module's table.
                            if (PrintData!.Tables.Contains(tablename) && PrintData.Tables[tablename]!.Rows.Count > 0) groupHasValues = true;

                            bool modulAllowPrint = m.AllowPrinting;
                            // The template is always looked up by the plain internal name, also
                            // for second and later copies; RenameDataSource then points those
                            // copies at their numbered table.
                            var sub = rootItem.SubItems[m.ModulBezeichnungIntern];
                            if (sub == null)
                            {
                                Msg.ShowThread("Vorlagenfehler", "Ein Datenmodul fehlt", $"In der Reportdefinition des Berichtes fehlt das Datenmodul \"{m.ModulBezeichnung}\". Dies kann auf eine fehlerhafte Installation oder einen Eingriff in die Definition hindeuten.");
                            }
                            else
                            {
                                SubItemCore t;
                                // The new sub-item has the same kind as the template one, static
                                // table or table, so that CopyFrom copies between matching types.
                                if (sub.GetType() == typeof(SubItemStaticTable))
                                {
                                    t = mainContainer.SubItems.AddNewStaticTable();
                                }
                                else
                                {
                                    t = mainContainer.SubItems.AddNewTable();
                                }
                                CopySubItemTables(sub, t);

                                // Module subtitle: a header line showing the module title, with
                                // "(Fortsetzung) " in front when the header repeats on a later
                                // page. Quotes in the title are escaped for the formula. For
                                // example, a"b becomes "a"+'"'+"b". It also sets a level-2
                                // bookmark.
                                if (modulAllowPrint && t is SubItemTable)
                                {
                                    var untertitelZeile = new TableLineHeader(((SubItemTable)t).Lines.Header);
                                    untertitelZeile.Name = "Untertitelzeile";
                                    untertitelZeile.ReservedSpace.Top = "4000";
                                    untertitelZeile.ReservedSpace.Bottom = "2000";
                                    untertitelZeile.ReservedSpace.Left = "5000";
                                    var t2 = new TableFieldText(untertitelZeile.Fields)
                                    {
                                        Contents = String.Format("if(NOT FirstHeaderThisTable (),\"(Fortsetzung) \", \"\") + \"{0}\"", m.Bezeichnung.Replace("\"", "\"+'\"'+\""))
                                    };
                                    t2.Width = "160-5"; t2.Filling.Pattern = "0"; t2.Font.Default = "False"; t2.Font.Underline = "False"; t2.Font.Bold = "True";
                                    t2.Frame.Default = "False"; t2.Frame.Bottom.Line.Visible = "False"; t2.Frame.Top.Line.Visible = "False"; t2.Frame.Left.Line.Visible = "False"; t2.Frame.Right.Line.Visible = "False";
                                    untertitelZeile.Bookmark.Text = t2.Contents;
                                    untertitelZeile.Bookmark.Level = "2";
                                    modulAllowPrint = false;
                                }
                                // Group title: a grey, framed header line with a level-1 bookmark,
                                // added only while the group's title is still allowed and a table
                                // in the group has rows.
                                if (groupAllowPrint && groupHasValues && t is SubItemTable)
                                {
                                    var titelZeile = new TableLineHeader(((SubItemTable)t).Lines.Header);
                                    titelZeile.Name = "Titelzeile";
                                    titelZeile.ReservedSpace.Bottom = "2000";
                                    titelZeile.ReservedSpace.Top = "6000";
                                    var t2 = new TableFieldText(titelZeile.Fields)
                                    {
                                        Contents = String.Format("\"{0}\"", Gruppe.Bezeichnung.Replace("\"", "\"+'\"'+\"")),
                                        Width = "160000",
                                        Font = { Bold = "True", Default = "False" },
                                        Filling = { Alpha = "50", Color = "LL.Color.LightGray", Pattern = "1", Style = "1" },
                                        Frame = { Default = "False", Bottom = { Line = { Visible = "True", Color = "LL.Color.Silver" } }, Top = { Line = { Visible = "True", Color = "LL.Color.Silver" } }, Left = { Line = { Visible = "True", Color = "LL.Color.Silver" } }, Right = { Line = { Visible = "True", Color = "LL.Color.Silver" } } }
                                    };
                                    titelZeile.Bookmark.Text = t2.Contents;
                                    titelZeile.Bookmark.Level = "1";
                                    groupAllowPrint = false;
                                }

                                // Only the second and later copies of an internal name are
                                // renamed; the first keeps the template's data source name.
                                if (subItemTables[m.ModulBezeichnungIntern] > 0 && t is SubItemTable)
                                {
                                    RenameDataSource((SubItemTable)t, m.ModulBezeichnungIntern, tablename);
                                }
                                if(!m.AllowPrinting)
                                {
                                    t.DistanceTop = "3000";
                                }

                                t.Name = $"AUTOModuleTable{i}";
                            }
                            i++;
                        }
                        // A group in which no table has rows gets a static table instead, with the
                        // group's null text when one is set and the group title when printing is
                        // allowed, so the group still appears in the report.
                        if (!groupHasValues)
                        {
                            var t = mainContainer.SubItems.AddNewStaticTable();
                            if (!string.IsNullOrWhiteSpace(Gruppe.Nulltext))
                            {
                                var modulZeile = new TableLineData(t.Lines.Data);
                                modulZeile.Name = "KeineDatenZeile";
                                modulZeile.ReservedSpace.Bottom = "2000";
                                modulZeile.ReservedSpace.Top = "2000";
                                modulZeile.ReservedSpace.Left = "5000";
                                modulZeile.Fields.AddNewText().Contents = "\"" + Gruppe.Nulltext + "\"";
                                var t2 = (TableFieldText)modulZeile.Fields[0];
                                t2.Width = "160000"; t2.Font.Italic = "True"; t2.Font.Default = "False";
                                t2.Filling.Style = "0";
                                t2.Frame.Default = "False"; t2.Frame.Bottom.Line.Visible = "False"; t2.Frame.Top.Line.Visible = "False"; t2.Frame.Left.Line.Visible = "False"; t2.Frame.Right.Line.Visible = "False";
                            }
                            if (Gruppe.AllowPrinting)
                            {
                                var titelZeile = new TableLineData(t.Lines.Data);
                                titelZeile.Name = "Titelzeile";
                                titelZeile.ReservedSpace.Bottom = "2000";
                                titelZeile.ReservedSpace.Top = "6000";
                                titelZeile.Fields.AddNewText().Contents = String.Format("\"{0}\"", Gruppe.Bezeichnung.Replace("\"", "\"+'\"'+\""));
                                var t2 = (TableFieldText)titelZeile.Fields[0];
                                t2.Width = "160000";
                                t2.Font.Bold = "True"; t2.Font.Default = "False";
                                t2.Filling.Alpha = "50"; t2.Filling.Color = "LL.Color.LightGray"; t2.Filling.Pattern = "1"; t2.Filling.Style = "1";
                                t2.Frame.Default = "False"; t2.Frame.Bottom.Line.Visible = "True"; t2.Frame.Bottom.Line.Color = "LL.Color.Silver"; t2.Frame.Top.Line.Visible = "True"; t2.Frame.Top.Line.Color = "LL.Color.Silver"; t2.Frame.Left.Line.Visible = "True"; t2.Frame.Left.Line.Color = "LL.Color.Silver"; t2.Frame.Right.Line.Visible = "True"; t2.Frame.Right.Line.Color = "LL.Color.Silver";
                                titelZeile.Bookmark.Text = t2.Contents;
                                titelZeile.Bookmark.Level = "1";
                            }
                        }
                        j++;
                    }

                    // The project is saved, reopened from the memory stream and saved again. The
                    // rewound stream then replaces the template stream passed on to the base
                    // implementation.
                    vorlagen.Close();
                    vorlagen.Dispose();

                    project.Save();
                    memory.Position = 0;
                    project.Close();
                    project.Open(memory, business.AutoPrinterSettingsStream);
                    project.Save();

                    memory.Position = 0;
                    e.ProjectStream = memory;

                    project.Close();
                    project.Dispose();

                    business.Variables.Clear();
                    business.Dispose();
                }
                catch (Exception ex)
                {
                    // Ignore goes on to the base implementation with e.ProjectStream as it was
                    // left; Cancel returns without calling it.
                    if (Msg.Show("Bericht erstellen", "Fehler beim Erstellen", "Es gab einen schwerwiegenden Fehler beim Erstellen des Berichts. Weitere Informationen finden Sie in den Ausnahmedetails:",
                                MsgButtons.IgnoreCancel, MsgIcons.Warning, MsgResult.Ignore, ex) == MsgResult.Cancel)
                    {
                        return;
                    }
                }
            }
            await base.BeforePrintExecute(sender, e);
        }

        /// <summary>
        /// Removes the text module that AsyncPrintFetch put in front of a leading target agreement,
        /// so each print run inserts at most one.
        /// </summary>
        public override void PrintFinished(object? sender, EventArgs e)
        {
            if (DummyModul != null)
            {
                Bericht.Modulgruppen.First().Remove(DummyModul);
                DummyModul = null;
            }
            base.PrintFinished(sender, e);
        }

        /// <summary>
        /// Copies a sub-item's properties onto the target. For tables, the target's nested
        /// sub-items are cleared and then rebuilt recursively, each as a new table or static table
        /// matching the source. Any other nested kind throws NotSupportedException, which
        /// BeforePrintExecute's catch shows to the user.
        /// </summary>
        private void CopySubItemTables(SubItemCore SourceItem, SubItemCore TargetItem)
        {
            TargetItem.CopyFrom(SourceItem, false);

            if (SourceItem is not null && SourceItem is SubItemTable)
            {
                var src = SourceItem as SubItemTable;
                var trg = TargetItem as SubItemTable;
                if (src!.SubItems?.Count > 0)
                {
                    trg!.SubItems.Clear();
                    foreach (SubItemCore subItem in src.SubItems)
                    {
                        if (subItem is SubItemTable)
                        {
                            var newItem = trg.SubItems.AddNewTable();
                            CopySubItemTables(subItem, newItem);
                        }
                        else if (subItem is SubItemStaticTable)
                        {
                            var newItem = trg.SubItems.AddNewStaticTable();
                            CopySubItemTables(subItem, newItem);
                        }
                        else
                        {
                            throw new NotSupportedException("Keine Charts, CrossTables oder Gantt-Diagrams verwenden!!!!");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An edit request from the profile combo box runs the profile edit command with this page
        /// as the target.
        /// </summary>
        private void ProfilCB_EditSource(object? sender, EventArgs e)
        {
            EditProfilCommand?.Execute(null, this);
        }

        /// <summary>
        /// Choosing a profile first copies its report label into the report name, then assigns it
        /// to the report while the busy indicator shows. The finally block clears the indicator
        /// even if the assignment throws. Clearing the selection also clears the report's profile;
        /// other values are ignored.
        /// </summary>
        private void ProfilCB_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object?> e)
        {
            var p = e.NewValue as Priletra.life.data.EntityClasses.Berichtsprofile;
            if (p != null)
            {
                Bericht.Bericht.Bezeichnung = p.Berichtsbezeichnung;
                BusyIndicator.SetBusy("Berichtsprofil wird abgerufen...", true);
                try
                {
                    Bericht.Profil = (Priletra.life.data.EntityClasses.Berichtsprofile)e.NewValue!;
                }
                finally
                {
                    BusyIndicator.IsBusy = false;
                }
            }
            else if (e.NewValue == null)
            {
                Bericht.Profil = null;
            }
        }

        /// <summary>
        /// Drops onto the page surface go to the last group by Reihenfolge: a dropped group is
        /// passed to Bericht.Move together with that group, and a dropped module is moved into it.
        /// The event is marked handled in every case.
        /// </summary>
        private void DragEndOnMe(object sender, DragEventArgs e)
        {
            BerichtsgroupPresenter? g = e.Data.GetData(typeof(BerichtsmodulPresenter)) as BerichtsgroupPresenter;
            if (g is not null)
            {
                Bericht.Move(g.Group, Bericht.Modulgruppen.OrderBy(x => x.Reihenfolge).Last());
            }
            else
            {
                BerichtsmodulPresenter? m = e.Data.GetData(typeof(BerichtsmodulPresenter)) as BerichtsmodulPresenter;
                if (m is not null)
                {
                    Bericht.Modulgruppen.OrderBy(x => x.Reihenfolge).Last().Move(m.Modul);
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// The page takes part in drag and drop as a target at all times.
        /// </summary>
        public bool IsActiveDropTarget => true;
    }
}
