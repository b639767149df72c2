/*
 * Shows participant counts in a table and a chart, one row per step of a chosen number of days
 * over a filtered period. RefreshData packs the filter, the period bounds and the interval into
 * one argument array. LoadDataAsyncBegin clears the rows and the chart. LoadDataAsync counts the
 * participations per step and reports each step as a SimpleStufe. LoadDataAsyncPartial appends
 * each reported step to the table and, up to a limit, to the chart. Separately, the static
 * GetTnCount queries participations for a period and works out, per person, an active span and a
 * count of active days. Every SimpleStufe shares one static Mode, which picks the people list its
 * Tn property shows.
 */
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Identity;
namespace Priletra.life;


public partial class TeilnehmerZahlenPage : BasePage
{
  #region Enums

  /// <summary>
  /// Selects which of a SimpleStufe's people lists Tn returns. It holds one value per count that
  /// LoadDataAsync reports.
  /// </summary>
  public enum Mode
  {
    Gesamt,
    Waiting,
    Beginn,
    Aktiv,
    InAktiv,
    AbortDelta,
    EndedDelta,
    Abort,
    Ended
  }

  #endregion

  #region Commands
    /// <summary>
    /// Bound to CancelLoadCommandExecuted and CancelLoadCommandCanExecute, which let a running load
    /// be cancelled at any time.
    /// </summary>
    public static RoutedCommand CancelLoadCommand = new RoutedCommand();
    #endregion

  #region Fields
    /// <summary>
    /// Taken from the page resources in the constructor and given this page as its Parent. It owns
    /// ChartData, the filter values and the chart limit flag.
    /// </summary>
    private readonly TeilnehmerzahlenPageViewModel ViewModel;
    #endregion

  #region Properties
    /// <summary>
    /// One SimpleStufe per reported step, in the order reported. The TeilnehmerZahlenVS view in the
    /// constructor uses it as its source.
    /// </summary>
    readonly ObservableCollection<SimpleStufe> TeilnehmerzahlenListe = new ObservableCollection<SimpleStufe>();
    #endregion

  /// <summary>
  /// Both resources must be defined in the page XAML, or FindResource throws and the page cannot be
  /// built.
  /// </summary>
  public TeilnehmerZahlenPage()
  {
    InitializeComponent();
    ViewModel = (TeilnehmerzahlenPageViewModel)FindResource("ViewModel");
    ViewModel.Parent = this;

    // Because the view wraps the observable list, rows added while loading appear without
    // rebinding.
    CollectionViewSource vs = (CollectionViewSource)FindResource("TeilnehmerZahlenVS");
    vs.Source = TeilnehmerzahlenListe;

  }

    #region PageRights

    /// <summary>
    /// Returns Global whatever page name or flag is passed.
    /// </summary>
    public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
  {
    return Raldero.Types.Enums.PageRightZuständigkeitart.Global;
  }
  /// <summary>
  /// Ignores ChangeRights and always reports Global scope.
  /// </summary>
  public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
  {
    return Raldero.Types.Enums.PageRightZuständigkeitart.Global;
  }

  #endregion


  #region Title seiten

  /// <summary>
  /// Formate den Seitentitel.
  /// </summary>
  /// <param name="Params">Einsprungsparamter</param>
  /// <returns>Seitentitel</returns>
  public static string getTitle(params object[] Params)
  {
      // The title is fixed. Params is not read.
      return "Teilnehmerzahlen";
  }

  #endregion



  #region MenuBar
  /// <summary>
  /// The only action menu entry is the base class's close-and-save item, labelled "Schließen".
  /// </summary>
  protected override void ActivateActionMenu()
  {
      AddMenuItem(this.CloseAndSaveActionMenu, "Schließen");
  }

