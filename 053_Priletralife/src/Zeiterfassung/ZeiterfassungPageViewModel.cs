/*
 * Backs the time-tracking page: the account list, the time-tracking types, the bookings and a
 * month summary built from them, plus three dialogs for creating accounts, booking on an account
 * and configuring types. Two view modes switch which part is visible. Changing ViewMode or
 * MonthDate asks Parent to reload, so Parent must be set first. Account creation starts the
 * dialog's check, validates the period, writes the accounts through ThreadHelper and appends the
 * new rows in a dispatcher callback. The edit and type dialogs loop until a save succeeds or the
 * user cancels, and all dialogs share the OK and Cancel commands from the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Helpers;

using DevExpress.Xpf.RichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.Xpf.RichEdit.ViewModel;
using DevExpress.XtraRichEdit.Mathematics;
using DevExpress.XtraRichEdit.Model;

using DevExpress.Xpf.Scheduling;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;

using DevExpress.XtraPrinting;

using DevExpress.Xpf.SpellChecker;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraSpellChecker.Native;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.EntityFrameworkCore;
using seltania.Workflow;
using Microsoft.WindowsAPICodePack.ApplicationServices;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.Interop;
using DevExpress.Xpf.Utils;
using DevExpress.Xpf.Printing;
using System.Windows.Documents;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.OData.Client;
using Priletra.life.data.EntityClasses;
using DevExpress.Xpf.Ribbon;

using Microsoft.Extensions.DependencyInjection;
using NLog;
using Microsoft.Extensions.Hosting;
using System.Security;
using Microsoft.Extensions.Logging.Abstractions;
using Priletra.life.data;
using DevExpress.XtraGrid.Native;
using Priletra.life.den;
using System.ServiceModel;
using System.Net.Security;
using System.Net.Http;
using System.Runtime;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;

using Microsoft.EntityFrameworkCore.Storage;

using Raldero.Types.All;
using System.Collections.Concurrent;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Components.Threading;
using DevExpress.Mvvm;

namespace Priletra.life.Zeiterfassung;

public class ZeiterfassungPageViewModel : Raldero.Components.UI.ViewModelBase
{
    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// Shared by all three dialogs; ShowDialog's result is compared against these instances, so
    /// only the OK command counts as confirmation.
    /// </summary>
    internal UICommand OkDialogCommand;
    internal UICommand CancelDialogCommand;

    public ZeiterfassungPageViewModel()
    {
        CustomUnboundColumnDataCommand = new(CustomUnboundColumnData);

        OkDialogCommand = new UICommand
        {
            Id = MessageResult.OK,
            Caption = "Über_nehmen",
            IsCancel = false,
            IsDefault = true,
        };

        CancelDialogCommand = new UICommand
        {
            Id = MessageResult.Cancel,
            Caption = "Abbre_chen",
            IsCancel = false,
            IsDefault = false,
        };
    }

    private ZeiterfassungPage _Parent = null;
    public ZeiterfassungPage Parent
    {
        get
        {
            return _Parent;
        }
        set
        {
            _Parent = value;
            Changed(nameof(Parent));
        }
    }

    public readonly List<int> PersonenIDs = [];
    public readonly List<int> TnVerlaufIDs = [];

    /// <summary>
    /// Clearing first makes repeated calls reflect only the current filter; the two lists come from
    /// separate filter calls, each sorted by name.
    /// </summary>
    public void UpdatePersonenIds()
    {
        PersonenIDs.Clear();
        TnVerlaufIDs.Clear();

        TnVerlaufIDs.AddRange(TeilnehmerFilter.GetFilteredTvIDsOrderedByName());
        PersonenIDs.AddRange(TeilnehmerFilter.GetFilteredTnIDsOrderByName());
    }

    private readonly ObservableCollection<ZeiterfassungskontoViewModel> _Zeiterfassung = [];
    public ObservableCollection<ZeiterfassungskontoViewModel> Zeiterfassung
    {
        get
        {
            return _Zeiterfassung;
        }
    }

    private ZeiterfassungskontoViewModel _SelectedKonto;
    public ZeiterfassungskontoViewModel SelectedKonto
    {
        get
        {
            return _SelectedKonto;
        }
        set
        {
            _SelectedKonto = value;
            Changed(nameof(SelectedKonto));
        }
    }

    private ObservableCollection<ZeiterfassungskontoViewModel> _SelectedZeiterfassungskonten = [];
    public ObservableCollection<ZeiterfassungskontoViewModel> SelectedZeiterfassungskonten
    {
        get
        {
            return _SelectedZeiterfassungskonten;
        }
        set
        {
            _SelectedZeiterfassungskonten = value;
            Changed(nameof(SelectedZeiterfassungskonten));
        }
    }

    /// <summary>
    /// Must be set before StartNewKontenDialog, which reads its Konten and Periode.
    /// </summary>
    private NewKontenDialogViewModel _NewKonten = null;
    public NewKontenDialogViewModel NewKonten
    {
        get
        {
            return _NewKonten;
        }
        set
        {
            _NewKonten = value;
            Changed(nameof(NewKonten));
        }
    }

    private KontoEditViewModel _EditKonto = null;
    public KontoEditViewModel EditKonto
    {
        get
        {
            return _EditKonto;
        }
        set
        {
            _EditKonto = value;
            Changed(nameof(EditKonto));
        }
    }


    private ObservableCollection<ZeiterfassungsartViewModel> _Zeiterfassungsarten = [];
    public ObservableCollection<ZeiterfassungsartViewModel> Zeiterfassungsarten
    {
        get
        {
            return _Zeiterfassungsarten;
        }
        set
        {
            _Zeiterfassungsarten = value;
            Changed(nameof(Zeiterfassungsarten));
        }
    }

    private ZeiterfassungsartViewModel _SelectedZeiterfassungsart;
    public ZeiterfassungsartViewModel SelectedZeiterfassungsart
    {
        get
        {
            return _SelectedZeiterfassungsart;
        }
        set
        {
            _SelectedZeiterfassungsart = value;
            Changed(nameof(SelectedZeiterfassungsart));
        }
    }

    private ZeiterfassungViewModes _ViewMode = ZeiterfassungViewModes.Accounts;
    public ZeiterfassungViewModes ViewMode
    {
        get
        {
            return _ViewMode;
        }
        set
        {
            _ViewMode = value;
            Changed(nameof(ViewMode));
            Changed(nameof(AccountModeVisibility));
            Changed(nameof(MonthModeVisibility));

            // Runs after the notifications; a null Parent makes this throw, so Parent must be
            // assigned before the mode changes.
            Parent.RefreshData();
        }
    }

    public Visibility AccountModeVisibility
    {
        get
        {
            // For Accounts or Month exactly one of the two visibility properties is Visible; for
            // any other mode both are collapsed.
            if (ViewMode == ZeiterfassungViewModes.Accounts)
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }
    }

    public Visibility MonthModeVisibility
    {
        get
        {
            if (ViewMode == ZeiterfassungViewModes.Month)
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }
    }

    private readonly ObservableCollection<ZeiterfassungMonthViewModel> _MonthView = [];
    public ObservableCollection<ZeiterfassungMonthViewModel> MonthView
    {
        get
        {
            return _MonthView;
        }
    }

    private ZeiterfassungMonthViewModel _MonthViewEntry = null;
    public ZeiterfassungMonthViewModel MonthViewEntry
    {
        get
        {
            return _MonthViewEntry;
        }
        set
        {
            _MonthViewEntry = value;
            Changed(nameof(MonthViewEntry));
        }
    }

    /// <summary>
    /// Prüft vor dem Anlegen von Konten, ob für die augewählten Teilnehmer die Bedingungen für die
    /// Anlage von Arbeitszeitkonten erfüllt sind.
    /// </summary>
    internal void StartNewKontenDialog()
    {
        SetBusy("Konten werden überprüft...");

        // CheckKontenAsync only starts the check and returns, so the dialog opens at once and row
        // statuses fill in when the check's callback runs.
        NewKonten.CheckKontenAsync();

        do
        {
            // Cleared on every pass, including after a validation warning, so no busy state stays
            // up while the dialog is shown.
            ClearBusy();

            // Any result other than OK ends here and nothing is created.
            if (GetDialogService("NewKontenDialogWindow").ShowDialog([OkDialogCommand, CancelDialogCommand], $"Arbeitszeitkonten anlegen", NewKonten) != OkDialogCommand)
                return;

            // A start date is required, and an end date is optional but may not precede it.
            // Example: Von set with Bis null passes, while Bis one day before Von is rejected.
            // After either warning the loop reopens the dialog with the same entries.
            if (NewKonten.Periode.Von == null)
            {
                Raldero.Components.Dialogs.Msg.Show(@"Arbeitszeiterfassung", "Fehlerhafte Zeitangaben",
                                   "Geben Sie im Feld Periode zumindest ein Beginndatum ein. " +
                                   "Das Beginndatum gibt an, seit wann das Arbeitszeitkonto gilt. " +
                                   "Dadurch kann der Soll-Wert berechnet werden.", Type: Raldero.Components.Dialogs.MsgIcons.Warning);
            }
            else if ((NewKonten.Periode.Bis != null) && (NewKonten.Periode.Bis.Value < NewKonten.Periode.Von.Value))
            {
                Raldero.Components.Dialogs.Msg.Show(@"Arbeitszeiterfassung", "Fehlerhafte Zeitangaben",
                                   "Im Feld Periode liegt das Enddatum vor dem Beginndatum. Korrigieren Sie die Angaben.", Type: Raldero.Components.Dialogs.MsgIcons.Warning);
            }
            else
                break;

        } while (true);

        // With no rows the method ends after validation without any database work.
        if (NewKonten.Konten.Any())
        {
            SetBusy("Konten werden eingerichtet...");

            ThreadHelper.BeginAsyncThenDispatcher(
                             AddNewKonten,
                                             AddNewKontenEnded, NewKonten);
        }
    }

    /// <summary>
    /// Creates one account entity per dialog row, all with the dialog's Periode, zero values and
    /// the current time as WertDatum. It stages them, saves once, and then loads each new account's
    /// navigation data. It returns the new view models, which AddNewKontenEnded appends to the
    /// page.
    /// </summary>
    private object AddNewKonten(object Parameter)
    {
        var _Parameter = (NewKontenDialogViewModel)Parameter;

        var NewKonten = new List<ZeiterfassungskontoViewModel>();

        using (var db = ConnectionManager.NewDataContext(ContainerName: nameof(AddNewKonten)))
        {
            foreach (var Konto in _Parameter.Konten)
            {
                var EFKonto = new Zeiterfassungskonten
                {
                    PersonID = Konto.PersonID,
                    TeilnahmeverlaufID = Konto.TeilnahmeverlaufID,
                    Periode = _Parameter.Periode,

                    Wert = 0,
                    WertDatum = DateTime.Now,
                    WertHaben = 0,
                    WertSoll = 0,

                    StartwertHaben = 0,
                    StartwertSoll = 0
                };

                db.Zeiterfassungskonten.Add(EFKonto);

                NewKonten.Add(new ZeiterfassungskontoViewModel(EFKonto));
            }
            // One save for all staged accounts; the Add calls above write nothing before it.
            db.SaveChanges();

            foreach (var NewKonto in NewKonten)
            {
                // The second and third loads read the Teilnahmeverlauf that the first one fills,
                // so their order matters.
                db.LoadProperty(NewKonto.OriginalItem, x => x.Teilnahmeverlauf);
                db.LoadProperty(NewKonto.OriginalItem.Teilnahmeverlauf, x => x.Teilnehmer);
                db.LoadProperty(NewKonto.OriginalItem.Teilnahmeverlauf, x => x.Auftrag);
            }
        }
        return NewKonten;
    }

    private void AddNewKontenEnded(object Result)
    {
        ClearBusy();

        if (Result is Exception)
        {
            Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, @"Fehler bei der Prüfung", "Es ist ein Fehler bei der Prüfung der " +
                                                                                                               "Arbeitszeiten aufgetreten. Der folgende " +
                                                                                                               "Fehlertext gibt evtl. Aufschluss über die " +
                                                                                                               "Fehlerursache:", Type: Raldero.Components.Dialogs.MsgIcons.Error, Details: (Exception)Result);
            return;
        }

        foreach (var NewKonto in (List<ZeiterfassungskontoViewModel>)Result)
        {
            NewKonto.Parent = this;
            Zeiterfassung.Add(NewKonto);
        }
    }


    public RelayCommand<GridColumnDataEventArgs> CustomUnboundColumnDataCommand { get; set; }

    /// <summary>
    /// Every column other than RowNumber is named after a type ID, so column "3" shows the row's
    /// Values[3]. int.Parse throws on a non-numeric name, and the indexer throws for an ID the row
    /// was not seeded with, which can happen if the types change after CalculateMonthView built the
    /// rows. RowNumber gets no value here.
    /// </summary>
    private void CustomUnboundColumnData(GridColumnDataEventArgs e)
    {
        if (e.Column.FieldName != "RowNumber")               
        {
            var ValuesDict = (Dictionary<int, double>)e.GetListSourceFieldValue(nameof(ZeiterfassungMonthViewModel.Values));
            e.Value = ValuesDict[int.Parse(e.Column.FieldName)];
        }
    }


    /// <summary>
    /// Starts at the first day of the current month; setting it reloads through Parent, which must
    /// already be set.
    /// </summary>
    private DateTime _MonthDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
    public DateTime MonthDate
    {
        get
        {
            return _MonthDate;
        }
        set
        {
            _MonthDate = value;
            Changed(nameof(MonthDate));
            Parent.RefreshData();
        }
    }

    /// <summary>
    /// Bookings that CalculateMonthView sums. It filters only by account, type and closed period,
    /// not by MonthDate, so this list must already hold just the wanted bookings.
    /// </summary>
    private readonly List<ZeiterfassungskontoBuchungen> _Buchungen = [];
    public List<ZeiterfassungskontoBuchungen> Buchungen
    {
        get
        {
            return _Buchungen;
        }
    }

    /// <summary>
    /// Rebuilds MonthView from scratch: one row per account in Zeiterfassung, and for each type the
    /// hours of that account's bookings of that type. Each type's sum is then added to or
    /// subtracted from the two totals according to its Berechnungsart. A type with any other
    /// Berechnungsart only fills its column. Every pair of account and type scans the whole booking
    /// list.
    /// </summary>
    internal void CalculateMonthView()
    {
        MonthView.Clear();

        foreach (var Konto in Zeiterfassung)
        {
            var Item = new ZeiterfassungMonthViewModel(Zeiterfassungsarten)
            {
                Konto = Konto,
                PersonName = Konto.PersonName,
                PersonNo = MainModule.GetReferenzNr<PersonenBase>(Raldero.Types.Enums.RefNrArten.Person, Konto.OriginalItem.Person, "-"),
            };


            foreach (var Art in Zeiterfassungsarten)
            {
                // Only bookings with both Von and Bis count; one with an open period (e.g. a manual
                // correction) adds no hours. Example: 08:00 to 12:30 counts as 4.5 hours.
                Item.Values[Art.ID] =
                    Buchungen.Where(x => (x.KontoID == Konto.ID) && (x.ArtID == Art.ID) && x.Zeitraum.Von.HasValue && x.Zeitraum.Bis.HasValue).
                        Sum(x => (x.Zeitraum.Bis.Value - x.Zeitraum.Von.Value).TotalHours);

                // Only Plus and Minus affect worked hours. Example: Plus 40, Minus 2 and
                // EinmaligPlus 3 give 38 worked hours.
                if (Art.Berechnungsart == Raldero.Types.Enums.Zeitberechnungsarten.Plus)
                    Item.WorkedHours += Item.Values[Art.ID];
                else if (Art.Berechnungsart == Raldero.Types.Enums.Zeitberechnungsarten.Minus)
                    Item.WorkedHours -= Item.Values[Art.ID];

                // The one-off kinds also count as paid, so the same example gives 41 paid hours.
                if ((Art.Berechnungsart == Raldero.Types.Enums.Zeitberechnungsarten.Plus) || (Art.Berechnungsart == Raldero.Types.Enums.Zeitberechnungsarten.EinmaligPlus))
                    Item.PaidHours += Item.Values[Art.ID];
                else if ((Art.Berechnungsart == Raldero.Types.Enums.Zeitberechnungsarten.Minus) || (Art.Berechnungsart == Raldero.Types.Enums.Zeitberechnungsarten.EinmaligMinus))
                    Item.PaidHours -= Item.Values[Art.ID];
            }

            MonthView.Add(Item);
        }
    }

    /// <summary>
    /// Opens the booking dialog for one account until a save succeeds or the user gives up;
    /// LoadBuchungenAsync is not awaited here. Cancel or close restores the account's original
    /// values, while OK saves the edit model and then the page. After an error, Cancel in the
    /// message ends the loop without restoring values, and any other answer reopens the dialog with
    /// the edits kept.
    /// </summary>
    internal void StartEdit(ZeiterfassungskontoViewModel Konto)
    {
        EditKonto = new KontoEditViewModel(Konto);
        EditKonto.LoadBuchungenAsync();

        do
        {
            if (GetDialogService("EditDialogWindow").ShowDialog([OkDialogCommand, CancelDialogCommand], $"Konto buchen: {EditKonto.Konto.PersonName}", EditKonto) != OkDialogCommand)
            {
                EditKonto.Konto.RestoreOriginalValues();
                break;
            }

            try
            {
                // The wait cursor is reset both on success and in the catch, before any message
                // box.
                Mouse.OverrideCursor = Cursors.Wait;
                EditKonto.Save();
                Parent.SavePage();
                Mouse.OverrideCursor = null;
                break;
            }
            catch (Exception Ex)
            {
                Mouse.OverrideCursor = null;

                if (Raldero.Components.Dialogs.Msg.Show(@"Zeiterfassung", "Fehler beim Speichern",
                                                   "Beim Speichern der Buchungen trat folgender Fehler auf:<br/><br/>" +
                                                   Ex.Message + "<br/><br/>Wie möchten Sie fortfahren?",
                                                   Raldero.Components.Dialogs.MsgButtons.Custom,
                                                   Raldero.Components.Dialogs.MsgIcons.Error,
                                                   Raldero.Components.Dialogs.MsgResult.OK,
                                                   Ex) == Raldero.Components.Dialogs.MsgResult.Cancel)
                    break;
            }
        }
        while (true);
    }

    /// <summary>
    /// Runs the same loop for the type configuration dialog, which is bound to this page model and
    /// so edits Zeiterfassungsarten in place. On OK each item is validated and written into a new
    /// or existing entity, and all items are saved together. Being async void, the method cannot be
    /// awaited by callers, and exceptions inside the try are handled there.
    /// </summary>
    internal async void StartEditArtenByDialog()
    {
        do
        {
            if (GetDialogService("ArtenEditDialogWindow").ShowDialog([OkDialogCommand, CancelDialogCommand], $"Zeiterfassungsarten konfigurieren", this) != OkDialogCommand)
                break;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // Disposed when the try block is left, whether by break or by an exception.
                await using var db = ConnectionManager.NewDataContext(ContainerName: nameof(StartEditArtenByDialog));

                foreach (var MyItem in Zeiterfassungsarten)
                {
                    // If Validate throws, control goes to the catch below before anything is
                    // saved.
                    MyItem.Validate();

                    Zeiterfassungsarten dbItem = null;

                    // IDs above 0 are existing rows and are loaded, and SingleAsync throws if no
                    // row has that ID; all other items become new entities added to the context.
                    if (MyItem.OriginalItem.ID > 0)
                    {
                        dbItem = await db.Zeiterfassungsarten.SingleAsync(x => x.ID == MyItem.OriginalItem.ID);
                    }
                    else
                    {
                        dbItem = new Zeiterfassungsarten();
                        db.Zeiterfassungsarten.Add(dbItem);
                    }

                    MyItem.WriteValues(dbItem);
                    MyItem.OriginalItem = dbItem;
                }

                await db.SaveChangesAsync();
                Mouse.OverrideCursor = null;
                break;
            }
            catch (Exception Ex)
            {
                Mouse.OverrideCursor = null;

                if (Raldero.Components.Dialogs.Msg.Show(@"Zeiterfassung", "Fehler beim Speichern",
                                                   "Beim Speichern der Zeiterfassungsarten trat folgender Fehler auf:<br/><br/>" +
                                                   Ex.Message + "<br/><br/>Wie möchten Sie fortfahren?",
                                                   Raldero.Components.Dialogs.MsgButtons.Custom,
                                                   Raldero.Components.Dialogs.MsgIcons.Error,
                                                   Raldero.Components.Dialogs.MsgResult.OK,
                                                   Ex) == Raldero.Components.Dialogs.MsgResult.Cancel)
                    break;
            }
        }
        while (true);
    }
}
