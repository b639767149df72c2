/*
 * Drives the eM@w mailbox page. After a filter or TvID change, a delayed UpdateView re-reads the
 * filtered events and selects the newest one, and the SelectedEreignis setter shows it in the
 * browser preview. Selection changes keep the button captions in step, and double-clicking a row
 * opens the selected message in a separate window. GotoCommand opens the referenced message, or a
 * new mailbox tab for the participant or measure. DisplayEmawMessageControl hosts the browser for
 * both the page preview and those windows.
 */
using Priletra.ai.Desktop;
using Priletra.life.Controls.Browser;
using Priletra.life.Controls.Tree;
using Priletra.life.Core;
using Priletra.life.Expr;
using Priletra.life.Props;
using Priletra.life.Dokumentenbibliothek;
using Priletra.life.Infrastructure;
using Priletra.life.MainWin;
using Priletra.lifex;
using Raldero.Components;
using Raldero.Components.Notification;
using Raldero.Components.Commands;
using Raldero.Components.Queues;
using Raldero.Components.Threading;
using Raldero.Components.Types.Enums;
using Raldero.Components.UI;
using Raldero.Components.Windows;
using Raldero.Types.Enums;
using Priletra.life.Props.Web;
using Priletra.life.Communication;
using Priletra.Navigator;
using Priletra.life.Types.Enums;
using Priletra.life.Types.Models;
using Priletra.life.Misc;
using Priletra.life.BL;
using Priletra.life.BL.Dokumentenbibliothek;
using Priletra.life.BL.DokumentenbibliothekOptions;
using Priletra.life.CallBack;
using Priletra.life.Components.DynamicDataGrid;
using Priletra.life.Communication.Online;
using Priletra.life.Controls.Browser.HtmlQueue;
using Priletra.life.Controls.Dashboard;
using Priletra.life.Controls.CrystalReports;
using Priletra.life.Controls.Skelett;
using Priletra.life.DynamicQuery;
using Priletra.life.DynamicQuery.DynamicQueryProvider;
using Priletra.life.Infrastructure.Model;
using Priletra.life.Infrastructure.ViewModel.Services;
using Priletra.life.Infrastructure.ViewModel.UserConfigView;
using Priletra.life.Qm;
using Priletra.life.Resources;
using Priletra.life.Scripting;
using Priletra.life.Search.Definitions;
using Priletra.life.Search.SqlFunc;
using Priletra.life.Search.Visitor;
using Priletra.life.Search.Visitor.SqlExpressionVisitor;
using Priletra.life.Security.Microsoft.AD;
using Priletra.life.Types;
using Priletra.life.Types.Conditions;
using Priletra.life.Types.Query;
using Priletra.life.Areas.Schulung.Types;
using Priletra.life.SecondInstance;
using Priletra.Setup.Helper;
using Priletra.life.Tray.WpfClientTrayApp;
using Priletra.life.Trial;
using Priletra.lifex.Menu;
using Priletra.lifex.Menu.ViewModel;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Scheduling;
using Microsoft.Win32;
using Priletra.life.Components.Abstraction.Printer;
using Priletra.life.Components.Editors;
using System;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Specialized;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Json;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Xml.Serialization;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using Window = System.Windows.Window;
using Binding = System.Windows.Data.Binding;

namespace Priletra.life
{
    public class emawPostfachPageViewModel : emawPostfachPageBaseViewModel
    {
        public emawPostfachPageViewModel()
        {
            // Must exist before the base setters of SelectedFilter and TvID call Start on it; it
            // runs UpdateView with the given flags and a 200 delay argument.
            StartUpdateView = new DelayedSubProcess(ProcessExecutionMode.DelayRestart | ProcessExecutionMode.KeepInput, UpdateView, 200);
            // Opens the current selection in a separate window; does nothing when no row is
            // selected.
            RowDoubleClickCommand = new RelayCommand(_ =>
            {
                if (SelectedEreignis != null)
                    OpenEreignis(SelectedEreignis, true);
            });
            // CanExecute decides which navigation targets are enabled for the current message.
            GotoCommand = new RelayCommand<string>(GotoCommandExecuted, GotoCommandCanExecute);
        }

        /// <summary>
        /// Picks the newest filtered event by NewestDate and tells bindings to re-read
        /// FilteredDaten. It then selects that event so it appears in the preview; with no matching
        /// events the selection becomes null. Finally it clears the busy state.
        /// </summary>
        private void UpdateView()
        {
            var EreignisN = FilteredDaten.OrderByDescending(x => x.NewestDate).FirstOrDefault();

            Changed("FilteredDaten");

            SelectedEreignis = EreignisN;
            // Raised again so a bound browser re-reads the Html even when the same event stays
            // selected.
            SelectedEreignis?.Changed("Html");

            ClearBusy();
        }

