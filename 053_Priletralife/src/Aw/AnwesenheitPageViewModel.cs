/*
 * View model behind an attendance page: it holds the period, the day filter, the selected order
 * and its section, and the export actions for that list. Setters that affect the loaded data raise
 * change notifications and ask the parent page to reload, either at once or batched through a
 * delayed sub-process. Both export actions build a template manager and run the shared
 * ExcelTemplateExport flow, which loads the templates, lets the user pick one, enforces its
 * day-filter requirement and fills a preview from the current table. After that flow, one action
 * writes the result to a timestamped temp file and opens it, and the other keeps it in memory as
 * an order form. The static LoadListe builds the grid itself: date columns, one row per
 * participation, the placed attendance records, the keys and the holidays.
 */
using System;
using EnumMemberInfo = Raldero.Components.Miscellaneous.EnumMemberInfo;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

using DevExpress.Mvvm;

using Raldero.Components.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.Miscellaneous;
using Raldero.Components.Threading;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using Raldero.Components.UI;

using Priletra.life.Aw.Templates;
using Priletra.life.Content.Library.Templates;
using Priletra.life.Content.Library.Vorlagenverwaltung;
using Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure;

using Auftraege = Priletra.life.data.EntityClasses.Auftraege;
using Anwesenheitsschluessel = Priletra.life.data.EntityClasses.Anwesenheitsschluessel;
using Feiertage = Priletra.life.data.EntityClasses.Feiertage;

using Raldero.Types.Attributes;
using Raldero.Infrastructure.Extensions;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure;

namespace Priletra.life.Aw {
  public class AnwesenheitPageViewModel : ViewModelBase {

    /// <summary>
    /// Set only by SetParentPage; RefreshParantData dereferences it, so the parent page must be
    /// attached before any refresh can fire.
    /// </summary>
    private BasePage _Page;
    /// <summary>
    /// Batches refresh requests: RefreshPage without WithoutDelay starts this instead of reloading,
    /// using the standard delay of 200 and maximum delay of 1000 passed in the constructor.
    /// </summary>
    private readonly DelayedSubProcess _RefreshDelay;

    /// <summary>
    /// Which members are offered depends on the order type (see FilterDayOptions); LoadListe reads
    /// Kurstage as weekdays with lessons and OhneUnterbrechung as skipping the order's interruption
    /// days.
    /// </summary>
    public enum DayFilter {

      [EnumIcon("date-alldays-small")]
      [Display(Name = "Alle Tage anzeigen", ShortName = "Alle Tage")]
      [System.ComponentModel.Description("Alle Tage anzeigen")]
      AlleTage
    , [EnumIcon("date-somedays-small")]
      [Display(Name = "Nur Kurstage anzeigen", ShortName = "Kurstage")]
      [System.ComponentModel.Description("Nur Kurstage anzeigen. Feiertage werden ignoriert.")]
      Kurstage
    , [EnumIcon("date-viewdays-small")]
      [Display(Name = "Unterbrechungen ausblenden", ShortName = "ohne Unterbrechung")]
      [System.ComponentModel.Description("Unterbrechungen ausblenden")]
      OhneUnterbrechung
    };


    /// <summary>
    /// When false, RefreshPage does nothing, so several properties can be changed without
    /// triggering reloads.
    /// </summary>
    public bool AllowRefreshPage;