    /// <summary>
    /// Hands off to the base class's CancelLoad. LoadDataAsync then sees the pending cancellation
    /// at its next step.
    /// </summary>
    private void CancelLoadCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        CancelLoad();
    }

    /// <summary>
    /// Cancelling is never disabled, not even when no load is running.
    /// </summary>
    private void CancelLoadCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }
    #endregion


    #region Data Loading
    /// <summary>
    /// Shows the busy indicator and empties the table and the chart, so a new load never adds to
    /// rows from an earlier run. Returns true so the load can go on.
    /// </summary>
    protected override bool LoadDataAsyncBegin(object Argument)
  {
    BusyIndicator.BusyContent = "Berechne relevante Daten...";
    BusyIndicator.IsBusy = true;
    TeilnehmerzahlenListe.Clear();
    ViewModel.ChartData.Clear();
    return true;
  }

  /// <summary>
  /// Reports, for each step of Intervall days over the chosen period, the counts of the filtered
  /// participations (total, waiting, beginning, active, inactive, dropped out and finished, overall
  /// and in the step). Argument is { filter, from, to, interval }; a period without days gives a
  /// message as the result.
  /// </summary>
  protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
  {
    // Argument must be the four-element array built by RefreshData, in the order filter, from, to,
    // interval.
    RenewContext(worker);
    var Werte = (object[])Argument;
    // The manager turns the filter choice and the optional editor dates into a concrete period,
    // using today as the reference day.
    var (Von, Bis) = TeilnehmerzahlenManager.Zeitraum((Raldero.Types.Enums.StatistikFilterEnum)Werte[0], Werte[1] as DateTime?, Werte[2] as DateTime?, DateTime.Today);
    // An empty or reversed period returns a plain string. LoadDataAsyncComplete shows such a
    // string as a message rather than as an error.
    if (Bis <= Von)
      return "Der gewählte Zeitraum enthält keinen Tag.";

    // The scope lasts until the method returns, so it covers both the counting and the whole
    // reporting loop that reads the returned participations.
    using var Sperre = dbLock.EnterScope();
    // If the interval argument is not an int, one-day steps are used.
    var Schritte = TeilnehmerzahlenManager.Zählen(db, TeilnehmerFilter.GetFilteredTvIDs(), Von, Bis, Werte[3] as int? ?? 1);
    // Maps each participation of a step to a FilterStufe, copying the person's ID and name, the
    // contract's display name, the status and the stages. TeilnehmerID is read with .Value, so a
    // participation without a person would throw here.
    List<FilterStufe> Stufen(Teilnahmeverlauf[] Teilnahmen) => Teilnahmen.Select(x => new FilterStufe
    {
      ID = x.ID, TnID = x.TeilnehmerID.Value, TnName = x.Teilnehmer.Name, Auftrag = x.Auftrag?.Anzeigename, Status = x.Status, StatusSeit = x.StatusSeit, Zeitraum = x.Zeitraum, Stufen = x.Qualifizierungsstufen
    }).ToList();
    foreach (var Schritt in Schritte)
    {
      // Cancellation is checked once per step, so rows already reported stay in the table.
      if (worker.CancellationPending) return null;
      // IsNow marks the step whose half-open range [Von, Bis) contains today. SimpleStufe.Color
      // shades that row.
      worker.ReportProgress(0, new SimpleStufe
      {
        Datum = Schritt.Von.ToShortDateString(),
        IsNow = Schritt.Von <= DateTime.Today && DateTime.Today < Schritt.Bis,
        _GesamtTn = Stufen(Schritt.Gesamt), Gesamt = Schritt.Gesamt.Length,
        _WaitingTn = Stufen(Schritt.Waiting), Waiting = Schritt.Waiting.Length,
        _BeginTn = Stufen(Schritt.Beginn), Beginn = Schritt.Beginn.Length,
        _AktivTn = Stufen(Schritt.Aktiv), Aktiv = Schritt.Aktiv.Length,
        _InAktivTn = Stufen(Schritt.InAktiv), InAktiv = Schritt.InAktiv.Length,
        _AbortTn = Stufen(Schritt.Abort), Abort = Schritt.Abort.Length,
        _EndedTn = Stufen(Schritt.Ended), Ended = Schritt.Ended.Length,
        _AbortDeltaTn = Stufen(Schritt.AbortDelta), AbortDelta = Schritt.AbortDelta.Length,
        _EndedDeltaTn = Stufen(Schritt.EndedDelta), EndedDelta = Schritt.EndedDelta.Length
      });
    }
    // On success the result is null, so LoadDataAsyncComplete shows no message.
    return null;
  }

  /// <summary>
  /// Every step goes into the table. The chart takes steps only while it holds fewer than 1000
  /// entries. For example, the 1000th step is still charted, and the 1001st sets the full flag and
  /// shows the notice.
  /// </summary>
  protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
  {
    TeilnehmerzahlenListe.Add((SimpleStufe)PartialLoadedData);

    if (ViewModel.ChartData.Count < 1000)
    {

      ViewModel.AddChartEntry((SimpleStufe)PartialLoadedData);
      return;
    }

    // The flag keeps the notice to one per full chart. Later steps are silently left out of the
    // chart.
    if (!ViewModel.IsChartDataFull)
    {
      //Schwelle überschritten
      ViewModel.IsChartDataFull = true;
      Msg.Show("Laden der Teilnehmerzahlen", "Diagrammdaten wurden begrenzt",
        "Die Datenmenge für das Diagramm ist zu hoch, der Ladevorgang wird fortgesetzt, aber das Diagramm zeigt nur eine begrenzte Datenmenge an.");
    }
  }

  /// <summary>
  /// Returning false happens only when the user picks Retry after an error. Every other path
  /// returns true.
  /// </summary>
  protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
  {
    if (Exception != null)
    {//Fehler
        // The dialog offers Retry or Cancel, with Cancel as the default. The exception is passed
        // along to the dialog.
        MsgResult ShowResult = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception);

        switch (ShowResult)
        {
            case MsgResult.Cancel:
                BusyIndicator.IsBusy = false;
                break;
            case MsgResult.Retry:
                // The busy indicator is left on here, since a retry is expected to follow.
                return false;
        }

        return true;
    }

    // A cancelled load only hides the busy indicator. The rows reported so far are kept.
    if (Canceled)
    {
        BusyIndicator.IsBusy = false;
    }
    else
    { //erfolgreich geladen
        BusyIndicator.IsBusy = false;

        // A string result comes from LoadDataAsync's period check. It is shown using the error
        // dialog's titles.
        if (LoadedData != null && LoadedData is string)
        {// besondere Meldung!
            Msg.Show(Strings.TopError, Strings.TopFehlerLaden, (string)LoadedData);
        }
    }
    return true;
  }
  #endregion


  #region Database
  /// <summary>
  /// Hilfsklasse
  /// </summary>
  public class TnCount
  {
    public int TnID;
    public NameType Name;
    /// <summary>
    /// Created non-null so that GetTnCount can test AktivZeitraum.Von and Bis for null while
    /// building the span.
    /// </summary>
    public ZeitraumType AktivZeitraum = new ZeitraumType();
    public List<TnCountAuftrag> Auftraege;

    /// <summary>
    /// Set from the ID of the database that was passed in, or 0 when GetTnCount ran without one.
    /// </summary>
    public int DatenbankID;
    /// <summary>
    /// Sums the days of the person's stage periods inside the range, counting each day once even
    /// when periods overlap.
    /// </summary>
    public int AktiveTage;
    public class TnCountAuftrag
    {
      public int AuftragID;
      public string Auftragname;
      public ZeitraumType TeilnahmeZeitraum;
    }
  }

  /// <summary>
  /// Queries the default connection (db is null) for persons of the Teilnehmer kind only. It is
  /// limited to the current client and to one contract, leaves out archived contracts, and groups
  /// by the name's text.
  /// </summary>
  public static IEnumerable<TnCount> GetTnCount(int AuftragId, DateTime inclusiveVon, DateTime? exclusivBis = null)
  {

      return GetTnCount(null, inclusiveVon, exclusivBis, true, new Raldero.Types.Enums.PersonenFilterMode[] { Raldero.Types.Enums.PersonenFilterMode.Teilnehmer }, 
          IdentityManager.ClientId, true, AuftragId);
  }

  /// <summary>
  /// The range is [inclusiveVon, exclusivBis). If Modus is null, the Teilnehmer and Fall kinds are
  /// used. A null, empty or unmatched Modus yields an empty list without querying.
  /// </summary>
  public static IEnumerable<TnCount> GetTnCount(PriletraVerträgeDatenbanken db, DateTime inclusiveVon, DateTime? exclusivBis = null, bool CountOneTnOnly=false , Raldero.Types.Enums.PersonenFilterMode[] Modus = null,  int? MandantenID = null, 
      bool ExcludeArchive = true, int? OnlyAuftragId = null)
  {
      if (Modus == null)
      {
          Modus = new Raldero.Types.Enums.PersonenFilterMode[] { Raldero.Types.Enums.PersonenFilterMode.Teilnehmer, Raldero.Types.Enums.PersonenFilterMode.Fall };
      }

       List<TnCount> TnCounts = new List<TnCount>();

      // The end of the range is capped at today. A missing exclusivBis, or one later than today,
      // becomes today, so the range never reaches into the future. Status 0 is the value treated
      // as active throughout.
      var Filter = new
      {
          aktiv = 0,
          MaModus = Modus.Contains(Raldero.Types.Enums.PersonenFilterMode.Mitarbeiter),
          FallModus = Modus.Contains(Raldero.Types.Enums.PersonenFilterMode.Fall),
          TnModus = Modus.Contains(Raldero.Types.Enums.PersonenFilterMode.Teilnehmer),
          MandantenID = MandantenID,
          OnlyAuftragId = OnlyAuftragId,
          ExcludeArchive = ExcludeArchive,
          Zeitraum = new ZeitraumType
          {
              Von = inclusiveVon.Date,
              Bis = exclusivBis.HasValue && exclusivBis <= DateTime.Now.Date ? exclusivBis.Value.Date : DateTime.Now.Date
          }
      };
      // Without a db, the connection string passed is null.
      using (var dataContext = ConnectionManager.NewDataContext(nameof(GetTnCount), db?.ConnectionString))
      {
          // If Modus holds none of the three kinds, no query runs and the empty list is returned.
          if (Filter.MaModus || Filter.FallModus || Filter.TnModus)
          {
              // A participation is kept if it is active and its status began before the end of the
              // range. Otherwise it is kept if it has not left the active status before the range
              // starts and one of its active stages has a real period overlapping the range. The
              // person-kind and client checks run in memory after the first ToArray, because they
              // test the entity's runtime type.
              var query = dataContext.Teilnahmeverlauf
                  .AsNoTracking()
                  .Include(x => x.Teilnehmer)
                  .Include(x => x.Auftrag)
                  .Include(x => x.Qualifizierungsstufen)
                  .Where(tv => 
                      tv.TechDaten.Geloescht == false
                      && (!Filter.OnlyAuftragId.HasValue || tv.AuftragID.HasValue && tv.AuftragID.Value == Filter.OnlyAuftragId.Value)
                      && tv.Teilnehmer.TechDaten.Geloescht == false
                      && (Filter.MaModus || tv.Auftrag.TechDaten.Geloescht == false)
                      && (!Filter.ExcludeArchive || tv.Auftrag.TechDaten.Archiviert == false)
                      && 
                      ((tv.Status == Filter.aktiv
                      && tv.StatusSeit < Filter.Zeitraum.Bis)
                      || (
                      !(tv.Status != Filter.aktiv && tv.StatusSeit < Filter.Zeitraum.Von.Value)
                      && tv.Qualifizierungsstufen
                          .Where(tns =>
                              tns.TechDaten.Geloescht == false
                              && tns.Status == Filter.aktiv
                              && tns.RealerZeitraum.Von != null
                              && tns.RealerZeitraum.Von < Filter.Zeitraum.Bis
                              && (tns.RealerZeitraum.Bis == null || tns.RealerZeitraum.Bis >= Filter.Zeitraum.Von))
                          .Any()
                      )
                      )
                      )
                  .ToArray()
                  .Where(tv =>
                      (Filter.MaModus && tv.Teilnehmer is Mitarbeiter ma && (!Filter.MandantenID.HasValue || ma.MandantID == Filter.MandantenID.Value))
                      || (Filter.TnModus && tv.Teilnehmer is Teilnehmer tn && (!Filter.MandantenID.HasValue || tn.MandantenID == Filter.MandantenID.Value))
                      || (Filter.FallModus && tv.Teilnehmer is Fälle fall && (!Filter.MandantenID.HasValue || fall.MandantID == Filter.MandantenID.Value)))
                  .ToArray()
                  .OrderBy(tv => tv.TeilnehmerID)
                  .Select(tv => new
                  {
                      tv.TeilnehmerID,
                      TeilnahmeverlaufID = tv.ID,
                      tv.Teilnehmer.Name,
                      Realzr = tv.Zeitraum,
                      tv.AuftragID,
                      tv.Auftrag.Anzeigename,
                      Mandant = "",
                      tvzr = tv.Qualifizierungsstufen
                          .Where(tns =>
                              !tns.TechDaten.Geloescht &&
                              tns.Status == Filter.aktiv
                              && (tns.RealerZeitraum.Von == null || tns.RealerZeitraum.Von < Filter.Zeitraum.Bis)
                              && (tns.RealerZeitraum.Bis == null || tns.RealerZeitraum.Bis >= Filter.Zeitraum.Von)
                          )
                          .Select(tns => tns.RealerZeitraum)
                          .FirstOrDefault()
                  })
                  .ToArray();

              // The two branches differ only in the grouping key. Here the name's string form is
              // used, so equal-looking names are merged. The other branch keys on the NameType
              // value and follows its equality.
              if (CountOneTnOnly)
              {
                  var Gruppen = query.GroupBy(x => new { x.TeilnehmerID, Name = x.Name.ToString() },
                      x => new { x.Name, x.Realzr, x.TeilnahmeverlaufID, x.AuftragID, x.Anzeigename, x.Mandant, x.tvzr })
                      .ToArray();

                  foreach (var K in Gruppen)
                  {

                      TnCount A = new TnCount();
                      A.TnID = K.Key.TeilnehmerID.Value;
                      A.DatenbankID = db?.ID ?? 0; // Fügen Sie die Datenbank-ID hinzu
                      A.Name = K.First().Name;
                      A.Auftraege = K.Select(a => 
                      new TnCount.TnCountAuftrag() { AuftragID = a.AuftragID.Value, Auftragname = a.Anzeigename, TeilnahmeZeitraum = a.tvzr })
                      .ToList();
                      // lastEndDate is the last day already counted. Starting one day before the
                      // range lets the first period count its own start day.
                      DateTime lastEndDate = Filter.Zeitraum.Von.Value.AddDays(-1);
                      // Periods are taken in order of start, with a null start sorting first, so
                      // each period adds only the days after those already counted.
                      foreach (var Auftrag in A.Auftraege.OrderBy(x => x.TeilnahmeZeitraum.Von).Select(x => x.TeilnahmeZeitraum).ToList())
                      {
                          // The span's start is set once, from the earliest period, and is clamped
                          // to the range start.
                          if (A.AktivZeitraum.Von == null)
                          {
                              if(Auftrag.Von == null || Auftrag.Von < Filter.Zeitraum.Von)
                                  A.AktivZeitraum.Von = Filter.Zeitraum.Von;
                              else
                                  A.AktivZeitraum.Von = Auftrag.Von;
                         
                          }
                          //Berechne das Ende auf Complete
                          if (A.AktivZeitraum.Bis == null || Auftrag.Bis == null)
                          {
                              // An open or later end is clamped to the last day inside the range,
                              // because Filter.Zeitraum.Bis itself is exclusive.
                              if (Auftrag.Bis == null || Auftrag.Bis >= Filter.Zeitraum.Bis)
                                  A.AktivZeitraum.Bis = Filter.Zeitraum.Bis.Value.AddDays(-1);
                              else
                                  A.AktivZeitraum.Bis = Auftrag.Bis.Value.Date;
                          }
                          //Berechne das Ende Limitiert/Filter
                          else if(A.AktivZeitraum.Bis < Auftrag.Bis.Value.Date)
                          {
                              if(Auftrag.Bis >= Filter.Zeitraum.Bis)
                                  A.AktivZeitraum.Bis = Filter.Zeitraum.Bis.Value.AddDays(-1);
                              else
                                  A.AktivZeitraum.Bis = Auftrag.Bis.Value.Date;
                          }


                          //Berechne die Dichte
                          if (Auftrag.Bis == null || Auftrag.Bis > Filter.Zeitraum.Bis)
                          {
                              // Example with a range of days 1 to 10 (Bis is day 11): from
                              // lastEndDate day 0, an open period adds 11 − 0 − 1 = 10. A period
                              // starting on day 5 adds 11 − 5 = 6, which counts days 5 to 10.
                              if(Auftrag.Von == null || Auftrag.Von.Value.Date <= lastEndDate)
                                  A.AktiveTage += (int)Math.Round(Math.Floor((Filter.Zeitraum.Bis.Value - lastEndDate).TotalDays)) - 1;
                              else
                                  A.AktiveTage += (int)Math.Round(Math.Floor((Filter.Zeitraum.Bis.Value - Auftrag.Von.Value.Date).TotalDays));
                              // Once a period runs past the range, the rest of the range is
                              // counted, so the loop stops and later periods add nothing.
                              lastEndDate = Filter.Zeitraum.Bis.Value;
                              break;
                          }
                          else if (Auftrag.Bis.Value.Date > lastEndDate)
                          {
                              // Periods ending on or before lastEndDate add nothing. Example: days
                              // 3–5 add 5 − 3 + 1 = 3. Then days 4–8 overlap, so they add 8 − 5 =
                              // 3. The total of 6 is days 3 to 8.
                              if (Auftrag.Von==null || Auftrag.Von.Value.Date <= lastEndDate)
                                  A.AktiveTage += (int)Math.Round(Math.Floor((Auftrag.Bis.Value.Date - lastEndDate).TotalDays));
                              else
                                  A.AktiveTage += (int)Math.Round(Math.Floor((Auftrag.Bis.Value.Date - Auftrag.Von.Value.Date).TotalDays)) + 1;
                              lastEndDate = Auftrag.Bis.Value.Date;
                          }
                      }
                      TnCounts.Add(A);
                  }
              }
              else
              {
                  // Same computation as above, but the key holds the NameType itself and the name
                  // is read from the key.
                  var Gruppen = query.GroupBy(x => new { x.TeilnehmerID, x.Name },
                      x => new { x.Realzr, x.TeilnahmeverlaufID, x.AuftragID, x.Anzeigename, x.Mandant, x.tvzr })
                      .ToArray();

                  foreach (var K in Gruppen)
                  {
                      TnCount A = new TnCount();
                      A.TnID = K.Key.TeilnehmerID.Value;
                      A.DatenbankID = db?.ID ?? 0; // Fügen Sie die Datenbank-ID hinzu
                      A.Name = K.Key.Name;
                      A.Auftraege = K.Select(a =>
                      new TnCount.TnCountAuftrag() { AuftragID = a.AuftragID.Value, Auftragname = a.Anzeigename, TeilnahmeZeitraum = a.tvzr })
                      .ToList();
                      // The day counting below mirrors the CountOneTnOnly branch step for step. A
                      // change to one needs the same change in the other.
                      DateTime lastEndDate = Filter.Zeitraum.Von.Value.AddDays(-1);
                      foreach (var Auftrag in A.Auftraege.OrderBy(x => x.TeilnahmeZeitraum.Von).Select(x => x.TeilnahmeZeitraum).ToList())
                      {
                          if (A.AktivZeitraum.Von == null)
                          {
                              if(Auftrag.Von == null || Auftrag.Von < Filter.Zeitraum.Von)
                                  A.AktivZeitraum.Von = Filter.Zeitraum.Von;
                              else
                                  A.AktivZeitraum.Von = Auftrag.Von;
                         
                          }
                      
                          if (A.AktivZeitraum.Bis == null || Auftrag.Bis == null)
                          {
                              if (Auftrag.Bis == null || Auftrag.Bis >= Filter.Zeitraum.Bis)
                                  A.AktivZeitraum.Bis = Filter.Zeitraum.Bis.Value.AddDays(-1);
                              else
                                  A.AktivZeitraum.Bis = Auftrag.Bis.Value.Date;
                          }
                          else if(A.AktivZeitraum.Bis < Auftrag.Bis.Value.Date)
                          {
                              if(Auftrag.Bis >= Filter.Zeitraum.Bis)
                                  A.AktivZeitraum.Bis = Filter.Zeitraum.Bis.Value.AddDays(-1);
                              else
                                  A.AktivZeitraum.Bis = Auftrag.Bis.Value.Date;
                          }

                          // An open period, or one ending after the exclusive range end, counts up
                          // to the end of the range and then stops the loop.
                          if (Auftrag.Bis == null || Auftrag.Bis > Filter.Zeitraum.Bis)
                          {
                              if(Auftrag.Von == null || Auftrag.Von.Value.Date <= lastEndDate)
                                  A.AktiveTage += (int)Math.Round(Math.Floor((Filter.Zeitraum.Bis.Value - lastEndDate).TotalDays)) - 1;
                              else
                                  A.AktiveTage += (int)Math.Round(Math.Floor((Filter.Zeitraum.Bis.Value - Auftrag.Von.Value.Date).TotalDays));
                              lastEndDate = Filter.Zeitraum.Bis.Value;
                              break;
                          }
                          else if (Auftrag.Bis.Value.Date > lastEndDate)
                          {
                              if (Auftrag.Von==null || Auftrag.Von.Value.Date <= lastEndDate)
                                  A.AktiveTage += (int)Math.Round(Math.Floor((Auftrag.Bis.Value.Date - lastEndDate).TotalDays));
                              else
                                  A.AktiveTage += (int)Math.Round(Math.Floor((Auftrag.Bis.Value.Date - Auftrag.Von.Value.Date).TotalDays)) + 1;
                              lastEndDate = Auftrag.Bis.Value.Date;
                          }
                      }
                      TnCounts.Add(A);
                  }
              }
          }
      }

      // One TnCount per group, in order of person ID.
      return TnCounts;
  }
    #endregion


    #region Save

    /// <summary>
    /// Daten speichern.
    /// </summary>
    /// <returns>true, wenn die Daten erfolgreich gespeichert wurden - andernfalls false.</returns>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
      // The loop repeats only when the error dialog returns something other than Ignore or Cancel,
      // such as Retry.
      while (true)
      {

        BusyIndicator.BusyContent = Strings.BusySaveData;
        BusyIndicator.IsBusy = true;
        // durchführung der Aktion
        try
        {
          // There is nothing to store, so saving ends successfully at once after the busy
          // indicator is shown.
          BusyIndicator.IsBusy = false;
          return true;
        }
        catch (Exception err)
        {
          BusyIndicator.IsBusy = false;

          // Ignore reports success, Cancel reports failure, and Retry goes round the loop again.
          MsgResult ShowResult = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, err);

          switch (ShowResult)
          {
            // Ignore
            case MsgResult.Ignore:
              return true;
            // Cancel
            case MsgResult.Cancel:
              return false;
            // Retry
            case MsgResult.Retry:
              // Nichts tun... (Schleife)
              break;
          }
        }
      }
    }

    #endregion

    /// <summary>
    /// Returns the Monday of ISO week nWeek, using the rule that 4 January always lies in week 1.
    /// </summary>
    public DateTime CalendarWeek(int nWeek, int nYear)
    {
        DateTime d1 = new DateTime(nYear, 1, 4);

        // Converts DayOfWeek (Sunday 0) to ISO numbering, Monday 1 to Sunday 7. For example,
        // Sunday gives (0 + 6) % 7 + 1 = 7.
        int num = ((int)d1.DayOfWeek + 6) % 7 + 1;

        // If 4 January is a Thursday, num is 4 and this goes back 3 days to the Monday of week 1.
        DateTime monday = d1.AddDays(1 - num);

        // Each further week adds 7 days, so week 3 is 14 days after the Monday of week 1.
        return monday.AddDays((double)((nWeek - 1) * 7));
    }

    #region OnRefreshData
    /// <summary>
    /// When no argument is given, it is built from the current filter values.
    /// </summary>
    public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
    {

        if (Argument == null)
        {
            // The element order must match the indices that LoadDataAsync reads.
            Argument = new object[] { ViewModel.StatistikFilterValue, ZeitraumVonEditor.EditValue, ZeitraumBisEditor.EditValue, ViewModel.IntervallFilterValue };
        }
        return base.RefreshData(Argument, ForceRefresh);
    }
    #endregion


    #region User interactions
    #region UI events

    /// <summary>
    /// A filter change reloads only after the page has loaded and while a filter other than Keines
    /// is chosen.
    /// </summary>
    internal void FilterEditor_ValueChanged()
    {
      if (IsLoaded && (ViewModel.StatistikFilterValue != Raldero.Types.Enums.StatistikFilterEnum.Keines))
      {
        RefreshData(null, true);
      }
    }
    #endregion

    #endregion

    #region Schließen Button


    /// <summary>
    /// Button um bei Änderungen am Teilnahmeverlauf zu reload.
    /// </summary>
    /// <param name="sender">Sender is a Button.</param>
    /// <param name="e">Routed Event Arguments</param>
    private void Refresh(object sender, RoutedEventArgs e)
    {
      // Forces a reload with the current filter values.
      RefreshData(null, true);
    }
    #endregion



    /// <summary>
    /// One table row per step. It holds the counts for display and, for each count, the
    /// participations behind it.
    /// </summary>
    public class SimpleStufe : ViewModelBase
    {
      private ShowStufe _SelectedPerson;
      public List<FilterStufe> _GesamtTn = new List<FilterStufe>();
      public List<FilterStufe> _BeginTn = new List<FilterStufe>();
      public List<FilterStufe> _WaitingTn = new List<FilterStufe>();
      public List<FilterStufe> _AktivTn = new List<FilterStufe>();
      public List<FilterStufe> _AbortTn = new List<FilterStufe>();
      public List<FilterStufe> _EndedTn = new List<FilterStufe>();
      public List<FilterStufe> _InAktivTn = new List<FilterStufe>();
      public List<FilterStufe> _AbortDeltaTn = new List<FilterStufe>();
      public List<FilterStufe> _EndedDeltaTn = new List<FilterStufe>();
      
      public SimpleStufe()
      {
        // The command is enabled only while a person is selected, and it opens that person.
        OpenReferenceCommand = new RelayCommand(Parameter => OpenReference(SelectedPerson), Parameter => SelectedPerson != null);
      }
      public String Datum { get; set; }

      public bool IsNow { get; set; }
      /// <summary>
      /// Current-step rows get a green at alpha 50 out of 255. Other rows get null, so they keep
      /// the default background.
      /// </summary>
      public Brush Color
      {
        get
        {
          if (!IsNow) { return null; }
          // A new brush is made on each read.
          return new SolidColorBrush(System.Windows.Media.Color.FromArgb(50, Colors.Green.R, Colors.Green.G, Colors.Green.B));
        }
      }

      /// <summary>
      /// Static, so every row shares one mode, which starts at Aktiv. Setting Mode on one row
      /// changes what Tn returns on all rows, but only that row raises change notifications.
      /// </summary>
      private static Mode _Mode = Mode.Aktiv;
      public int Gesamt { get; set; }
      public int Beginn { get; set; }
      public int Waiting { get; set; }
      public int Aktiv { get; set; }
      public int Abort { get; set; }
      public int Ended { get; set; }
      public int InAktiv { get; set; }
      public int AbortDelta { get; set; }

      public int EndedDelta { get; set; }


      /// <summary>
      /// Raising a change for Tn lets a bound person list rebuild from the newly selected count.
      /// </summary>
      public Mode Mode
      {
        get { return _Mode; }

        set
        {
          _Mode = value;
          Changed(nameof(Mode));
          Changed(nameof(Tn));
        }
      }
      
      #region Data Access
      /// <summary>
      /// Merges a person's participations into one entry. The ID and name come from the first entry
      /// of the group, and the contract names are joined with ", ".
      /// </summary>
      private IEnumerable<ShowStufe> FilterStufeToShowStufe(IEnumerable<FilterStufe> input)
      {
          // For the span, a null start wins, because nulls sort first ascending. The end is the
          // latest non-null end, because nulls sort last descending, and it is null only if every
          // end is null.
          return input.GroupBy(tn => tn.TnID).Select(Aufträge => new ShowStufe
                {
                    _TnName = Aufträge.Select(x => x.TnName).FirstOrDefault(),
                    TnID = Aufträge.Select(x => x.TnID).FirstOrDefault(),
                    TnvID = Aufträge.Select(x => x.ID).FirstOrDefault(),
                    Auftraege = Aufträge.Aggregate(new System.Text.StringBuilder(), (sb, a) =>
                    {
                        // The separator goes only between names, so a single contract has no
                        // trailing comma.
                        if (sb.Length > 0)
                            sb.Append(", ");
                        sb.Append(a.Auftrag);
                        return sb;
                    }).ToString(),
                    Zeitraum = new ZeitraumType
                    {
                        Von = Aufträge.OrderBy(x => x.Zeitraum.Von).Select(x => x.Zeitraum.Von).FirstOrDefault(),
                        Bis = Aufträge.OrderByDescending(x => x.Zeitraum.Bis).Select(x => x.Zeitraum.Bis).FirstOrDefault()

                    }
                }).ToList();

      }

      public ShowStufe SelectedPerson
      {
          get
          {
              return _SelectedPerson;
          }

          set
          {
              _SelectedPerson = value;
              Changed(nameof(SelectedPerson));
          }
      }

        /// <summary>
        /// Builds a new grouped list on every read from the list that matches the shared Mode.
        /// </summary>
        public IEnumerable<ShowStufe> Tn
        {
            get
            {
                switch (Mode)
                {
                    case Mode.Gesamt:
                        return FilterStufeToShowStufe(_GesamtTn);
                    case Mode.Waiting:
                        return FilterStufeToShowStufe(_WaitingTn);
                    case Mode.Beginn:
                        return FilterStufeToShowStufe(_BeginTn);
                    case Mode.Aktiv:
                        return FilterStufeToShowStufe(_AktivTn);
                    case Mode.InAktiv:
                        return FilterStufeToShowStufe(_InAktivTn);
                    case Mode.AbortDelta:
                        return FilterStufeToShowStufe(_AbortDeltaTn);
                    case Mode.EndedDelta:
                        return FilterStufeToShowStufe(_EndedDeltaTn);
                    case Mode.Abort:
                        return FilterStufeToShowStufe(_AbortTn);
                    case Mode.Ended:
                        return FilterStufeToShowStufe(_EndedTn);
                    // Reached only for a Mode value outside the declared members.
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Created in the constructor and bound by the view to open the selected person.
        /// </summary>
        public RelayCommand OpenReferenceCommand { get; set; }
      private void OpenReference(ShowStufe Reference)
      {
        // Opens the person by person ID, together with the participation ID taken when the group
        // was built.
        Priletra.life.Navigation.NavigationProvider.OpenPerson(Reference.TnID, Reference.TnvID);
      }
        /// <summary>
        /// Always false, so this row opts out of the base class's change tracking.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }

      #endregion

    }
    /// <summary>
    /// One entry per person in the list that Tn returns.
    /// </summary>
    public class ShowStufe 
    {
        public NameType _TnName; 
        public string TnName {
            get
            {
                // A missing name is shown as empty text rather than null.
                if (_TnName == null) { return string.Empty; }
                return _TnName.ToString(NameType.NameFormat.VornameNachname);
            }
        }
        public String Auftraege { get; set; }
        public int Status { get; set; }
        public ZeitraumType Zeitraum { get; set; }

        public int TnID { get; set; }
        public int? TnvID { get; set; }
    }
    /// <summary>
    /// One participation as reported for a step. FilterStufeToShowStufe groups these by TnID.
    /// </summary>
    public class FilterStufe
    {
        public int ID { get; set; }
        public int TnID { get; set; }
        public NameType TnName { get; set; }
        public String Auftrag { get; set; }
        public int Status { get; set; }
        public DateTime StatusSeit { get; set; }
        public ZeitraumType Zeitraum { get; set; }
        public ICollection<TeilnahmeverlaufsStufen> Stufen { get; set; }
    

    }
}
