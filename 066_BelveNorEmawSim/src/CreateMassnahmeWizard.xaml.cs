/*
 * Collects the inputs for a new simulated Massnahme: Träger, type, Verfahrenszweig, period, Los
 * numbers and a composed Massnahme and Vergabe number. Entering LoadPage calls StartLoading, which
 * runs OnLoadStarting: it refreshes the Träger list, seeds the number parts and, when logged in,
 * loads the types from the database. OnLoadCompleted then moves to MassnahmePage. OnFinish builds
 * a MassnahmeViewModel from these values plus random contact data and adds it to the panel. The
 * int fields AaNr, LfdNr, Quelle and Year feed both MassnahmeNr and VergabeNr, so code that writes
 * them raises change notifications for those two properties itself.
 */
using DevExpress.Xpf.Editors;

using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;

using Raldero.Types.Enums;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;

namespace
BelveNor.
EmawSim.
Wizards
{
  ///
  /// Interaktionslogik für CreateMassnahmeWizard.xaml
  ///
  public partial class CreateMassnahmeWizard
  : BelveNor.Windows.Wizard
  {
    /// <summary>
    /// Must hold a collection before UpdateTräger runs with simulated Träger present, because
    /// UpdateTräger clears and refills it in place.
    /// </summary>
    public ObservableCollection<TrägerViewModel> Träger { get; set; }

    /// <summary>
    /// Assigned only by a successful OnFinish.
    /// </summary>
    public MassnahmeViewModel NeueMassnahme { get; private set; }
    public TrägerViewModel? SelectedTräger
    {
      get => GetValue<TrägerViewModel?>();
      set => SetValue<TrägerViewModel?>(value);
    }

    public AuftragTyp[] MassnahmeTypen
    {
      get => GetValue<AuftragTyp[]>();
      set => SetValue<AuftragTyp[]>(value);
    }

    public String[] Verfahrenszweige
    {
      get => GetValue<String[]>();
      set
      {
        SetValue<String[]>(value);
        // Picks the first branch of the new list, or null for a null or empty array.
        Verfahrenszweig = value?.FirstOrDefault();
      }
    }

    public String Verfahrenszweig
    {
      get => GetValue<String>();
      set => SetValue<String>(value);
    }

    /// <summary>
    /// Formats as AaNr/LfdNr/Quelle/Year, e.g. 999/5/9/22.
    /// </summary>
    public String MassnahmeNr
    {
      get
      {
        return $"{this.AaNr}/{this.LfdNr}/{this.Quelle}/{this.Year}";
      }
      set
      {
        // Needs at least four slash-separated integers; fewer parts or non-numeric text makes the
        // parse or the index throw.
        var nummer = value.Split('/');
        this.AaNr = int.Parse(nummer[0]);
        this.LfdNr = int.Parse(nummer[1]);
        this.Quelle = int.Parse(nummer[2]);
        this.Year = int.Parse(nummer[3]);
        this.RaisePropertiesChanged(nameof(this.MassnahmeNr), nameof(this.VergabeNr));
      }
    }
    private String? _Bezeichnung;
    public String? Bezeichnung
    {
      // Unless text was set, the name is generated: Kurzname K with Los 2 and LosLfd 3 gives "K
      // <Von year>/<Bis year> Los 2-3". Los 0 or null drops the whole Los part, and LosLfd only
      // shows when Los is positive.
      get => _Bezeichnung ?? $"{this.Typ?.Kurzname} {this.Von?.Year}/{this.Bis?.Year}{(this.Los > 0 ? $" Los {this.Los}{(this.LosLfd > 0 ? $"-{this.LosLfd}" : "")}" : "")}";
      set
      {
        // Blank input clears the override, so the generated name returns.
        this._Bezeichnung = string.IsNullOrWhiteSpace(value) ? null : value;
        base.RaisePropertyChanged();
      }
    }
    private string? _VergabeNr;
    public string VergabeNr
    {
      // Generated form AaNr-Year-Kürzel-LfdNr, e.g. 999-22-KZ-5; blank input in the setter
      // restores it.
      get => this._VergabeNr ?? $"{this.AaNr}-{this.Year}-{this.Typ?.Kürzel}-{this.LfdNr}";
      set

      {
        this._VergabeNr = string.IsNullOrWhiteSpace(value) ? null : value;
        base.RaisePropertyChanged();
      }
    }

    public String Titel => "EMAW-Massnahme Assistent";

    public AuftragTyp? Typ
    {
      get => GetValue<AuftragTyp?>();
      set
      {
        SetValue<AuftragTyp?>(value);
        // Replaces the branch list with the type's Vz, whose setter also selects its first entry.
        Verfahrenszweige = value?.Vz;
        base.RaisePropertiesChanged(nameof(VergabeNr), nameof(Bezeichnung));
      }
    }

    public Guid MCoSachId
    {
      get => GetValue<Guid>();
      set => SetValue<Guid>(value);
    }

    private DateTime? _von;
    public DateTime? Von
    {
      get => _von;
      set
      {
        _von = value;
        // Keeps Von before Bis by moving Bis to Von plus one day. It writes the field so the Bis
        // setter's adjustment does not run.
        if (_von != null && _bis != null && _von >= _bis) _bis = _von.Value.AddDays(1);
        // Keeps the last two digits of the year and uses today when Von is cleared. That changes
        // both numbers, hence the extra notifications.
        Year = (value ?? DateTime.Today).Year%100;
        RaisePropertiesChanged(nameof(Von), nameof(Bis), nameof(Bezeichnung), nameof(MassnahmeNr), nameof(VergabeNr));
      }
    }

    private DateTime? _bis;
    public DateTime? Bis
    {
      get => _bis;
      set
      {
        _bis = value;
        // Mirror rule: Von moves to one day before Bis. Year is not touched here.
        if (_von != null && _bis != null && _von >= _bis) _von = _bis.Value.AddDays(-1);
        RaisePropertiesChanged(nameof(Von), nameof(Bis), nameof(Bezeichnung));
      }
    }

    public int? LosLfd
    {
      get => GetValue<int?>();
      set
      {
        SetValue<int?>(value);
        RaisePropertyChanged(nameof(Bezeichnung));
      }
    }

    public int? Los { 
      get => GetValue<int?>(); 
      set 
      {
        SetValue<int?>(value);
        RaisePropertyChanged(nameof(Bezeichnung));
      }
    }


    /// <summary>
    /// Plain fields without notification; writers must raise MassnahmeNr and VergabeNr themselves.
    /// </summary>
    Int32 Quelle;
    Int32 LfdNr;
    Int32 Year;
    Int32 AaNr;

    protected override async void OnLoadStarting(object parameter, CancellationToken cancellationToken)
    {
      using (var log = this.Log.Tracer(parameter))
      {
        this.UpdateTräger();

        // Default number parts: AaNr 999, Quelle 9, and a two-digit year three years back.
        this.AaNr = 999;
        this.Quelle = 9;
        this.Year = DateTime.Today.AddYears(-3).Year % 100;
        // Next free running number: existing LfdNr values 3 and 7 give 8. With none,
        // DefaultIfEmpty yields 0, so the result is 1.
        this.LfdNr = MassnahmenPanelViewModel.Instance.SimMassnahmen.Where(m => m.Massnahme.Massnahmenummer.LfdNr.HasValue).Select(m => m.Massnahme.Massnahmenummer.LfdNr!.Value).DefaultIfEmpty().Max() + 1;
        this.MCoSachId = Guid.NewGuid();
        this.Los = null;
        this.LosLfd = null;

        // lade Auftragstypen
        if (EmawSimModule.LoginService?.IsLoggedIn() ?? false)
        {
          using (var context = EmawSimModule.LoginService.GetNewDatabaseContext("Lade Massnahme typen"))
          {
            // Only types with a non-blank Verfahrenszweig count. They are grouped by Kuerzel and
            // Kurzname, and each group collects its branches.
            var typen = (await context.AuftraegeTypen.OfType<AuftraegeTypen>().Where(typ => typ.Verfahrenszweig != null && typ.Verfahrenszweig.Trim() != "")
              .GroupBy(typ => new { Kuerzel = typ.Kuerzel, Kurzname = typ.Kurzname }, typ => typ.Verfahrenszweig).ToArrayAsync());
            this.MassnahmeTypen = typen
              .Select(x => new AuftragTyp
              {
                Kürzel = x.Key.Kuerzel,
                Kurzname = typen.Count(t => t.Key.Kurzname == x.Key.Kurzname) > 1
                  ? $"{x.Key.Kurzname} ({x.Key.Kuerzel})"
                  : x.Key.Kurzname,
                Vz = x.Distinct().ToArray()
              })
              .ToArray();
          } // using context
          var ersterTyp = this.MassnahmeTypen.FirstOrDefault();
          if (ersterTyp != null)
          {
            this.Typ = ersterTyp;
            this.Verfahrenszweig = ersterTyp.Vz.FirstOrDefault();
          }
        }
        else
        {
          // Without a login there are no types, so type and branch are cleared.
          this.MassnahmeTypen = null;
          this.Typ = null;
          this.Verfahrenszweig = null;
        }


        // The number fields above were written directly, so bound views are refreshed here.
        RaisePropertiesChanged(nameof(this.MassnahmeNr), nameof(this.VergabeNr));
      } // tracer
    }

    protected override void OnLoadCompleted(object parameter, CancellationToken cancellationToken)
    {
      // Loading is done; show the input page.
      GotoPage(Pages.MassnahmePage);
    }

    protected override void OnPageChanged(Controls.WizardPage oldPage, ref Controls.WizardPage newPage)
    {
      switch (newPage.Page)
      {
        case Pages.LoadPage:
          // Entering LoadPage is what triggers OnLoadStarting.
          this.StartLoading(null);
          break;
        case Pages.MassnahmePage:
          break;
        default:
          break;
      }
    }

    protected override bool OnFinish()
    {
      using (var log = this.Log.Tracer())
      {
        var random = new Random();
        NameHelper.GetRandomName(out var vorname, out var nachname);
        var geschlecht = NameHelper.NameToGender(vorname);
        // Refreshes the list once to get a selection. Finish is refused with false if there is
        // still none.
        if (this.SelectedTräger is null)
        {
          this.UpdateTräger();
          if (this.SelectedTräger is null) return log.SetResult(false);
        }
        this.NeueMassnahme = new MassnahmeViewModel(
          new TraegerTyp
          {
            Bezeichnung = new BezeichnungTyp
            {
              Name = this.SelectedTräger.Bezeichnung,
              Zusatz = this.SelectedTräger.Zusatz,
            },
            CoSachID = Guid.Parse(this.SelectedTräger.CoSachId),
            Traegernummer = new TRF(this.SelectedTräger.Trf)
          },
          new MassnahmeTyp()
          {
            Bezeichnung = this.Bezeichnung,
            CoSachID = this.MCoSachId,
            LosNr = ((this.LosLfd ?? 0) > 0 || (this.Los ?? 0) > 0) ? (this.Los ?? 0) : null,
            LosLfdNr = (this.LosLfd ?? 0) > 0 ? (this.LosLfd ?? 0) : null,
            VergabeNr = this.VergabeNr,
            Massnahmenummer = new MRF(this.MassnahmeNr)
          },
          Verfahrenszweig
        )
        {
          Id = 0,
          Typ = this.Typ?.Kürzel,
          Von = this.Von,                              // PPP,  Beginn der Durchführung der Massnahme. 
          Bis = this.Bis,                              // PPP,  erwarteter Ende der Durchführung der Massnahme.  
          UseSimulatedCurrentDay = true,
          CurrentDay = Von?.AddDays(-10) ?? DateTime.MinValue,
          SimNr = -1,
          AghMkp = MassnahmeViewModel.Random_AGHMkp(),
          AghTtGeschlecht = geschlecht,
          AghTtVorname = vorname,
          AghTtNachname = nachname,
          AghTtTelefon = random.Next(5) > 0 ? AdresseHelper.GetRandomTelNumber() : null,
          AghTtFax = random.Next(20) < 1 ? AdresseHelper.GetRandomTelNumber() : null,
          AghTtMobil = random.Next(3) > 0 ? AdresseHelper.GetRandomMobilNumber() : null,
          AghTtMail = random.Next(3) > 0 ? AdresseHelper.GetRandomEmail(vorname, nachname) : null,
          AghTtOrg = $"BaSim",
        };
        MassnahmenPanelViewModel.Instance.AddMassnahme(this.NeueMassnahme, true);
        // Recomputed from SimMassnahmen after the add, so the next run of the wizard proposes a
        // new number.
        this.LfdNr = MassnahmenPanelViewModel.Instance.SimMassnahmen.Where(m => m.Massnahme.Massnahmenummer.LfdNr.HasValue).Select(m => m.Massnahme.Massnahmenummer.LfdNr!.Value).DefaultIfEmpty().Max() + 1;
        return log.SetResult(true);
      }
    }
    /// <summary>
    /// Refills Träger from EmawSimModule.SimulatedTräger and does nothing when that source is
    /// empty. A user-created IsNeu entry is kept unless a simulated Träger has the same CoSachId.
    /// The previous selection is restored by CoSachId; with no earlier selection the first entry is
    /// used.
    /// </summary>
    private void UpdateTräger()
    {
      using (this.Log.Tracer())
      {
        if (EmawSimModule.SimulatedTräger.Any())
        {
          var selected = this.SelectedTräger;
          var newCreated = this.Träger.FirstOrDefault(t => t.IsNeu);
          this.Träger.Clear();
          this.Träger.AddRange(EmawSimModule.SimulatedTräger);
          if (newCreated != null && this.Träger.All(t => t.CoSachId != newCreated.CoSachId))
          {
            this.Träger.Add(newCreated);
          }
          this.SelectedTräger = selected != null ? this.Träger.FirstOrDefault(t => t.CoSachId == selected.CoSachId) : this.Träger.FirstOrDefault();
        }
      }
    }

    public enum Pages
    {
      LoadPage,
      MassnahmePage,
    }

    /// <summary>
    /// One selectable type; Vz holds its distinct Verfahrenszweige.
    /// </summary>
    public class AuftragTyp
    {
      public String Kürzel;
      public String Kurzname { get; set; }
      public String[] Vz;
    }

    /// <summary>
    /// Handles text typed into TrägerAuswahl. Text that matches an existing non-new Träger selects
    /// it and drops the placeholder new entry. If the match is itself the new entry, nothing
    /// changes.
    /// </summary>
    private void TrägerAuswahl_ProcessNewValue(object sender, ProcessNewValueEventArgs e)
    {
      var liste = (IList<TrägerViewModel>)TrägerAuswahl.ItemsSource;
      var gewählt = liste.FirstOrDefault(t => t.Bezeichnung == e.DisplayText);
      if (gewählt != null)
      {
        if (gewählt.IsNeu == false)
        {
          var neu = liste.FirstOrDefault(t => t.IsNeu);
          if (neu != null)
          {
            liste.Remove(neu);
          }
          TrägerAuswahl.SelectedItem = gewählt;
        }
      }
      else
      {
        // For unknown text, at most one IsNeu entry is kept: it is reused or created with Trf
        // 999/1/9, then renamed to the typed text and selected.
        var neu = liste.FirstOrDefault(t => t.IsNeu);
        if(neu == null)
        {
          neu = new TrägerViewModel { IsNeu=true, Trf="999/1/9" };
          liste.Add(neu);
        }
        neu.Bezeichnung = e.DisplayText;
        TrägerAuswahl.SelectedItem = neu;
      }
    }
  } // class CreateMassnahmeWizard


} // namespace BelveNor.EmawSim.Wizards