    public AnwesenheitPageViewModel() {
      AllowRefreshPage = true;

      Anwesenheitsschlüssel = [];
      Feiertage = [];
      Überschrift = new AnwesenheitListPage.ÜberschriftFromFilterClass();
      // First day of the current month: on the 17th, AddDays(1 - 17) moves back 16 days to the
      // 1st.
      _Datum = DateTime.Now.Date.AddDays(1 - DateTime.Now.Date.Day);
      // Last day of that month: the 1st plus one month minus one day, e.g. 1 March to 1 April to
      // 31 March.
      _EndDatum = _Datum.AddMonths(1).AddDays(-1);
      Zeitraum = new ZeitraumType();
      FrozenList = [];

      // BAMF courses offer all days or course days; other orders offer all days or days without
      // interruptions.
      BamfFilterOptions = [ DayFilter.AlleTage, DayFilter.Kurstage ];
      FilterOptions = [
        DayFilter.AlleTage, DayFilter.OhneUnterbrechung
      ];
      // Kurstage is only in the BAMF list, so assigning a non-BAMF order, or null, makes the
      // Auftrag setter fall back to AlleTage.
      _FilterDaysBy = DayFilter.Kurstage;

      _AuftragAbschnitte = [];

      _RefreshDelay = new DelayedSubProcess(ProcessExecutionMode.InteractiveOnly, RefreshParantData, StdDelay: 200, StdMaxDelay: 1000);
    }

    internal void SetParentPage(BasePage Page) {
      _Page = Page;
      Changed(nameof(ParentPage));
    }

    public BasePage ParentPage { get => _Page; }

    /// <summary>
    /// WithoutDelay reloads synchronously; otherwise the request goes to the delayed sub-process,
    /// so rapid changes cost one reload.
    /// </summary>
    public void RefreshPage(bool WithoutDelay = false) {
      if (AllowRefreshPage) {
        if (WithoutDelay) {
          RefreshParantData();
        } else {
          _RefreshDelay.Start();
        }
      }
    }

    private void RefreshParantData() {
      ParentPage.RefreshData(null, true);
    }

    /// <summary>
    /// False for a null order or type; otherwise it depends only on the type's Kuerzel matching one
    /// of the two codes.
    /// </summary>
    public bool IsBamfKurs { get => IsDeuFöV || IsIntk; }

    public bool IsDeuFöV { get => Auftrag?.Typ?.Kuerzel == "DeuFöV"; }

    public bool IsIntk { get => Auftrag?.Typ?.Kuerzel == "IntK"; }

    /// <summary>
    /// Returns true only when templates exist, one was chosen, the user did not cancel the filter
    /// warning and the preview completed; an OperationCanceledException also gives false, while
    /// other exceptions are rethrown after the busy state is cleared.
    /// </summary>
    private async Task<bool> ExcelTemplateExport(TemplateManagerPageViewModel TemplateManager, Auftraege Auftrag, int? AbschnittID, AnwesenheitPageViewModel ViewModel) {
      TemplateManager.LoadData(null);
      // The caller set a busy message before this; it is cleared here so the dialogs below can be
      // used.
      ClearBusy();

      if (TemplateManager.Items.Count == 0) {
        Msg.Show("Vorlagenmanager", "Vorlagen nicht verfügbar",
          "Es liegen im Moment keine Vorlagen vor, die für die Anwesenheitsliste verwendet werden können."
            + "<br/><br/>Vorlagen müssen mit Hilfe des Vorlagenmanagers konfiguriert werden, bevor Sie hier einsetzbar sind."
            + "<br/>Informieren Sie ggfs. Ihren Administrator hierüber.");
        return false;
      }

      if (OpenTemplate(TemplateManager)) {
        // A template marked for AwListe needs every calendar day, so any filter other than
        // AlleTage triggers the warning.
        if (TemplateManager.SelectedItem.Usage.Value.HasFlag(TemplateUsageType.AwListe) && ViewModel.FilterDaysBy != DayFilter.AlleTage) {
          TipsController.ShowTip(Tips.AwFilterDays, ((AnwesenheitListPage)ParentPage).FilterDaysButton);

          var Result = Msg.Show("Vorlagenmanager", "Bedingung nicht erfüllt"
            , $"Die gewählte Vorlage \"{TemplateManager.SelectedItem.Bezeichnung}\" fordert alle Kalendertage an, unabhängig z.B. von Unterbrechungen oder Kurstagen."
                + "<br/><br/>Ändern Sie die Filtereinstellung auf \"Alle Tage anzeigen\" und starten Sie den Vorgang danach erneut."
            , new MsgCustomButtons(MsgButtons.YesNoCancel, "_Filtereinstellung ändern", "_Ignorieren", "Abbre_chen")
            , MsgIcons.None, MsgResult.Cancel);

          // Cancel aborts, Yes switches the filter to all days, and No ("Ignorieren") continues
          // with the current filter.
          if (Result == MsgResult.Cancel) return false;

          if (Result == MsgResult.Yes) {
            TipsController.CloseTip();
            // Setting FilterDaysBy reloads without delay; the next line then spins on a background
            // thread until the parent page stops loading, so the export reads the reloaded table.
            await Dispatcher.CurrentDispatcher.BeginInvoke(() => ViewModel.FilterDaysBy = DayFilter.AlleTage);
            await Task.Run(() => { do { Thread.Yield(); } while (ParentPage.IsLoading); });
          } else TipsController.CloseTip();
        }

        SetBusy("Excel-Datei wird verarbeitet...");
        try {
          // The export model is built from the table currently shown, for the given order and
          // optional section; the dialog service is passed for sheet selection.
          await TemplateManager.UpdateDataPreview(new TemplateDataSettings() {
            AwListeSettings = Data.CreateExportModel(Auftrag, AbschnittID, ViewModel),
            SheetSelectionDialogService = GetDialogService("SheetSelectionDialog"),
          });
        } catch (OperationCanceledException) {
          return false;
        } catch (Exception) {
          throw;
        } finally {
          ClearBusy();
        }

        return true;
      }

      return false;
    }

