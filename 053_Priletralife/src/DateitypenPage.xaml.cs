using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.Resources;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Raldero.Types.Enums;
using Enumerable = System.Linq.Enumerable;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for DateitypenPage.xaml
    /// </summary>
    public partial class DateitypenPage : BasePage
    {
        /// <summary>
        /// The command names are the identifiers used for these three actions on this page.
        /// </summary>
        public static RoutedCommand CreateDokumententypCommand = new RoutedCommand("Typ_ADD", typeof(DateitypenPage));
        public static RoutedCommand EditDokumententypCommand = new RoutedCommand("Typ_EDIT", typeof(DateitypenPage));
        public static RoutedCommand DeleteDokumententypCommand = new RoutedCommand("Typ_DEL", typeof(DateitypenPage));

        private readonly DateitypenPageViewModel ViewModel;

        public DateitypenPage()
        {
            InitializeComponent();
            EditWindow.CloseButtonClicked += new seltania.controlsWPF.EditDialogWindow.CloseButtonClickedEventHandler(EditWindow_CloseButtonClicked);
            EditWindow.OkButtonClicked += new seltania.controlsWPF.EditDialogWindow.OkButtonClickedEventHandler(EditWindow_OkButtonClicked);
            ViewModel = (DateitypenPageViewModel)FindResource("ViewModel");
        }

        // Bei der initialisierung durch den PageManager wird diese Property aufgerufen um die Art der Zuständigkeit der Seite zu bestimmen.
        public static new Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // Rechte normal
            return PageRightZuständigkeitart.Normal;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            // Der Zugriffsschutz
            return PageRightZuständigkeitart.Normal;
        }

        /// <summary>
        ///  Anlegen eines neuen Dokumenttypens
        /// </summary>
        private void CreateDokumententypExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A new file type always belongs to the current client. TechDaten is created here so
            // the creation stamp can be filled in straight away.
            var dk = new data.EntityClasses.Dokumententypen
            {
                MandantenId = Identity.IdentityManager.ClientId,
                TechDaten = new data.ValueTypeClasses.TechDatenType()
            };
            var td = dk.TechDaten;
            td.ErstelltDatum = DateTime.Now;
            td.ErstelltUser = MainModule.ActUser.Acronym;
            // Replacing SelectedDateiTyp rebinds the edit window, which takes this entry as its
            // DataContext.
            ViewModel.SelectedDateiTyp = new DateitypViewModel(ViewModel, dk);
            EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.Create);
        }

        private void CreateDokumententypCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        ///  Ändern eines Dokumenttypens
        /// </summary>
        private void EditDokumententypExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // When the page is opened modally, a double click picks the current entry as the
            // return value instead of opening the editor.
            if (e.Parameter != null && e.Parameter.ToString() == "DblClick" && IsModal)
            {
                ModalReturnValue = GetReturnValue();
            }
            else
            {
                EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.Edit);
            }
        }

        private void EditDokumententypCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.SelectedDateiTyp != null;
        }

        private void DeleteDokumententypCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Delete is only enabled while the multi-selection holds at least one entry. The
            // single SelectedDateiTyp is not checked here.
            e.CanExecute = ViewModel.SelectedDateitypen.Any();
        }

        /// <summary>
        /// Marks the selected file types deleted after a confirmation; the load leaves deleted
        /// entries out, so they leave the list once the save succeeded.
        /// </summary>
        private void DeleteDokumententypExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var typen = ViewModel.SelectedDateitypen.ToArray();
            if (Msg.Show("Dateitypen löschen", "Dateitypen löschen", $"Wollen Sie {typen.Length} Dateityp(en) wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) != MsgResult.Yes)
                return;
            foreach (var typ in typen)
            {
                var td = typ.DbEntry.TechDaten;
                td.Geloescht = true;
                td.GeloeschtDatum = DateTime.Now;
                td.GeloeschtUser = MainModule.ActUser.Acronym;
            }
            if (SavePage(false) == true)
            {
                foreach (var typ in typen)
                    ViewModel.Dateitypen.Remove(typ);
            }
        }

        /// <summary>
        /// Überprüft den gegebenen Text, ob er der Struktur ".ext; .ext2" entspricht.
        /// Entspricht er nicht, so wird versucht einen geschweifte Klammern, Backslashes und slashes 
        /// wegzulassen und nach den Characters '; ' zu gliedern.
        /// Bei zu leerem text wird ".Datei; .Erweiterungen" gesetzt.
        /// </summary>
        /// <param name="Dateitypen">Die zu überprüfende und verbessernde Datei Erweiterungs-Liste</param>
        private void CheckType(ref string Dateitypen)
        {
            // An empty or whitespace-only list is replaced by the placeholder text.
            if (string.IsNullOrWhiteSpace(Dateitypen))
            {
                Dateitypen = ".Datei; .Erweiterungen";
            }
            else if (!Regex.IsMatch(Dateitypen, "^\\.[a-z0-9]+(;\\ (\\.[a-z0-9]+)+)*$"))
            {
                var output = new System.Text.StringBuilder();
                // This splits on runs of other characters together with any dots that follow them.
                // For example, "PDF, .Docx" splits into "PDF" and "Docx", which become ".pdf;
                // .docx".
                string[] typen = Regex.Split(Dateitypen, "[^a-zA-Z0-9\\.]+\\.*");
                foreach (string t in typen)
                {
                    if (!string.IsNullOrWhiteSpace(t))
                    {
                        if (t.StartsWith("."))
                        {
                            // Every part is written with a leading "; " and lowercased, so the
                            // result meets the lowercase rule of the pattern above.
                            output.Append("; " + t.ToLower());
                        }
                        else
                        {
                            output.Append("; ." + t.ToLower());
                        }
                    }
                }
                string back = output.ToString();
                // If anything was appended, the first "; " is cut off. If every part was blank,
                // the placeholder is used again.
                if (back.Length>1)
                { Dateitypen = back.Substring(2); }
                else
                {
                    Dateitypen = ".Datei; .Erweiterungen";
                }
            }
        }

        private void EditWindow_CloseButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
        {
            lock (EditWindow)
            {
                if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Create)
                {
                    // Closing a create dialog drops the unsaved new entry. In edit mode the
                    // selection is kept.
                    ViewModel.SelectedDateiTyp = null;
                }
            }
        }

        /// <summary>
        /// Tidies the extension list (CheckType), adds a new file type to the context, and saves;
        /// the new entry joins the list and the dialog closes only after a successful save.
        /// </summary>
        private void EditWindow_OkButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
        {
            var typ = ViewModel.SelectedDateiTyp;
            string Dateitypen = typ.Dateierweiterungen;
            CheckType(ref Dateitypen);
            typ.Dateierweiterungen = Dateitypen;
            bool Neu = EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Create;
            if (Neu)
                db.Dokumententypen.Add(typ.DbEntry);
            if (SavePage(false) == true)
            {
                if (Neu)
                    ViewModel.Dateitypen.Add(typ);
                EditWindow.Close();
            }
        }

        // Für das Laden der Daten wird immer der gleiche Ablauf in der BasePage vorbereitet, somit muss die Methode LoadDataAsync
        // nur implementiert werden
        #region BasePage Implementations

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Hier kann das Laden noch verhindert werden.
            BusyIndicator.BusyContent = "Dateitypen werden abgerufen...";
            BusyIndicator.IsBusy = true;
            // The list is emptied first so that a reload does not add every entry a second time.
            ViewModel.Dateitypen.Clear();
            return true;
        }

        // Hier werden die Daten asynchron geladen
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // Im Hintergrung wird ein neuer Datenbankkontext angelegt, der in den Methode hier verwendet werden kann, um einen
            // Hängenbleiber zu vermeiden
            RenewContext(worker);

            // The context is locked for the whole paged load, so other users of db must wait until
            // it finishes.
            lock (db)
            {
                // Die wird für Datenbankezugriff Blockiert um ein Zugriffsfehler zu verhindern
                int take = 50, count = 0, page = 0;
                // Solange laden bis keine Daten mehr da sind. Take wird dabei ständig erhöht
                do
                {
                    // The batch size doubles from 50 to 100, 200, 400, 800 and then 1600. Because
                    // 1600 is not below 1000, it stays at 1600 after that.
                    if (take < 1_000)
                    {
                        take *= 2;
                    }

                    // Only entries of this client are loaded. Deleted entries and entries whose
                    // name starts with "[intern]" are left out. Ordering by name keeps Skip/Take
                    // stable from batch to batch.
                    var eintraege = db.Dokumententypen.OfType<data.EntityClasses.Dokumententypen>()
                        .Where(k => k.MandantenId == Identity.IdentityManager.ClientId && k.TechDaten.Geloescht == false && !k.Bezeichnung.StartsWith("[intern]"))
                        .OrderBy(k => k.Bezeichnung)
                        .Skip(page).Take(take).ToArraySafe();
                    foreach (var x in eintraege)
                    {
                        if (worker.CancellationPending)
                        {
                            break;
                        }

                        // Each entry is reported on its own so the list fills while the load is
                        // still running. LoadDataAsyncPartial adds it on the UI thread.
                        worker.ReportProgress(0, new DateitypViewModel(ViewModel, x));
                    }
                    count = eintraege.Length;
                    // page is an offset counted in rows, not a page number.
                    page += count;
                } while (count == take);

                return null;
            }
        }

        // Diese Methode macht einen Zwischenbericht und erlaubt während des Ladens ein anzeigen der Daten. Die Tabelle muss dafür aber in der PageBase
        // deaktiviert worden sein
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Einen neuen Eintrag anfügen
            ViewModel.Dateitypen.Add((DateitypViewModel)PartialLoadedData);
        }

        // Wenn es Fehler beim Laden gab, dann wird hier darauf reagiert
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                var res = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden,
                    MsgButtons.Retry_Cancel_Ignore, MsgIcons.Critical_Advanced, MsgResult.Continue, Exception);
                if (res == MsgResult.Continue)
                {
                    // On Continue the busy indicator is hidden and the page stays open with
                    // whatever has been loaded so far.
                    BusyIndicator.IsBusy = false;
                }
                else if (res == MsgResult.Exit)
                {
                    // Seite soll beendet werden
                    return false;
                }
            }
            else
            {
                BusyIndicator.IsBusy = false;
            }

            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The save is repeated until it succeeds. Ignore returns true and Cancel returns
            // false; any other answer tries again.
            while (true)
            {
                try
                {
                    if (!Cancel)
                    {
                        // Only modified file types get the change stamp. New entries already carry
                        // their creation stamp from CreateDokumententypExecuted.
                        foreach (var entry in db.ObjectStateManager.GetObjectStateEntries(Microsoft.EntityFrameworkCore.EntityState.Modified))
                        {
                            if (entry.Entity is data.EntityClasses.Dokumententypen)
                            {
                                var td = ((data.EntityClasses.Dokumententypen)entry.Entity).TechDaten;
                                td.GeaendertDatum = DateTime.Now;
                                td.GeaendertUser = MainModule.ActUser.Acronym;
                            }
                        }
                        db.SaveData();
                    }
                    break;
                }
                catch (Exception e)
                {
                    var res = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle,
                        Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.Retry_Cancel_Ignore,
                        MsgIcons.Critical_Advanced, MsgResult.Retry, e);

                    if (res == MsgResult.Ignore) return true;
                    else if (res == MsgResult.Cancel) return false;


                }
            }
            // Alles speichern
            return true;
        }
        #endregion BasePage Implementations
        public static string GetTitle => "Erlaubte Dateitypen";
    }
}