        private EmawEreignis _SelectedEreignis;
        public override EmawEreignis SelectedEreignis
        {
            get => _SelectedEreignis;
            // Every assignment, even of the same event, raises the notifications and shows the
            // message in the browser. CaptionAnswerEntry is raised as well because its text
            // depends on the selected event.
            set
            {
                _SelectedEreignis = value;

                Changed("SelectedEreignis");
                Changed("CaptionAnswerEntry");
                value?.ShowInBrowser();
            }
        }

        /// <summary>
        /// True only when exactly one event is selected; false for none or several.
        /// </summary>
        private bool IsSingleEreignisSelected => SelectedEreignisse?.Count == 1;

        public string CaptionLinkAuftrag => "Maßnahme zuweisen";

        public string CaptionLinkUser => "Tn zuweisen";

        public string CaptionDoEntry => "Verarbeiten";

        /// <summary>
        /// Example: a received "Mitteilung" gives "Verarbeiten und antworten"; any other art or
        /// status, or no selection, gives "Antworten".
        /// </summary>
        public string CaptionAnswerEntry => SelectedEreignis is { EreignisArt: "Mitteilung", EreignisStatus: EreignisState.Empfangen } ? "Verarbeiten und antworten" : "Antworten";

        public string CaptionGotoBezugEntry => "Bezugsnachricht";

        public string CaptionGotoTnEntry => "Alle Nachrichten zur Tn";

        public string CaptionCorrectEntry => "Korrektur";

        public string CaptionPrintEntry => "Ausgeben";

        /// <summary>
        /// Singular only when exactly one event is selected; none and several both give the plural.
        /// </summary>
        public string CaptionSignEntry => IsSingleEreignisSelected ? "Anlage signieren" : "Anlagen signieren";

        public string CaptionDoEntryAgain => "Erneut verarbeiten";

        public string CaptionSendEntry => "Erneut senden";

        public string CaptionDelEntry => "Löschen";

        public string CaptionArchiveEntry => "Archivieren";

        public string CaptionDeArchiveEntry => "Entarchivieren";

        /// <summary>
        /// Re-raises the selection-dependent captions so bound buttons re-read them; of these,
        /// CaptionSignEntry changes with the selection count.
        /// </summary>
        protected override void SelectedEreignisseChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Changed("CaptionDeArchiveEntry");
            Changed("CaptionArchiveEntry");
            Changed("CaptionDelEntry");
            Changed("CaptionDoEntry");
            Changed("CaptionDoEntryAgain");
            Changed("CaptionLinkAuftrag");
            Changed("CaptionLinkUser");
            Changed("CaptionSendEntry");
            Changed("CaptionSignEntry");
        }

        public RelayCommand RowDoubleClickCommand { get; private set; }

        /// <summary>
        /// With NewWindow false it only selects the event for the page preview; with true it opens
        /// a non-modal window of its own.
        /// </summary>
        private void OpenEreignis(EmawEreignis Ereignis, bool NewWindow)
        {
            if (NewWindow)
            {
                Ereignis.ShowInBrowser();

                var Control = new DisplayEmawMessageControl(Ereignis);
                // The header print command is wired to this window's own browser, not to the page
                // preview; setting the document gives the browser its print command (PrintCommandExt).
                Control.Browser.PrintDocument = Raldero.Types.Enums.PrintDocument.EmawNachrichtBrowser;
                // The print handler fills the message's fields (Ereignis.*, Kunde.*, Maßnahme.*) from it.
                Control.Browser.PrintParameter = Ereignis;
                var HeaderItemModel = new CommandHeaderItemModel(Control.Browser.PrintCommandExt, null, "Ausgeben", iconSource: "share-small");
                // One-way binding, so the window's zoom follows the global zoom value without
                // writing back to it.
                var BindModel = new Binding(nameof(MainModule.DynamicProperties.AllZoomValue))
                {
                    Source = MainModule.DynamicProperties,
                    Mode = BindingMode.OneWay
                };

                // The DataContext is the event itself, which DialogClosed relies on when the
                // window closes.
                var Window = new ThemedWindow($"EMAW-Nachricht: {Ereignis.Bezeichnung} ({Ereignis.Bezug})", Control, new[] { HeaderItemModel })
                {
                    DataContext = Ereignis,
                    Owner = MainModule.GetMainWindow(),
                    Height = 800,
                    Width = 1000,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };

                BindingOperations.SetBinding(Window, ThemedWindow.ZoomValueProperty, BindModel);

                // Printing goes through a preview owned by this window and uses the client's
                // default PDF format.
                Control.Browser.PrintSettings.DefaultPdfFormat = App.ClientDbSettings.DefaultPdfFormat;
                Control.Browser.PrintSettings.Preview = true;
                Control.Browser.PrintSettings.PrintCallerPage = MainWindow.CurrentPage;
                Control.Browser.PrintSettings.OwnerWindow = Window;

                // Detached again in DialogClosed, so the handler is removed once the window
                // closes.
                Window.Closed += DialogClosed;
                Window.Show();
            }
            else
            {
                SelectedEreignis = Ereignis;
            }
        }