    /// <summary>
    /// Runs the shared export flow and, only on success, saves the workbook to a temp file and
    /// opens it; the busy state is cleared on every non-throwing path.
    /// </summary>
    internal async void CreateFromTemplate(Auftraege Auftrag, int? AbschnittID, AnwesenheitPageViewModel ViewModel) {
      SetBusy("Der Vorlagenmanager wird initalisiert...");

      var TemplateManager = new TemplateManagerPageViewModel(true
        , TemplateUsageType.AwListe | TemplateUsageType.AwListeGefiltert);


      var RetVal = await ExcelTemplateExport(TemplateManager, Auftrag, AbschnittID, ViewModel);
      if (RetVal == true) {
        SetBusy("Excel-Datei wird gespeichert...");
        // The name is the template name made file-safe, a ddMMyyyy-HHmmss timestamp and the
        // template's Excel extension, so exports made in different seconds never overwrite each
        // other.
        string fileName = Path.Combine(FileSystemHelper.EnsureDirectory(Path.GetTempPath(), "Priletra.life.Spreadsheet"), $"{TemplateManager.SelectedItem.Bezeichnung.AsFilenameName()}-{DateTime.Now:ddMMyyyy-HHmmss}{TemplateManager.SelectedItem.GetSaveExcelFileExtension()}");
        TemplateManager.SaveDocument(fileName);

        SetBusy("Excel-Datei wird geöffnet...");
        MainModule.NavigateExternLinkCommand.Execute(fileName);
      }

      ClearBusy();
    }

