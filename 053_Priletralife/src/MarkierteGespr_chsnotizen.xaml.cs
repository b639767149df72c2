/*
 * Page that lists flagged conversation notes grouped by category. LoadDataAsyncBegin shows the
 * busy display and empties the view model's list. LoadDataAsync then fetches the client's
 * categories on a BackgroundWorker, reads each category's non-deleted tagged notes in pages, and
 * passes every filled category to ReportProgress. LoadDataAsyncPartial adds that category to
 * MarkierteGesprächsnotizenViewModel and selects the first one, and LoadDataAsyncComplete clears
 * the busy display or offers a retry on error. Print uses the selected category, and SaveData
 * writes through the shared db context.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing;
using Raldero.Components.Dialogs;
using Priletra.life.Resources;
using Raldero.Infrastructure.ExceptionHandling;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Raldero.Components;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using System.Collections.ObjectModel;
using Raldero.Infrastructure;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Pages.Adressen;
using Priletra.Navigator;

namespace Priletra.life;

public partial class MarkierteGesprächsnotizen : BasePage
{
    #region Members

    private readonly MarkierteGesprächsnotizenViewModel ViewModel;

    #endregion Members

    #region Private Commands

    public static RoutedCommand OkCommand = new RoutedCommand();
    public static RoutedCommand CancelCommand = new RoutedCommand();

    #endregion Private Commands

    #region Constructor

    public MarkierteGesprächsnotizen()
    {
        this.InitializeComponent();

        // FindResource only finds the XAML resources after InitializeComponent has loaded them, so
        // this order must stay; the cast fails if the resource has another type.
        this.ViewModel = (MarkierteGesprächsnotizenViewModel)this.FindResource("ViewModel");
    }

    #endregion Constructor

    #region StaticProperties

    /// <summary>
    /// Returns AbhängigVonGruppenzuständigkeit for any page name and flag; the instance override
    /// below forwards this page's Name to it.
    /// </summary>
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        return PageRightZuständigkeitart.AbhängigVonGruppenzuständigkeit;
    }

    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        return MarkierteGesprächsnotizen.get_Zuständigkeitart(this.Name, ChangeRights);
    }

    #endregion

    #region Commands
    private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
    }

    /// <summary>
    /// Both commands are always enabled.
    /// </summary>
    private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
    }

    private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }
    #endregion Commands

    #region Local Methods

    protected override void ActivateActionMenu()
    {
        // The only action-menu entry of this page is close-and-save with the save icon.
        AddMenuItem(CloseAndSaveActionMenu, Priletra.life.Resources.Strings.CloseAndSaveActionMenu, BasePageCore.Icons.Save, false);
    }

    #endregion Local Methods

    #region Data Methods

    protected override bool LoadDataAsyncBegin(object Argument)
    {
        // Lade-Animation anstossen

        this.ViewModel.SetBusy("Gesprächsnotizen werden abgerufen...");

        // Cleared here because LoadDataAsyncPartial only appends, so a reload would otherwise
        // stack a second copy of each category.
        this.ViewModel.Kategorien.Clear();       

        // Ausführung wird in LoadDataAsync fortgesetzt

        return true;
    }

    /// <summary>
    /// Lädt die Daten im Hintergrund, asynchron 
    /// </summary>
    /// <param name="worker">Mit ReportProgress kann das LoadedData(Item) an die Main-Task(UI) rgeported werden</param>
    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
    {
        RenewContext(worker);

        // Alle Kategorien abfragen

        EntryCategories[] Kategorien;

        // Categories are fetched once for the current client and materialised before the
        // per-category note queries run against the same db.
        Kategorien = MainModule.Queries.QueryMarkierungenForKontaktBearbeitenPage(this.db, IdentityManager.ClientId).ToArray();

        foreach (EntryCategories Tkat in Kategorien)
        {
            SimpleKategorie Kat = new()
            {
                Kategorie = Tkat
            };

            // pstBase starts at 50 and the check always passes, so every page requests 100 notes.
            int pstBase = 50;
            if (pstBase < 1000)
                pstBase *= 2;
            // x counts the notes already fetched for this category and serves as the Skip offset;
            // getNextX holds the size of the last page.
            int getNextX = 0;
            int x = 0;

            // Und alle zugeordneten Notizen für jede Kategorie abfragen

            do
            {
                // Cancellation returns null at once; categories already reported stay in the list.
                if (worker.CancellationPending)
                    return null;

                // Ordering by ID keeps Skip/Take pages stable from one query to the next. The
                // projection loads only these columns, with the firm display name and person name
                // flattened in.
                ExtendedGesprächsnotizen[]  Notizen = db.KontakteGesprächsnotizen.AsNoTracking()
                    .Where(g => g.TechDaten.Geloescht == false && g.Categories.Any(cl => cl.CategoryID == Tkat.ID))
                    .OrderBy(g => g.ID)
                    .Select(g => new ExtendedGesprächsnotizen
                    {
                        ID = g.ID,
                        Thema = g.Thema,
                        Inhalt = g.Inhalt,
                        Zeitraum = g.Zeitraum,
                        Firma = g.Firma.Anzeigename,
                        Person = g.Person.Name,
                        TechDaten = g.TechDaten
                    })
                    .Skip(x)
                    .Take(pstBase)
                    .ToArray();

                foreach (ExtendedGesprächsnotizen Notiz in Notizen)
                {
                    if (worker.CancellationPending)
                        return null;

                    Kat.Notizen.Add(Notiz);
                }

                // A short page ends the loop. With 230 notes, pages of 100, 100 and 30 are read;
                // with exactly 200, a third, empty page is needed to stop.
                getNextX = Notizen.Length;
                x += getNextX;

            } while (getNextX == pstBase);

            // The percentage is always 0; the filled category is the object LoadDataAsyncPartial
            // casts back to SimpleKategorie.
            worker.ReportProgress(0, Kat);
        }

        // No result object is returned, since every category was already handed over through
        // progress reports.
        return null;
    }

    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
        this.ViewModel.Kategorien.Add((SimpleKategorie)PartialLoadedData);

        // Only the first category to arrive is selected; later ones leave an existing selection
        // alone.
        if (this.ViewModel.SelectedItem == null)
        {
            this.ViewModel.SelectedItem = this.ViewModel.Kategorien.FirstOrDefault();
        }
    }

    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
    {
        // bei Fehler / Exception

        if (Exception != null)
        {
            // Retry returns false, which lets the load run again; every other answer ends it
            // and clears the busy display.
            switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Cancel, Exception))
            {
                case MsgResult.Cancel:
                    {
                        this.ViewModel.ClearBusy();

                        return true;
                    }
                case MsgResult.Retry:
                    {
                        return false;
                    }
                default:
                    {
                        this.ViewModel.ClearBusy();

                        return true;
                    }
            }
        }

        // Lade-Animation stoppen

        if (!Canceled)
        {
            this.ViewModel.ClearBusy();
        }

        return true;
    }

    /// <summary>
    /// Loops until a save succeeds or the user answers Ignore or Cancel. With Cancel true, nothing
    /// is written but true is still returned. On an exception, Ignore returns true and Cancel
    /// returns false, while Retry, like any other answer, goes round again and shows the busy
    /// display anew.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        while (true)
        {
            this.ViewModel.SetBusy(Strings.BusySaveData);

            try
            {
                if (!Cancel) 
                    this.db.SaveChanges(); // Datenänderungen in der Datendank speichern

                this.ViewModel.ClearBusy();

                return true;
            }
            catch (Exception exception)
            {
                this.ViewModel.ClearBusy();

                switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, exception))
                {
                    case MsgResult.Ignore:
                        {
                            return true;
                        }

                    case MsgResult.Cancel:
                        {
                            return false;
                        }
                }
            }
        }
    }

    public override void Print(bool Preview, bool Design)
    {
        if (this.ViewModel.SelectedItem == null) return;

        MarkierteNotizenPrintModel PrintModel = new MarkierteNotizenPrintModel(ViewModel.SelectedItem);

        // Built with the root name "Daten" and the entry "Notizen"; it is passed to Print below
        // together with the print model made from the selected category.
        EntityDataProvider.NavigationProperties NavigationProperties = new("Daten", "", null)
        {
            "Notizen"
        };

        // Fields of the selected category, passed alongside as named values under the prefix
        // Markierung.
        Dictionary<string, object> Properties = new()
        {
              { "Markierung.Bezeichnung"    , this.ViewModel.SelectedItem.Kategorie.Bezeichnung    },
              { "Markierung.Beschreibung"   , this.ViewModel.SelectedItem.Kategorie.Beschreibung   },
              { "Markierung.EigenschaftenJson", this.ViewModel.SelectedItem.Kategorie.Eigenschaften},
              { "Markierung.Farbe"          , this.ViewModel.SelectedItem.Kategorie.Farbe          },
              { "Markierung.Nutzung"        , this.ViewModel.SelectedItem.Kategorie.Nutzung        }
        };

        this.Print(PrintDocument.KontakteMarkierungNotizen, PrintModel, NavigationProperties, Properties, Preview, Design, false, false, false);
    }

    public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
    {
        return base.RefreshData(Argument, ForceRefresh);
    }
    #endregion Data Methods

    #region Hilfsklassen

    /// <summary>
    /// One category with its notes; Notizen starts as an empty collection so LoadDataAsync can add
    /// to it directly.
    /// </summary>
    public class SimpleKategorie : ViewModelBase
    {
        public EntryCategories Kategorie { get; set; }
        public ObservableCollection<ExtendedGesprächsnotizen> Notizen { get; set; } = new();
        protected override bool ChangeTrackingEnabled => false;
    }
    /// <summary>
    /// Flat note projection filled by the query in LoadDataAsync; Firma holds the firm's display
    /// name, not the firm entity.
    /// </summary>
    public class ExtendedGesprächsnotizen
    {
        public long ID { get; set; }
        public ZeitraumType Zeitraum { get; set; }
        public string Firma { get; set; }
        public NameType Person { get; set; }
        public string Inhalt { get; set; }
        public string Thema { get; set; }
        public TechDatenType TechDaten { get; set; }
    }

    #endregion

}

/// <summary>
/// Kategorien is emptied by LoadDataAsyncBegin and filled by LoadDataAsyncPartial; SelectedItem
/// drives Print, which does nothing while it is null.
/// </summary>
public class MarkierteGesprächsnotizenViewModel : ViewModelBase
{
    public ObservableCollection<MarkierteGesprächsnotizen.SimpleKategorie> Kategorien { get; set; } = new();

    private MarkierteGesprächsnotizen.SimpleKategorie _SelectedItem = null;

    public MarkierteGesprächsnotizen.SimpleKategorie SelectedItem
    {
        get => _SelectedItem;
        set
        {
            _SelectedItem = value;
            Changed();
        }
    }

    protected override bool ChangeTrackingEnabled => false;
}