        /// <summary>
        /// Refreshes the shown event after its window closes, then unsubscribes; the cast assumes
        /// the DataContext that OpenEreignis set.
        /// </summary>
        private void DialogClosed(object sender, EventArgs e)
        {
            var Window = (Window)sender;

            ((EmawEreignis)Window.DataContext).Refresh();

            Window.Closed -= DialogClosed;
        }

        public RelayCommand<string> GotoCommand { get; set; }

        /// <summary>
        /// Throws for any parameter other than "Bezug", "Tn" and "Mn". Tn and Mn are enabled only
        /// on a view without InitialTnCosachId, and only when the selected event has the matching
        /// key; Bezug needs a reference key. With no selection, all three return false.
        /// </summary>
        private bool GotoCommandCanExecute(string Parameter)
        {
            switch (Parameter)
            {
                case "Bezug":
                    return SelectedEreignis?.BezugCoSachId != null;
                case "Tn":
                    return InitialTnCosachId == null && SelectedEreignis?.Data?.KundeCosachID != null;
                case "Mn":
                    return InitialTnCosachId == null && SelectedEreignis?.MassnahmeCoSachId != null;
                default:
                    throw new NotSupportedException($"Parameter '{Parameter}' is not supported.");
            }

        }

        /// <summary>
        /// "Tn" and "Mn" throw when InitialTnCosachId is set, so CanExecute disables them in that
        /// case. Bezug loads the referenced message fresh from the database and opens it in its own
        /// window, whether or not it is in the loaded list.
        /// </summary>
        private void GotoCommandExecuted(string Paramter)
        {
            switch (Paramter)
            {
                // The when guards mirror CanExecute, so a Bezug call without a reference key falls
                // through to the throw.
                case "Bezug" when SelectedEreignis.BezugCoSachId != null:
                    // The context is disposed once the window has opened; the loaded event is
                    // wrapped with the current event's Type.
                    using(var DataContext = ConnectionManager.NewDataContext())
                    {
                        var LoadEreignis = LoadEmawEreignisByEreignisID.FirstOrDefault(DataContext, SelectedEreignis.BezugCoSachId.Value, true);
                        var BezugEreignis = new EmawEreignis(this, LoadEreignis, SelectedEreignis.Type, false);

                        OpenEreignis(BezugEreignis, true);
                    }

                    break;
                case "Tn" when InitialTnCosachId == null:
                    // Opens a new tab, passing the page type, the mailbox type and the participant
                    // key, and titles it with the event's Bezug.
                    MainWindow.PageManager.OpenPage(typeof(emawPostfachPage), new object[] { EmawPostfachPagetyp.EmawTn, Postfachtyp.EmawTn, SelectedEreignis.Data.KundeCosachID ?? Guid.Empty }, Title: "EMAW-Verlauf " + SelectedEreignis.Bezug, OpenInNewTab: PageManager.NewTabOption.AlwaysNewTab);
                    break;
                case "Mn" when InitialTnCosachId == null:
                    // The title uses Auftrag, falling back to MassnahmeNrVZ when Auftrag is null.
                    MainWindow.PageManager.OpenPage(typeof(emawPostfachPage), new object[] { EmawPostfachPagetyp.Massnahmepostfach, Postfachtyp.EmawMassnahme, SelectedEreignis.MassnahmeCoSachId }, Title: "EMAW-Verlauf " + (SelectedEreignis.Auftrag ?? SelectedEreignis.MassnahmeNrVZ), OpenInNewTab: PageManager.NewTabOption.AlwaysNewTab);
                    break;
                default:
                    throw new NotSupportedException($"Parameter '{Paramter}' is not supported.");
            }
        }
    }

    /// <summary>
    /// Shows one eM@w message, as the mailbox page's preview or in a window of its own, like
    /// DisplayIngeMessageControl: an embedded browser whose data context is the message with its
    /// rendered Html.
    /// </summary>
    public class DisplayEmawMessageControl : System.Windows.Controls.DockPanel
    {
        /// <summary>
        /// Created with the control and added as its only child; callers set print settings on it
        /// directly.
        /// </summary>
        public Priletra.life.Controls.Browser.BrowserControl Browser { get; } = new();

        public DisplayEmawMessageControl()
        {
            Children.Add(Browser);
            // On the mailbox page the control shares the page's view model and shows its selected message.
            Browser.SetBinding(Raldero.Components.Browser.BrowserControl.HtmlProperty, "SelectedEreignis.Html");
        }

        /// <summary>
        /// Used for separate windows: the data context is the message itself, so this Html binding
        /// replaces the page binding that the parameterless constructor set.
        /// </summary>
        public DisplayEmawMessageControl(EmawEreignis Ereignis) : this()
        {
            DataContext = Ereignis;
            Browser.SetBinding(Raldero.Components.Browser.BrowserControl.HtmlProperty, nameof(EmawEreignis.Html));
        }
    }
}