    /// <summary>
    /// Same export flow as CreateFromTemplate, but the workbook stays in memory and is stored as a
    /// form of the order, named after the template and its reference date as yyMMdd.
    /// </summary>
    internal async void CreateFormular(Auftraege Auftrag, int? AbschnittID, AnwesenheitPageViewModel ViewModel) {
      SetBusy("Der Vorlagenmanager wird initalisiert...");

      var TemplateManager = new TemplateManagerPageViewModel(true
        , TemplateUsageType.AwListe | TemplateUsageType.AwListeGefiltert);


      var RetVal = await ExcelTemplateExport(TemplateManager, Auftrag, AbschnittID, ViewModel);
      if (RetVal == true) {
        // The stream is disposed when this block ends, after CreateExternFormular has returned.
        using var TempSpreadSheet = new MemoryStream();
        TemplateManager.SaveDocument(TempSpreadSheet);
        // SaveDocument leaves the position at the end; rewinding lets the consumer read from the
        // start.
        TempSpreadSheet.Position = 0;

        var FormularFeedback = new AuftragFormularEntryViewModel() {
          Bezeichnung = TemplateManager.SelectedItem.Bezeichnung,
          Referenzdatum = TemplateManager.LastReferenceDate
        };

        AuftragFormularePage.CreateExternFormular(Auftrag.ID, TempSpreadSheet, FormularFeedback, $"{TemplateManager.SelectedItem.Bezeichnung} {TemplateManager.LastReferenceDate:yyMMdd}{TemplateManager.SelectedItem.GetSaveExcelFileExtension()}");
      }

      ClearBusy();
    }

    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// A cancelled dialog leaves SelectedItem null, which makes this return false.
    /// </summary>
    private bool OpenTemplate(TemplateManagerPageViewModel TemplateManager) {
      TemplateManager.SelectedItem = TemplateManager.OpenTemplateByDialog(GetDialogService("OpenTemplateDialog"));
      return TemplateManager.SelectedItem != null;
    }

    public ObservableCollection<Anwesenheitsschluessel> Anwesenheitsschlüssel { get; }
    public ObservableCollection<Feiertage> Feiertage { get; }
    public AnwesenheitListPage.ÜberschriftFromFilterClass Überschrift { get; }

    public IEnumerable<AwBlock> Blocks {
      get => _Blocks;
      set {
        _Blocks = value;
        Changed(nameof(Blocks));
      }
    }
    private IEnumerable<AwBlock> _Blocks;

    public DataTable Data {
      get => _Data;
      set {
        _Data = value;
        Changed(nameof(Data));
      }
    }
    private DataTable _Data;

    /// <summary>
    /// A null Data, or a table without rows or columns, makes the lifted comparison false.
    /// </summary>
    internal bool HasData() => Data?.Rows?.Length > 0 && Data?.Columns?.Length > 0;

    /// <summary>
    /// In month mode (false) the date setters snap Datum to the month's first day and EndDatum to
    /// its last; toggling this does not re-snap values already set.
    /// </summary>
    public bool Taggenau {
      get => _Taggenau;
      set {
        _Taggenau = value;
        Changed(nameof(Taggenau));
      }
    }
    private bool _Taggenau;

    public DateTime Datum {
      get => _Datum;
      set {
        // Skips default values such as DateTime.MinValue (year 1), which can come from a cleared
        // date editor.
        if (value.Year > 1000) {
          // Month mode: the 17th becomes the 1st of that month.
          value = Taggenau ? value.Date : value.Date.AddDays(1 - value.Day);

          if (value != _Datum) {
            var oldDatum = _Datum;
            _Datum = value;
            if (ShowEndDatum) {
              // The end would precede the new start, so it is shifted to keep the span. Day mode:
              // old 1st–10th, new start the 20th, end becomes the 29th. Month mode: the month
              // difference, clamped to 0–35, is re-added. Going through the EndDatum property
              // reapplies its snapping, cap and refresh.
              if (EndDatum < value) {
                if (Taggenau) {
                  EndDatum = value + (EndDatum - oldDatum);
                } else {
                  EndDatum = value.AddMonths(Math.Max(Math.Min((EndDatum.Year - oldDatum.Year) * 12 + EndDatum.Month - oldDatum.Month, 35), 0));
                }
              } else {
                // Caps the range at three years minus a day, e.g. 1 January of year Y gives 31
                // December of Y+2. Writing the field avoids a second refresh.
                DateTime maxEnd = value.AddYears(3).AddDays(-1);
                if (EndDatum > maxEnd) {
                  _EndDatum = maxEnd;
                  Changed(nameof(EndDatum));
                }
              }
            } else {
              // Without a separate end date, the end follows the start to its month's last day.
              _EndDatum = value.AddMonths(1).AddDays(-1);
              Changed(nameof(EndDatum));
            }
            Changed(nameof(Datum));
            Changed(nameof(ShowFullDatum));

            RefreshPage();
          }
        }
      }
    }
    private DateTime _Datum;

