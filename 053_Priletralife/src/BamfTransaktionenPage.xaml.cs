/*
 * Code-behind for the page that lists BAMF transaction logs. Every constructor first runs the
 * parameterless one, which takes the view model from the XAML resources and wires printing to the
 * message browser; the other constructors then set the page mode and, where given, the order or
 * participant to filter by. Data is loaded synchronously in LoadDataAsyncBegin, and the
 * background-worker hooks do nothing. The archive command archives or restores the selected logs
 * in a fresh data context and removes them from the visible list. Print uses the browser's print
 * command.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Input;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.Navigator;
using Raldero.Components.Dialogs;
using Priletra.life.Types.Annotations;

namespace Priletra.life
{
    public partial class BamfTransaktionenPage : BasePage
    {
        /// <summary>
        /// Taken from the "ViewModel" resource, so that resource must be of this type or the cast
        /// throws; assigned only in the constructor.
        /// </summary>
        private readonly BamfTransaktionenPageViewModel ViewModel;

        public BamfTransaktionenPage()
        {
            InitializeComponent();
            ViewModel = (BamfTransaktionenPageViewModel)FindResource("ViewModel");
            // The page's print prints the message MessageControl shows, as a BAMF transaction; setting the document
            // also gives the browser its print command (PrintCommandExt).
            MessageControl.Browser.PrintDocument = Raldero.Types.Enums.PrintDocument.BamfErgebnisTransaktionBrowser;
            ViewModel.PrintMessageCommand = MessageControl.Browser.PrintCommandExt;
        }

        public BamfTransaktionenPage(BamfTransaktionenModus Mode) : this()
        {
            // Tn needs only a participant ID and Auftrag an active order ID; other modes leave
            // NeededTnStatus unchanged.
            ViewModel.PageMode = Mode;

            switch (ViewModel.PageMode)
            {
                case BamfTransaktionenModus.Tn:
                    NeededTnStatus = NeededTnTeilnahmestatus.OnlyTnID;
                    break;
                case BamfTransaktionenModus.Auftrag:
                    NeededTnStatus = NeededTnTeilnahmestatus.ActiveAuftragID;
                    break;
            }
        }

        public BamfTransaktionenPage(Auftraege Auftrag) : this()
        {
            // Unlike the mode constructor, this one leaves NeededTnStatus untouched and passes the
            // order directly.
            ViewModel.PageMode = BamfTransaktionenModus.Auftrag;
            ViewModel.ParameterAuftrag = Auftrag;
        }

        public BamfTransaktionenPage(PersonenBase Teilnehmer) : this()
        {
            ViewModel.PageMode = BamfTransaktionenModus.ActTn;
            ViewModel.ParameterPerson = Teilnehmer;
        }

        /// <summary>
        /// Returns the same value whatever the arguments, as does the instance override below.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.ExplizitNurZuständige;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.ExplizitNurZuständige;
        }

        protected override void ActivateActionMenu()
        {
            base.AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icon: BasePageCore.Icons.Cancel);
            // Opens the raw XML of the selected transaction.
            base.AddMenuItem(ViewModel.OpenCommand, "Rohdaten anzeigen (XML)", Icon: BasePageCore.Icons.Code);
        }

        /// <summary>
        /// Shared static command; ArchiveCommandExecuted and ArchiveCommandCanExecute are its
        /// handlers.
        /// </summary>
        public static RoutedCommand ArchiveCommand = new RoutedCommand("Bamf_ARCHIVE|Transaktionsprotokoll archivieren|Gestattet es, Transaktionprotokolle zu archivieren und die Archivierung wieder aufzuheben.", typeof(BamfTransaktionenPage));

        void ArchiveCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The IDs are captured before any change so the same set drives the database update
            // and the list removal; many only selects singular or plural wording.
            var many = ViewModel.SelectedItems.Count > 1;
            var SelectedEntryIds = ViewModel.SelectedItems.Select(x => x.ID).ToList();
            using var db = Priletra.life.ConnectionManager.NewDataContext(nameof(ArchiveCommandExecuted));
            {

                // Loads the selected rows as tracked entities so that SaveChanges writes the
                // archive flag.
                var items = (from x in db.Transaktionen where SelectedEntryIds.Contains(x.ID) select x).ToList();

                // A null parameter archives after a confirmation; any non-null parameter restores
                // without asking.
                if (e.Parameter == null)
                {
                    var result = Msg.Show(
                        "Transaktionen",
                        "Transaktionsprotokoll" + (many ? "e" : "") + " archivieren",
                        "Wollen Sie " + (many ? "die ausgewählten Transaktionsprotokolle" : "das ausgewählte Transaktionsprotokoll") + " wirklich archivieren?<br/><br/>" +
                        "Nach der Archivierung sind die Protokolle nur noch unter dem Menü 'Archivierte Transaktionen' zu finden.",
                        MsgButtons.YesNo,
                        MsgIcons.Question
                        );

                    if (result == MsgResult.Yes)
                    {
                        foreach (var item in items) item.TechDaten.ArchiveNow();
                        db.SaveChanges();
                        
                        // ToArray copies the matches first, so removing from the collection does
                        // not disturb the enumeration.
                        foreach (var item in ViewModel.Transaktionen.Where(x => SelectedEntryIds.Contains(x.ID)).ToArray())
                        {
                            ViewModel.Transaktionen.Remove(item);
                        }

                        Log.Info($"BamfTransaktionenPage: Archivierung von {items.Count} Items.");
                    }
                }
                else
                {
                    foreach (var item in items) item.TechDaten.UnarchiveNow();
                    db.SaveChanges();
                    
                    // After restoring, the rows no longer belong to the archive filter the command
                    // requires, so they leave the list.
                    foreach (var item in (ViewModel.Transaktionen.Where(x => SelectedEntryIds.Contains(x.ID)).ToArray()))
                    {
                        ViewModel.Transaktionen.Remove(item);
                    }

                    Log.Info($"BamfTransaktionenPage: Archivierung von {items.Count} Items aufgehoben.");
                }
            }
        }

        void ArchiveCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter == null)
            {
                // Archiving needs a selection and is offered only outside the archive filter.
                e.CanExecute = ViewModel?.SelectedItem != null && ViewModel.SelectedFilter != BamfMenuFilters.Archive;
            }
            else
            {
                // Any other non-null parameter leaves CanExecute at its default of false.
                if (e.Parameter.ToString() == "DEARCHIVE")
                {
                    e.CanExecute = ViewModel?.SelectedItem != null && ViewModel.SelectedFilter == BamfMenuFilters.Archive;
                }
            }
        }

        public static string getTitle(params object[] Params)
        {
            // An order argument wins over a person argument; neither gives the plain title.
            if (Params != null && Params.Length > 0 && Params[0] is Auftraege eventAuftrag)
            {
                return $"BAMF-Transaktionsprotokoll ({eventAuftrag.Anzeigename})";
            }
            if (Params != null && Params.Length > 0 && Params[0] is PersonenBase eventPerson)
            {
                return $"BAMF-Transaktionsprotokoll ({eventPerson.Name})";
            }
            return "BAMF-Transaktionsprotokoll";
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.ClearFillAvailableFilters();
            // Data is refreshed only when filling the filters reports success; the method returns
            // true in either case.
            if (ViewModel.FillAvailableFilters())
            {
                ViewModel.RefreshData();
            }

            return true;
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // Returns nothing, since all loading already happened in LoadDataAsyncBegin.
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Saves the page's own context; archiving commits through its separate context
            // instead.
            db.SaveChanges();
            return true;
        }

        public override void Print(bool Preview, bool Design)
        {
            // Prints the selected transaction's message; without a selection only a hint is shown.
            if (ViewModel.SelectedItem != null) 
                ViewModel.PrintMessageCommand.Execute(null);
            else 
                Msg.Show("Transaktionen", "Drucken nicht möglich", "Es wurde kein Tansaktionsprotokoll ausgewählt.<br/><br/>Wählen Sie ein Transaktionsprotokoll aus und wiederholen Sie den Vorgang.");
        }
    }
}