    public DateTime EndDatum {
      get => _EndDatum;
      set {
        if (value.Year > 1000) {
          // Month mode: the 10th of a 30-day month becomes the 1st, then next month's 1st, then
          // the 30th.
          value = Taggenau ? value.Date : value.Date.AddDays(1 - value.Day).AddMonths(1).AddDays(-1);

          // Same three-year cap as in the Datum setter, measured from the current start.
          DateTime max = Datum.AddYears(3).AddDays(-1);
          if (value > max) {
            value = Datum.AddYears(3).AddDays(-1);
          }

          if (value != _EndDatum) {
            var oldEndDatum = _EndDatum;
            _EndDatum = value;
            // The new end precedes the start, so the start moves back by the old span. Day mode:
            // start 10th, old end 19th, new end 5th gives a start 9 days before the 5th. This runs
            // the Datum setter with its own snapping and refresh.
            if (value < Datum) {
              if (Taggenau) {
                this.Datum = value - (oldEndDatum - _Datum);
              } else {
                this.Datum = value.AddMonths(-((oldEndDatum.Year - Datum.Year) * 12 + oldEndDatum.Month - Datum.Month));
              }
            }
            Changed("EndDatum");
            Changed("ShowFullDatum");

            RefreshPage();
          }
        }
      }
    }
    private DateTime _EndDatum;

    /// <summary>
    /// Turning it off resets the end to the start month's last day; this setter does not call
    /// RefreshPage.
    /// </summary>
    public bool ShowEndDatum {
      get => _ShowEndDatum;
      set {
        if (value != _ShowEndDatum) {
          _ShowEndDatum = value;
          Changed(nameof(ShowEndDatum));

          if (!value) {
            if (_EndDatum != Datum.AddMonths(1).AddDays(-1)) {
              _EndDatum = Datum.AddMonths(1).AddDays(-1);
              Changed(nameof(EndDatum));
              Changed(nameof(ShowFullDatum));
            }
          }
        }
      }
    }
    private bool _ShowEndDatum;

    /// <summary>
    /// Example: start 1 March with end 31 March gives false for the first part, because the start
    /// is not before the end month's first day.
    /// </summary>
    public bool ShowFullDatum {
      get => Datum < EndDatum.AddDays(1 - EndDatum.Day)
        || (HasAuftrag && FilterDaysBy == DayFilter.Kurstage && SelectedAbschnittID.HasValue);
    }

    /// <summary>
    /// True only when start and end share year and month.
    /// </summary>
    public bool IsPrintable { get => EndDatum.Year == Datum.Year && EndDatum.Month == Datum.Month; }

    public bool UseTnFromFilter {
      get => _UseTnFromFilter;
      set {
        if (_UseTnFromFilter != value) {
          _UseTnFromFilter = value;
          Changed("UseTnFromFilter");
          RefreshPage();
        }
      }
    }
    private bool _UseTnFromFilter;

    public bool ShowStatistik {
      get => _ShowStatistik;
      set {
        if (_ShowStatistik != value) {
          _ShowStatistik = value;
          Changed("ShowStatistik");
          RefreshPage();
        }
      }
    }
    private bool _ShowStatistik;

    public ZeitraumType Zeitraum { get; }

    public ObservableCollection<ZeitraumType> FrozenList { get; }

    /// <summary>
    /// Every assignment raises the dependent notifications. It only refreshes indirectly, when the
    /// current filter is no longer offered and falls back to AlleTage.
    /// </summary>
    public Auftraege Auftrag {
      get => _Auftrag;
      set {
        _Auftrag = value;
        Changed(nameof(Auftrag));
        Changed(nameof(HasAuftrag));
        Changed(nameof(HasAbschnittFilter));
        Changed(nameof(AbschnittVisibility));
        Changed(nameof(IsInGe));

        Changed(nameof(FilterDayOptions));
        if (!FilterDayOptions.Any(o => (DayFilter)o.Id == FilterDaysBy)) {
          FilterDaysBy = DayFilter.AlleTage;
        }
      }
    }
    private Auftraege _Auftrag;

    private readonly DayFilter[] BamfFilterOptions;
    private readonly DayFilter[] FilterOptions;
    /// <summary>
    /// Rebuilt on every read from the enum's metadata and filtered by order type; the copy keeps
    /// the display and icon data and stores the Id as a DayFilter.
    /// </summary>
    public IEnumerable<EnumMemberInfo> FilterDayOptions {
      get => [.. EnumSourceHelperCore
        .GetEnumSource(typeof(DayFilter))
        .Where(x => IsBamfKurs ? BamfFilterOptions.Contains((DayFilter)x.Id) : FilterOptions.Contains((DayFilter)x.Id))
        .Select(x => new EnumMemberInfo(x.Name, x.Description, (DayFilter)x.Id, x.Image) {
          GroupName = x.GroupName,
          IconBackgroundRessource = x.IconBackgroundRessource,
          IconBackgroundRessourceKey = x.IconBackgroundRessourceKey,
          IconBrushRessource = x.IconBrushRessource,
          IconBrushRessourceKey = x.IconBrushRessourceKey,
          IconTemplateRessource = x.IconTemplateRessource,
          IconTemplateRessourceKey = x.IconTemplateRessourceKey,
          IconToolTip = x.IconToolTip,
          Order = x.Order
        })];
    }
    /// <summary>
    /// There is no equality check, so every assignment, even an unchanged one, reloads immediately.
    /// </summary>
    public DayFilter FilterDaysBy {
      get => _FilterDaysBy;
      set {
        _FilterDaysBy = value;
        Changed(nameof(FilterDaysBy));
        Changed("ShowFullDatum");

        RefreshPage(true);
      }
    }
    private DayFilter _FilterDaysBy;

    public bool IsInGe { get => Auftrag?.Typ?.InGeUnterstuetzung == true; }
    public bool HasAuftrag { get => Auftrag != null; }
    public bool HasAbschnittFilter { get => HasAuftrag && Auftrag.VerwendetStufen; }
    public Visibility AbschnittVisibility { get => HasAbschnittFilter.ToVisibility(); }
    public ObservableCollection<AuftraegeStufenEntryViewModel> AuftragAbschnitte { get => _AuftragAbschnitte; }
    private readonly ObservableCollection<AuftraegeStufenEntryViewModel> _AuftragAbschnitte;

    public bool SelectedAbschnittHasZeitraum { get; set; }

    public AuftraegeStufenEntryViewModel SelectedAbschnitt {
      // SingleOrDefault throws if two sections share an ID, so section IDs must be unique.
      get => (_SelectedAbschnittID.HasValue ? AuftragAbschnitte?.SingleOrDefault(x => x.ID == _SelectedAbschnittID.Value) : null);
    }

    public bool HasSelectedAbschnitt { get => SelectedAbschnittID.HasValue; }

    /// <summary>
    /// Writing this field directly skips the notifications and the refresh done by the property.
    /// </summary>
    internal int? _SelectedAbschnittID;
    public int? SelectedAbschnittID {
      get => _SelectedAbschnittID;
      set {
        _SelectedAbschnittID = value;
        // HasZeitraum needs both Von and Bis; the notification is raised only when the flag
        // actually changes.
        if (value.HasValue && SelectedAbschnitt is not null) {
          var zeitraum = SelectedAbschnitt.Zeitraum;
          var hasZeitraum = zeitraum.Von.HasValue && zeitraum.Bis.HasValue;
          if (hasZeitraum != SelectedAbschnittHasZeitraum) {
            SelectedAbschnittHasZeitraum = hasZeitraum;
            Changed(nameof(SelectedAbschnittHasZeitraum));
          }
        } else if (SelectedAbschnittHasZeitraum) {
          SelectedAbschnittHasZeitraum = false;
          Changed(nameof(SelectedAbschnittHasZeitraum));
        }

        Changed(nameof(SelectedAbschnittID));
        Changed(nameof(ShowFullDatum));
        Changed(nameof(HasSelectedAbschnitt));
        RefreshPage();
      }
    }

    /// <summary>
    /// Fills Data with the attendance list of an order (without one, of every order of the client) from Von to
    /// Bis, as the participant's page fills its months: a column a day the filter shows, a row a participation
    /// in the period with a cell a day (NewCell); rows of a billed month are read-only. Returns the attendance with
    /// the cell of its day, the keys the cells use (the orders', once StandardKeys has given each its standard keys,
    /// and those used; the client's for participations without an order) and the holidays of the period.
    /// </summary>
    internal static ((DataCell Cell, data.EntityClasses.AnwesenheitTn Aw)[] Anwesenheiten, Anwesenheitsschluessel[] Keys, Feiertage[] Feiertage) LoadListe(data.QlDataContext db, DataTable Data, Auftraege Auftrag, DateTime Von, DateTime Bis, DayFilter Filter, Func<DataCell> NewCell, Action<Auftraege> StandardKeys) {
      int? AuftragID = Auftrag?.ID;
      // Interruptions are the order's; course days are the weekdays (Monday 0) with lessons.
      var Unterbrechungen = Filter == DayFilter.OhneUnterbrechung && AuftragID != null
        ? db.AuftraegeUnterbrechungen.Where(u => u.AuftragID == AuftragID && !u.TechDaten.Geloescht).Select(u => u.Zeitraum).ToArray() : [];
      // Null means no weekday filter. For an order without lesson rows, the empty array removes
      // every column. In the mapping Sunday (0) becomes 6 and Monday (1) becomes 0.
      var Kurstage = Filter == DayFilter.Kurstage && AuftragID != null
        ? db.AuftraegeInGeDatenUnterrichtszeiten.Where(u => u.InGeDatenAuftragID == AuftragID && u.Stundenzahl > 0).Select(u => u.Wochentag).ToArray() : null;
      // From the 1st to the 31st gives 31 candidate days; Math.Max turns an end before the start
      // into no columns.
      Data.AddColoumn(Enumerable.Range(0, Math.Max(0, (Bis.Date - Von.Date).Days + 1)).Select(d => Von.Date.AddDays(d))
        .Where(d => (Kurstage == null || Kurstage.Contains(((int)d.DayOfWeek + 6) % 7)) && !Unterbrechungen.Any(u => u.Contains(d, false)))
        .Select(d => new DatumsColumn(d)).ToArray());
      var Columns = Data.Columns.OfType<DatumsColumn>().ToDictionary(c => c.ColumnDate);

      // Participations overlap the period when each open bound counts as unbounded; deleted ones
      // are excluded, and they are loaded untracked.
      var Tvs = db.Teilnahmeverlauf.AsNoTracking().Include(t => t.Teilnehmer).Include(t => t.Auftrag)
        .Where(t => !t.TechDaten.Geloescht && (AuftragID == null ? t.Auftrag.MandantenID == Identity.IdentityManager.ClientId : t.AuftragID == AuftragID)
          && (t.Zeitraum.Von == null || t.Zeitraum.Von <= Bis) && (t.Zeitraum.Bis == null || t.Zeitraum.Bis >= Von)).ToArray();
      var Aufträge = Tvs.Where(t => t.Auftrag != null).Select(t => t.Auftrag).DistinctBy(a => a.ID).ToArray();
      // Orders with a frozen list; a row takes the first matching entry for its order.
      var FreezeDays = db.AuftraegeKonfig.Where(k => k.FreezeAWList).Select(k => new { k.AuftragID, k.FreezeAWListDay }).ToArray();
      var Rows = Tvs.Select(t => new TeilnehmerRow(t.ID) {
        Grid = Data, AuftragID = t.AuftragID, PersonID = t.TeilnehmerID ?? 0, DebitorID = t.DebitorID,
        Name = t.Teilnehmer?.Name?.ToString(NameType.NameFormat.NachnameVorname), Geburtsdatum = t.Teilnehmer?.Geburtsdatum,
        Auftrag = t.Auftrag?.Anzeigename, Status = EnumHelper<Raldero.Types.Enums.Teilnahmestatus>.GetDisplayName((Raldero.Types.Enums.Teilnahmestatus)t.Status),
        Zeitraum = t.Zeitraum, FörderZeitraum = t.FoerderZeitraum,
        FreezeDay = FreezeDays.FirstOrDefault(k => k.AuftragID == t.AuftragID)?.FreezeAWListDay,
        IsReadOnlyAGH = t.AuftragID != null && Anwesenheiten.GetFreezedAbrechnungDays(db, t.ID, t.AuftragID.Value, new ZeitraumType(Von, Bis)).Any(),
      }).OrderBy(r => r.Name).ToArray();
      // Each row gets one new cell per column of Data, including columns that were already
      // present.
      foreach (var Row in Rows)
        foreach (var Column in Data.Columns)
          Row.addCell(Column, NewCell());
      Data.AddRows(Rows);

      // The attendance goes to its participation's cell of its day (tracked: the page saves it).
      var TvIDs = Rows.Select(r => r.TvID).ToArray();
      var RowsByTv = Rows.ToDictionary(r => r.TvID);
      // Attendance on days without a column, such as filtered-out days, is dropped. These entities
      // are tracked and include their texts.
      var Placed = db.AnwesenheitTn.Include(a => a.Texte).Where(a => TvIDs.Contains(a.TeilnahmeverlaufID) && a.Datum >= Von.Date && a.Datum <= Bis.Date).ToArray()
        .Where(a => Columns.ContainsKey(a.Datum.Date)).Select(a => (RowsByTv[a.TeilnahmeverlaufID].Cells[Columns[a.Datum.Date]], a)).ToArray();
      // Both attendance and planning key IDs are collected; OfType<int> drops the nulls.
      var KeyIDs = Placed.SelectMany(x => new[] { x.a.AnwesenheitsschluesselID, x.a.PlanungsschluesselID }).OfType<int>().ToArray();

      // Runs before the key query so each order's standard keys exist when it is read.
      foreach (var a in Aufträge)
        StandardKeys(a);
      var OrderIDs = Aufträge.Select(a => a.ID).ToArray();
      // The order keys come first, then the client's keys, which are added only when some row has
      // no order; each part is sorted by Reihenfolge.
      Anwesenheitsschluessel[] Keys = [
        .. db.AnwesenheitsschluesselMassnahmen.Include("Anwesenheitsschluessel").Where(k => OrderIDs.Contains(k.AuftragID) || KeyIDs.Contains(k.ID)).OrderBy(k => k.Reihenfolge),
        .. Rows.Any(r => r.AuftragID == null)
          ? db.AnwesenheitsschluesselMandanten.Include("Anwesenheitsschluessel").Where(k => k.MandantID == Identity.IdentityManager.ClientId).OrderBy(k => k.Reihenfolge).ToArray() : []];
      // ??= leaves names that are already set and fills only missing ones for keys linked to a
      // base key.
      foreach (var Ma in Keys.OfType<data.EntityClasses.AnwesenheitsschluesselMassnahmen>().Where(k => k.AnwesenheitsschluesselID != null))
        Ma.emawName ??= Priletra.emaw.Core.Helper.GetEmawName(Ma.emawName, Ma.AnwesenheitsschluesselID);
      // Holidays of the client marked for automatic use, not deleted and within the period,
      // ordered by day.
      return (Placed, Keys, db.Feiertage.Where(f => f.MandantID == Identity.IdentityManager.ClientId && f.AwAutomatik == true && f.TechDaten.Geloescht == false && f.Tag >= Von.Date && f.Tag <= Bis.Date).OrderBy(f => f.Tag).ToArray());
    }
  }
}
