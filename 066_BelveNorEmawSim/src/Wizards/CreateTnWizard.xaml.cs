/*
 * Builds a list of candidate participants for one measure and, on finish, adds the selected ones
 * to that measure. The list is filled in one of three ways: participants of another measure are
 * copied, participants of the whole client are copied, or random participants are generated.
 * Copied participants are read from the database in growing pages and marshalled onto the UI
 * thread. Random participants get customer numbers derived from a per-measure number that is drawn
 * from a shared counter. Names are drawn to match the chosen gender distribution. Cancelling
 * removes the candidates and can give the measure number back. Finishing turns each selected
 * candidate into a participant with one set of participation data.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using DevExpress.Xpf.Grid;
using Raldero.Types.Enums;
using BelveNor.Controls;
using BelveNor.EmawSim.ViewModels;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.Wizards.CreateTnWizardHelper;
using BelveNor.Services;
using BelveNor.EmawSim.Enumerationen;
using System.Linq;
using System.ComponentModel;
using System.Threading;
using System.Collections;
using System.Runtime.ConstrainedExecution;

namespace BelveNor.EmawSim.Wizards
{
  /// <summary>
  /// Interaction logic for CreateTnWizard.xaml
  /// </summary>
  public partial class CreateTnWizard : BelveNor.Windows.Wizard
  {
    #region Static
    /// <summary>
    /// Shared random source for generated participants, names and birthdays; the database load uses
    /// its own local instance instead.
    /// </summary>
    private static readonly Random Rnd = new Random();

    /// <summary>
    /// Wizard pages; OnPageChanged switches on these to choose how the candidate list is filled.
    /// </summary>
    public enum Pages
    {
      SelectionPage,
      MassnahmeTn,
      MandantTn,
      RandomTn
    }
    #endregion

    #region private member
    private MassnahmePageViewModel _Massnahme;
    #endregion

    #region Properties

    #region gebundene Eigenschaften
    /// <summary>
    /// True when at least one candidate is ticked; false for an empty list.
    /// </summary>
    public bool TnSelected
    {
      get => Teilnehmer?.Any(tn => tn.SelectTn) ?? false;
    }

    /// <summary>
    /// Setting a new distribution calls ChangeGeschlecht, which redraws the names and genders of
    /// all current candidates.
    /// </summary>
    public Enumerationen.Geschlechtsverteilung Geschlechtsverteilung
    {
        get => GetValue<Enumerationen.Geschlechtsverteilung>(nameof(Geschlechtsverteilung));
        set => SetValue<Enumerationen.Geschlechtsverteilung>(value, ChangeGeschlecht, nameof(Geschlechtsverteilung));
    }

    #region Massnahmen
    public IEnumerable<MassnahmeViewModel> Massnahmen
    {
      get => GetValue<IEnumerable<MassnahmeViewModel>>(nameof(Massnahmen));
      set => SetValue<IEnumerable<MassnahmeViewModel>>(value, nameof(Massnahmen));
    }

    public bool HatTeilnehmer => Teilnehmer.Any();

    /// <summary>
    /// Choosing a source measure starts loading its participants, but only when it has a CoSachID.
    /// </summary>
    public MassnahmeViewModel SourceMassnahme
    {
      get => GetValue<MassnahmeViewModel>(nameof(SourceMassnahme));
      set
      {
        SetValue<MassnahmeViewModel>(value
          , (a) => { if (value?.Massnahme?.CoSachID != null) StartLoad(value.Massnahme.CoSachID.Value); }
        , nameof(SourceMassnahme));
      }
    }
    #endregion

    /// <summary>
    /// Setting the target measure switches the "Muster-" prefix on and sets the count to 1. When
    /// called from the constructor, Teilnehmer is still empty, so exactly one random candidate is
    /// created at once.
    /// </summary>
    public MassnahmePageViewModel Massnahme
    {
      get { return _Massnahme; }
      set
      {
        _Massnahme = value;
        MakeMuster = true;
        TeilnehmerAnzahl = 1;
        RaisePropertyChanged(nameof(Massnahmen));
      }
    }

    /// <summary>
    /// Controls whether the select-all checkbox is visible; it is shown only on the pages that copy
    /// existing participants.
    /// </summary>
    public Visibility SelectAllTnVisibility
    {
      get => GetValue<Visibility>(nameof(SelectAllTnVisibility));
      private set => SetValue<Visibility>(value, nameof(SelectAllTnVisibility));
    }
    #endregion

    #region berechnete Eigenschaften
    /// <summary>
    /// Bound to the grid; it is only changed on the UI thread, directly or through the dispatcher.
    /// </summary>
    public ObservableCollection<NewTnViewModel> Teilnehmer { get; } = new ObservableCollection<NewTnViewModel>();

    /// <summary>
    /// Reading the count returns the list size. Setting it adds random candidates at the end or
    /// removes candidates from the end until the list has the requested size.
    /// </summary>
    public int TeilnehmerAnzahl
    {
      get => Teilnehmer.Count;
      set
      {

        MassnahmeViewModel? MassnahmeViewModel = Massnahme.GetMassnahme();
        // Growing the list needs a measure number, because each customer number is derived from
        // it.
        if (Teilnehmer.Count < value)
        {
          if(MassnahmeViewModel.SimNr < 0)
          { // ggf. erst eine Nummer für die Maßnahme zuweisen
            // NextSimNr is shared by all measures and increased atomically, and the result is
            // reduced to three digits. For example, counter 1042 gives SimNr 42.
            MassnahmeViewModel.SimNr = Interlocked.Increment(ref MassnahmeViewModel.NextSimNr) % 1000;
            // When a customer number that is already in use starts with these three digits, the
            // search moves on to the next number. It stops at the first free number or after one
            // full lap of all 1000 numbers.
            if (MassnahmeViewModel.UsedSimNr.Any(n => n.StartsWith(MassnahmeViewModel.SimNr.ToString("000"))))
            {
              var start = MassnahmeViewModel.SimNr;
              do
              {
                MassnahmeViewModel.SimNr = Interlocked.Increment(ref MassnahmeViewModel.NextSimNr) % 1000;
                if (MassnahmeViewModel.SimNr == start)
                  break;
              }
              while (MassnahmeViewModel.UsedSimNr.Any(n => n.StartsWith(MassnahmeViewModel.SimNr.ToString("000"))));
            }
          }
          // With SimNr 42, generated customer numbers start with "999X042". This prefix is used to
          // count the candidates that already carry this measure's numbers.
          string? NrStart = "999X" + (MassnahmeViewModel.SimNr % 1000).ToString("000");
          int FrauenAnzahl = Teilnehmer.Count(Tn => Tn.Geschlecht == Geschlecht.weiblich);
          int MännerAnzahl = Teilnehmer.Count(Tn => Tn.Geschlecht == Geschlecht.männlich);
          int DiversAnzahl = Teilnehmer.Count(Tn => Tn.Geschlecht == Geschlecht.divers);
          // Worked example: SimNr 42 with two matching candidates gives 42*1000+2+1 = 42003. The
          // modulo keeps the value within six digits.
          int NeueNr = ((MassnahmeViewModel.SimNr % 1000) * 1000 + Teilnehmer.Count(t => t.KundenNr.StartsWith(NrStart)) + 1) % 1000000;
          while (Teilnehmer.Count < value)
          {
            string? KundenNr = Massnahme.NewKundenNr(ref NeueNr);
            AdresseHelper.GetRandomCity(out string? Ort, out string? Plz);
            // About one in 20 generated candidates gets a post-office box.
            bool Postfach = Rnd.Next(20) < 1;
            // The Id is the negated running number, so generated candidates have non-positive ids;
            // ClearTn relies on this. AllgemeinerTn is never set for Verfahrenszweig "11" or "12".
            // For "02" it needs a type starting with "W", "AusbBBW" or "UB", and "UB" passes only
            // one time in ten. For "00" it is excluded for "BvBReha". The final draw passes 19
            // times in 20. Four of the six goal entries are the same, so that goal is chosen two
            // times in three.
            NewTnViewModel? vm = new NewTnViewModel
            {
              Id = -NeueNr,
              LfdNr = Teilnehmer.Count + 1,
              KundenNr = KundenNr,
              Geburtsdatum = GetRandomGeburtstag(),
              AllgemeinerTn = MassnahmeViewModel.Verfahrenszweig != "11" && MassnahmeViewModel.Verfahrenszweig != "12"
                && (MassnahmeViewModel.Verfahrenszweig != "02" || MassnahmeViewModel.Typ.StartsWith("W") || MassnahmeViewModel.Typ == "AusbBBW" || MassnahmeViewModel.Typ == "UB")
                && (MassnahmeViewModel.Verfahrenszweig != "02" || MassnahmeViewModel.Typ != "UB" || Rnd.Next(10) <= 0)
                && (MassnahmeViewModel.Verfahrenszweig != "00" || MassnahmeViewModel.Typ != "BvBReha")
                && Rnd.Next(20) >= 1,
              Ort = Ort,
              Plz = Plz,
              Postfach = Postfach,
              PostfachNr = (Rnd.Next(999999) + 1).ToString("## ## #0").Trim(),
              Strasse = AdresseHelper.GetRandomStreet(),
              Hausnummer = AdresseHelper.GetRandomHouseNr(),
              Zusatz = AdresseHelper.GetRandomZusatz(),
              Telefon = Rnd.Next(5) > 0 ? AdresseHelper.GetRandomTelNumber() : null,
              Fax = Rnd.Next(20) == 0 ? AdresseHelper.GetRandomTelNumber() : null,
              Mobil = Rnd.Next(3) > 0 ? AdresseHelper.GetRandomMobilNumber() : null,
              Ziel = new[] { "Aufnahme einer Ausbildung", "Aufnahme einer Ausbildung", "Aufnahme einer Ausbildung", "Aufnahme einer Ausbildung", "Integration in Arbeit", "Unterbringung in Arbeit" }[Rnd.Next(6)],
              SelectTn = true,
              CoSachId = Guid.NewGuid()
            };
            // The local gender counters start from the existing candidates and are carried
            // forward, so each new name keeps the chosen distribution.
            SetTnName(vm, ref FrauenAnzahl, ref MännerAnzahl, ref DiversAnzahl);
            // The e-mail is built after the name so it can use the name; about two candidates in
            // three get one.
            vm.Email = Rnd.Next(3) > 0 ? AdresseHelper.GetRandomEmail(vm.Vorname, vm.Nachname) : null;
            Teilnehmer.Add(vm);
            // The running number moves on for each candidate, so the next customer number and
            // negative Id differ.
            NeueNr++;
          }
        }
        else
        {
          // Removing always happens at index value, which is the first index beyond the target
          // size. The number of each removed candidate is released for reuse.
          while (Teilnehmer.Count > value)
          {
            MassnahmeViewModel.UsedSimNr.Remove(Teilnehmer[value].KundenNr.Substring(4,6));
            Teilnehmer.RemoveAt(value);
          }
        }
        RaisePropertiesChanged(nameof(TeilnehmerAnzahl), nameof(HatTeilnehmer));
      }
    }

    /// <summary>
    /// Tri-state value for the header checkbox: false when none is ticked (also for an empty list),
    /// null for a mixed list, true when all are ticked. A null assignment clears all ticks.
    /// </summary>
    public bool? SelectAllTn
    {
      get
      {
        if (Teilnehmer == null)
          return null;
        if (!Teilnehmer.Any(tn => tn.SelectTn))
          return false;
        if (!Teilnehmer.All(tn => tn.SelectTn))
          return null;
        return true;
      }
      set
      {
        foreach (NewTnViewModel? tn in Teilnehmer)
          tn.SelectTn = value ?? false;
      }
    }

    /// <summary>
    /// Stores the flag and rewrites existing surnames. The prefix check ignores case, and the
    /// stripped length 7 equals the length of "Muster-". Birth names are not touched.
    /// </summary>
    public bool MakeMuster
    {
      get => GetValue<bool>(nameof(MakeMuster));
      set
      {
        SetValue<bool>(value, nameof(MakeMuster));
        foreach (NewTnViewModel? tn in Teilnehmer)
        { // sicherstellen, dass der Nachname dem gewünschten Format entspricht
          if (value && !tn.Nachname.ToLower().StartsWith("muster-"))
            tn.Nachname = "Muster-" + tn.Nachname;
          else if (!value && tn.Nachname.ToLower().StartsWith("muster-"))
            tn.Nachname = tn.Nachname.Substring(7);
        }
      }
    }
    #endregion
    #endregion

    #region methods
    /// <summary>
    /// Returns a day in the calendar year lying 17 to 46 years before the current year. The date is
    /// moved to the first of the month, then to January plus 0 to 11 months, then forward by 0 to
    /// days-in-month minus 1. For example, offsets of 0 years, 2 months and 0 days give the first
    /// of March seventeen years back.
    /// </summary>
    public static DateTime GetRandomGeburtstag()
    {
      DateTime dtn = DateTime.Today.AddYears(-17 - Rnd.Next(30));
      dtn = dtn.AddDays(1 - DateTime.Today.Day);
      dtn = dtn.AddMonths(1 - DateTime.Today.Month + Rnd.Next(12));
      return dtn.AddDays(Rnd.Next(DateTime.DaysInMonth(dtn.Year, dtn.Month)));
    }

    /// <summary>
    /// Shows the wait cursor while the wizard prepares itself; it is reset on the selection page.
    /// </summary>
    public CreateTnWizard(MassnahmePageViewModel massnahme)
    {
      Mouse.OverrideCursor = Cursors.Wait;
      InitializeComponent();
      Massnahme = massnahme;
    }

    /// <summary>
    /// Releases the numbers of generated candidates, which are the ones with a non-positive id and
    /// a ten-character customer number, before emptying the list. The six characters after the
    /// fourth are released. The selection properties are then refreshed.
    /// </summary>
    public void ClearTn()
    {
      using (Log.Tracer())
      {
        foreach (NewTnViewModel? tn in Teilnehmer.Where(tn => tn.Id <= 0 && (tn.KundenNr?.Length ?? 0) == 10))
          MassnahmeViewModel.UsedSimNr.Remove(tn.KundenNr.Substring(4, 6));
        Teilnehmer.Clear();
        RaisePropertiesChanged(nameof(TnSelected), nameof(SelectAllTn));
      }
    }

    /// <summary>
    /// Loads copyable participants for a measure, or for the whole client when the parameter is not
    /// a Guid. Each page of results is added to the list as soon as it is built.
    /// </summary>
    protected override async Task OnLoadingAsync(object? parameter, CancellationToken CancellationToken)
    {
      Guid? coSachId = parameter as Guid?;
      using (Log.Tracer(coSachId, CancellationToken))
      {
        if (CancellationToken.IsCancellationRequested)
          return;
        // The list is bound to the UI, so it is cleared through the dispatcher before the new
        // results arrive.
        await Application.Current.Dispatcher.BeginInvoke(new Action(ClearTn));
        Random? rng = new Random();
        // Ids of participants the target measure already has; these are skipped so nobody is added
        // twice.
        int[]? TnIDs = _Massnahme.Teilnehmer.Select(tn => tn.Id).ToArray();
        using (QlDataContext? Context = EmawSimModule.LoginService.GetNewDatabaseContext("Hole Teilnehmer"))
        {
          bool goOn = true;
          int Skip = 0;
          int Take = 100;
          // Each pass reads one page of participation records. Cancellation is checked before each
          // page.
          while (goOn && CancellationToken.IsCancellationRequested == false)
          {
            // Only records that are not deleted are read, and their order and participant must not
            // be deleted either. The order must belong to the logged-in client. With a coSachId,
            // the order must also carry a live number of the measure with that CoSachID. Sorting
            // by ID keeps Skip/Take paging stable.
            var auf = ((from tv in Context.Teilnahmeverlauf.OfType<Teilnahmeverlauf>()
                  where tv.TechDaten.Geloescht == false
                     && tv.AuftragID != null && tv.Auftrag.TechDaten.Geloescht == false && tv.Auftrag.MandantenID == EmawSimModule.LoginUser.ClientId
                     && (coSachId == null || tv.Auftrag.EmawNummern.Any(nr => nr.TechDaten.Geloescht == false && nr.Massnahme.CoSachID != null && nr.Massnahme.CoSachID.Value == coSachId))
                     && tv.Teilnehmer.TechDaten.Geloescht == false
                   orderby tv.ID
                   select new {
                    tv.ID,
                    tv.TeilnehmerID,
                    tv.Teilnehmer.Name,
                    tv.Teilnehmer.Geburtsname,
                    tv.Teilnehmer.Geburtsdatum,
                    (tv.Teilnehmer as Priletra.life.data.EntityClasses.Teilnehmer).Zusatzinfos.RehaFall,
                    (tv.Teilnehmer as Priletra.life.data.EntityClasses.Teilnehmer).Zusatzinfos.Rechtskreis,
                    tv.Teilnehmer.Infos.SVNr,
                    tv.Teilnehmer.Geschlecht,
                    tv.Massnahmeziele.Ziel,
                    tv.Maßnahmedaten.AghFahrkosten,
                    tv.Maßnahmedaten.AghBetragMAE
                  })
                .Skip(Skip)
                .Take(Take))
                .ToArray();
            // Copies the anonymous rows into named tuples. TeilnehmerID.Value assumes that every
            // record has a participant id.
            var Tn = auf.Select(tv => (
                Id: tv.ID,
                TeilnehmerId: tv.TeilnehmerID.Value,
                Name: tv.Name,
                Geburtsname: tv.Geburtsname,
                Geburtsdatum: tv.Geburtsdatum,
                RehaFall: tv.RehaFall,
                Rechtskreis: tv.Rechtskreis,
                SvNummer: tv.SVNr,
                Geschlecht: tv.Geschlecht,
                Ziel: tv.Ziel,
                AghFahrkosten: tv.AghFahrkosten,
                AghMae: tv.AghBetragMAE
              ))
              .ToArray();
            int[]? PsIDs = Tn.Select(tn => tn.TeilnehmerId).ToArray();
            int[]? TvIDs = Tn.Select(tn => tn.Id).ToArray();
            // Main address per person, keyed by person id; when a person has several, the first
            // one is used.
            Dictionary<int, (AdressenType Adresse, KommunikationType Kommunikation)>? LoadAdressen = (from a in Context.AdressenBase.OfType<PersonenAdressen>()
                  where a.TechDaten.Geloescht == false
                     && a.IstHauptanschrift == true
                     && PsIDs.Contains(a.PersonID)
                   select new
                   {
                     a.PersonID,
                     a.Anschrift,
                     a.Kommunikation
                   })
                  .GroupBy(r => r.PersonID)
                  .Select(e => e.FirstOrDefault())
                  .ToDictionary(r => r.PersonID, r => (r.Anschrift, r.Kommunikation));
            // Latest Agh program per participation record: rows are sorted by year and then month,
            // newest first, and the first entry of each group is taken.
            Dictionary<int, string>? LoadAghProgram = (from a in Context.AghAbrechnungenTn.OfType<AghAbrechnungenTn>()
                   where a.TechDaten.Geloescht == false
                      && a.Abrechnung.TechDaten.Geloescht == false
                      && TvIDs.Contains(a.TeilnahmeverlaufID)
                    select new
                    {
                      a.TeilnahmeverlaufID,
                      a.Programm,
                      a.Abrechnung.Jahr,
                      a.Abrechnung.Monat
                    })
                    .OrderByDescending(a => a.Jahr)
                    .ThenByDescending(a => a.Monat)
                    .GroupBy(a => a.TeilnahmeverlaufID)
                    .ToDictionary(a => a.Key, a => a.FirstOrDefault().Programm);
            // Weekly hours per participation record from working-time rows valid now. A missing
            // start or end counts as open. The first row of each group is used.
            Dictionary<int, double?>? LoadAghWochenzeiten = (from a in Context.Arbeitszeiten.OfType<Arbeitszeiten>()
                    where a.TechDaten.Geloescht == false
                       && (a.Gültigkeitszeitraum.Von == (DateTime?)null || a.Gültigkeitszeitraum.Von <= DateTime.Now)
                       && (a.Gültigkeitszeitraum.Bis == (DateTime?)null || a.Gültigkeitszeitraum.Bis > DateTime.Now)
                       && a.TeilnahmeverlaufID != (int?)null
                       && TvIDs.Contains(a.TeilnahmeverlaufID.Value)
                     select new
                     {
                       TeilnahmeverlaufID = a.TeilnahmeverlaufID.Value,
                       a.Wochenstunden
                     })
                    .GroupBy(a => a.TeilnahmeverlaufID)
                    .ToDictionary(a => a.Key, a => a.FirstOrDefault().Wochenstunden);
            int BaNrArt = 1;
            // Reference numbers of the kind BaNrArt, one per person. They become the customer
            // number of copied candidates.
            Dictionary<int, string>? LoadRefNr = (from r in Context.Referenznummern.OfType<Referenznummern>()
                      where r.Art.EnumID == BaNrArt
                         && r.PersonID != null
                         && PsIDs.Contains(r.Person.ID)
                       select new
                       {
                         r.PersonID,
                         r.Wert
                       })
                 .GroupBy(r => r.PersonID)
                 .Select(r => r.FirstOrDefault())
                 .ToDictionary(r => r.PersonID.Value, r => r.Wert);
            // Joins each record with the lookups. A missing entry yields null, so later steps can
            // fall back to random or default values.
            LoadTnData[]? TnDaten = Tn.Select(tn =>
              {
                bool HatAdresse = LoadAdressen.TryGetValue(tn.TeilnehmerId, out var Anschrift);
                return new LoadTnData
                {
                  Name = tn.Name,
                  Geburtsname = tn.Geburtsname,
                  Geburtsdatum = tn.Geburtsdatum,
                  Adresse = HatAdresse ? Anschrift.Adresse : null,
                  Kommunikation = HatAdresse ? Anschrift.Kommunikation : null,
                  Reha = tn.RehaFall,
                  Rechtskreis = tn.Rechtskreis,
                  SvNummer = tn.SvNummer,
                  Geschlecht = tn.Geschlecht,
                  TeilnehmerId = tn.TeilnehmerId,
                  Ziel = tn.Ziel,
                  BaNr = LoadRefNr.TryGetValue(tn.TeilnehmerId, out string? BaNr) ? BaNr : null,
                  LastAgh = new LoadLastAghData
                  {
                    AghProgramm = LoadAghProgram.TryGetValue(tn.Id, out string? Programm) ? Programm : null,
                    AghWochenstunden = LoadAghWochenzeiten.TryGetValue(tn.Id, out double? Stunden) ? Stunden : null,
                    AghFahrkosten = tn.AghFahrkosten,
                    AghMae = tn.AghMae
                  }
                };
              })
              .ToArray();
            // Builds unselected candidates from the loaded data; participants already in the
            // target measure are filtered out.
            NewTnViewModel[]? teilnehmer = TnDaten.Where(tn => TnIDs.Contains(tn.TeilnehmerId) == false)
              .Select(tn => {
                NameType? Name = tn.Name;
                AdressenType? Adresse = tn.Adresse;
                KommunikationType? Kommunikation = tn.Kommunikation;
                string? Rechtskreis = tn.Rechtskreis?.ToUpper() ?? string.Empty;
                // Treated as a post-office box when there is no street but a box number; the house
                // number is then left empty.
                bool PostfachNr = string.IsNullOrWhiteSpace(Adresse?.Strasse) && !string.IsNullOrWhiteSpace(Adresse?.Postfach);
                AdresseHelper.GetRandomCity(out string Ort, out string PLZ);
                // Gender comes from the data, or else from the salutation ("Herr", "Frau"), or
                // else divers. Missing address parts are filled with random values. The
                // Rechtskreis check looks for "SGBIII" before "SGBII", because "SGBIII" also
                // contains "SGBII" and would otherwise map to SGBII. The change callback keeps the
                // select-all state current.
                NewTnViewModel? t = new NewTnViewModel
                {
                  Id = tn.TeilnehmerId,
                  Geburtsname = tn.Geburtsname,
                  Nachname = Name.Nachname,
                  Vorname = Name.Vorname,
                  Geschlecht = (Geschlecht?)tn.Geschlecht ?? (Name.Anrede == "Herr" ? Geschlecht.männlich :
                      Name.Anrede == "Frau" ? Geschlecht.weiblich : Geschlecht.divers),
                  Email = Kommunikation?.EMail1 ?? Kommunikation?.EMail2,
                  Geburtsdatum = tn.Geburtsdatum ?? GetRandomGeburtstag(),
                  KundenNr = tn.BaNr ?? "",
                  AllgemeinerTn = tn.Reha == null ? true : !tn.Reha.Value,
                  Ort = Adresse?.Ort ?? Ort,
                  Plz = Adresse?.Plz ?? PLZ,
                  Postfach = PostfachNr,
                  PostfachNr = Adresse?.Postfach ?? (rng.Next(999999) + 1).ToString("## ## #0").Trim(),
                  Strasse = Adresse?.Straße ?? AdresseHelper.GetRandomStreet(),
                  Hausnummer = !PostfachNr ? Adresse?.HausNr ?? AdresseHelper.GetRandomHouseNr() : null,
                  Zusatz = Adresse?.Zustellzusatz ?? AdresseHelper.GetRandomZusatz(),
                  Telefon = Kommunikation?.Telefon1 ?? Kommunikation?.Telefon2,
                  Mobil = Kommunikation?.Mobil1 ?? Kommunikation?.Mobil2,
                  Fax = Kommunikation?.Telefax,
                  Rechtskreis = Rechtskreis.Contains("SGBIII") || Rechtskreis.Contains("SGB III") ? Enumerationen.Rechtskreis.SGBIII :
                    Rechtskreis.Contains("SGBII") || Rechtskreis.Contains("SGB II") ? Enumerationen.Rechtskreis.SGBII :
                    (Enumerationen.Rechtskreis?)null,
                  SvNummer = tn.SvNummer,
                  SelectTn = false,
                  SelectTnChanged = () => RaisePropertiesChanged(nameof(TnSelected), nameof(SelectAllTn)),
                  Ziel = tn.Ziel,
                  AghWochenstunden = (decimal?)tn.LastAgh?.AghWochenstunden,
                  AghFahrkosten = tn.LastAgh?.AghFahrkosten,
                  AghProgramm = tn.LastAgh?.AghProgramm,
                  AghMae = tn.LastAgh?.AghMae
                };
                return t;
              })
              .ToArray();
            // The results of one page are added on the UI thread.
            await Application.Current.Dispatcher.BeginInvoke(() => Teilnehmer.AddRange(teilnehmer));
            // A full page means more rows may follow. Skip then moves past the rows already read.
            goOn = auf.Length == Take;
            Skip = Skip + auf.Length;
            // Page sizes grow 100, 200, 400, 800, 1600, 3200 and then stay at 3200.
            if (Take < 2000)
              Take = 2 * Take;
          }
        }
      }
    }

    /// <summary>
    /// Prepares the list for the chosen page: loads client participants, loads source-measure
    /// participants, generates random participants, or stops loading on the selection page.
    /// </summary>
    protected override void OnPageChanged(WizardPage oldPage, ref WizardPage newPage)
    {
      if (newPage.Page is Pages page)
      {
        switch (page)
        {
          case Pages.MandantTn:
            ShowSelectAllTn(true);
            StartLoadMandant();
            break;
          case Pages.MassnahmeTn:
            ShowSelectAllTn(true);
            // The measure list is built once and excludes the target measure, so it cannot copy
            // from itself.
            if (Massnahmen == null)
            {
              Massnahmen = BelveNor.EmawSim.ViewModels.MassnahmenPanelViewModel.Instance.QlMassnahmen.Except(new[] { Massnahme.GetMassnahme() }).ToArray();
            }
            // The first time, setting the source starts the load through its setter. When a source
            // is already set, the load is started here directly.
            if (SourceMassnahme == null)
            {
              SourceMassnahme = Massnahmen?.FirstOrDefault();
            }
            else if (SourceMassnahme.Massnahme?.CoSachID != null)
              StartLoad(SourceMassnahme.Massnahme.CoSachID.Value);
            break;
          case Pages.RandomTn:
            ShowSelectAllTn(false);
            ClearTn();
            // ClearTn has just emptied the list, so the count reads 0 and this always asks for
            // exactly one random candidate.
            TeilnehmerAnzahl = TeilnehmerAnzahl <= 0 ? 1 : TeilnehmerAnzahl;
            break;
          case Pages.SelectionPage:
            ShowSelectAllTn(false);
            // Resets the wait cursor set in the constructor.
            Mouse.OverrideCursor = null;
            StopLoading();
            break;
        }
      }
    }

    /// <summary>
    /// Refreshes the header checkbox once all pages are added.
    /// </summary>
    protected override void OnLoadCompleted(object parameter, CancellationToken cancellationToken)
    {
      RaisePropertyChanged(nameof(SelectAllTn));
    }

    /// <summary>
    /// Removes all candidates. If the measure still has no participants and the shared counter
    /// still equals this measure's number, the counter is stepped back and SimNr is set to -1, so
    /// the next use draws the number again.
    /// </summary>
    protected override bool OnCancel()
    {
      using (ITracer Tracer = Log.Tracer())
      {
        ClearTn();
        if(Massnahme.Teilnehmer.Any() == false)
        { // die neu angelegte Maßnahme ist leer -> also Editor ohne Änderung verlassen
          MassnahmeViewModel? MassnahmeView = Massnahme.GetMassnahme();
          if (Interlocked.CompareExchange(ref MassnahmeViewModel.NextSimNr, MassnahmeView.SimNr - 1, MassnahmeView.SimNr) == MassnahmeView.SimNr)
            MassnahmeView.SimNr = -1;
        }
        return Tracer.SetResult(true);
      }
    }

    /// <summary>
    /// Creates a participant for each ticked candidate and adds it to the target measure.
    /// Participation data is attached as described below.
    /// </summary>
    protected override bool OnFinish()
    {
      using (ITracer Tracer = Log.Tracer())
      {
        MassnahmeViewModel? MassnahmeBase = Massnahme.GetMassnahme();
        string? EmawNr = $"{MassnahmeBase.Massnahme.Bezeichnung} {MassnahmeBase.Massnahme.Massnahmenummer.ToStringExtended()} VZ: {MassnahmeBase.Verfahrenszweig}";
        // Default MAE and hours are drawn once and shared by all candidates that have no values of
        // their own.
        decimal DefaultMAE = TeilnehmerViewModel.Random_AGHMae();
        decimal DefaultStunden = TeilnehmerViewModel.Random_AGHStunden();
        // Running number for candidates without a customer number; NewKundenNr takes it by
        // reference.
        int NeueNr = -1;
        foreach (NewTnViewModel? tn in Teilnehmer.Where(x => x.SelectTn))
        {
          TeilnehmerViewModel? Teilnehmer = new TeilnehmerViewModel(Massnahme)
          {
            Id = tn.Id,
            Geburtsname = tn.Geburtsname,
            Nachname = tn.Nachname,
            Vorname = tn.Vorname,
            Geschlecht = tn.Geschlecht,
            Geburtsdatum = tn.Geburtsdatum,
            AllgemeinerTeilnehmer = tn.AllgemeinerTn,
            KundenNr = string.IsNullOrWhiteSpace(tn.KundenNr) ? _Massnahme.NewKundenNr(ref NeueNr) : tn.KundenNr,
            Ort = tn.Ort,
            Plz = tn.Plz,
            Postfach = tn.Postfach,
            PostfachNr = tn.PostfachNr,
            Strasse = tn.Strasse,
            Hausnummer = tn.Hausnummer,
            Telefon = tn.Telefon,
            Fax = tn.Fax,
            Mobil = tn.Mobil,
            Email = tn.Email,
            SvNummer = tn.SvNummer,
            Rechtskreis = tn.Rechtskreis
          };
          // The participation data is created for the measure's label, built from description,
          // number and Verfahrenszweig. Missing Agh values keep the defaults.
          EmawTeilnahmeViewModel aghDaten = Teilnehmer.NewEmawDaten(EmawNr);
          aghDaten.NewDaten = false; // keine Änderung der Maßnahme erlaubt
          aghDaten.Ziel = tn.Ziel;
          aghDaten.AghWochenstunden = tn.AghWochenstunden ?? DefaultStunden;
          aghDaten.AghFahrkosten = tn.AghFahrkosten ?? aghDaten.AghFahrkosten;
          aghDaten.AghProgramm = String.IsNullOrWhiteSpace(tn.AghProgramm) ? aghDaten.AghProgramm : tn.AghProgramm;
          aghDaten.AghMae = tn.AghMae ?? DefaultMAE;
          // Start is the later of measure start and current day. End is the measure end when the
          // measure starts today or later, or started at most 14 days ago; otherwise it is three
          // years after the current day. For example, a start 10 days back keeps the end, but 30
          // days back gives three years. A null start keeps a null start and gives the three-year
          // end.
          aghDaten.Zeitraum = new Priletra.life.data.ValueTypeClasses.ZeitraumType(MassnahmeBase.Von < _Massnahme.CurrentDay ? _Massnahme.CurrentDay : MassnahmeBase.Von
            , MassnahmeBase.Von >= _Massnahme.CurrentDay || (MassnahmeBase.Von != null && (_Massnahme.CurrentDay - MassnahmeBase.Von.Value).TotalDays <= 14d) ? MassnahmeBase.Bis : _Massnahme.CurrentDay.AddYears(3)
            );
          Teilnehmer.Daten = new ObservableCollection<EmawTeilnahmeViewModel>(new[] { aghDaten });
          Massnahme.Teilnehmer.Add(Teilnehmer);
        }
        return Tracer.SetResult(true);
      }
    }
    #endregion

    /// <summary>
    /// Redraws every candidate's name and gender in list order, with counters starting at zero, so
    /// the new distribution applies to the whole list.
    /// </summary>
    private void ChangeGeschlecht()
    {
      using (Log.Tracer())
      {
        int FrauenAnzahl = 0;
        int MännerAnzahl = 0;
        int DiversAnzahl = 0;
        foreach (NewTnViewModel Tn in Teilnehmer)
        {
          SetTnName(Tn, ref FrauenAnzahl, ref MännerAnzahl, ref DiversAnzahl);
        }
      }
    }

    private void StartLoadMandant()
    {
      using (Log.Tracer())
      {
        StartLoading(null);
      }
    }

    private void StartLoad(Guid coSachId)
    {
      using (Log.Tracer(coSachId))
      {
        StartLoading(coSachId);
      }
    }

    /// <summary>
    /// Also refreshes the select-all value, because the checkbox becomes visible with it.
    /// </summary>
    private void ShowSelectAllTn(bool show)
    {
      SelectAllTnVisibility = show ? Visibility.Visible : Visibility.Collapsed;
      RaisePropertyChanged(nameof(SelectAllTn));
    }

    /// <summary>
    /// Draws a first name and surname and derives the gender from the first name. It then updates
    /// the counter for that gender. With the exact-quota setting, names are redrawn until the
    /// gender fits. The only-men and only-women settings redraw until the gender matches. Any other
    /// setting accepts the first draw.
    /// </summary>
    private void SetTnName(NewTnViewModel Tn, ref int FrauenAnzahl, ref int MännerAnzahl, ref int DiversAnzahl)
    {
      using (Log.Tracer(Tn, FrauenAnzahl, MännerAnzahl, DiversAnzahl))
      {
        Geschlecht Gender = default(Geschlecht);
        string? Vorname;
        string? Nachname;
        if (Geschlechtsverteilung == Enumerationen.Geschlechtsverteilung.PrüfungsquotenGenauErfüllen)
        {
          do
          {
            NameHelper.GetRandomName(out Vorname, out Nachname);
            Gender = NameHelper.NameToGender(Vorname);
            // A gender is accepted while it stays less than two ahead of the other. For example,
            // with 3 men and 1 woman a man is rejected (3 < 3 fails) and a woman is accepted.
            if (Gender == Geschlecht.männlich && MännerAnzahl < FrauenAnzahl + 2)
              break;
            if (Gender == Geschlecht.weiblich && FrauenAnzahl < MännerAnzahl + 2)
              break;
            // Divers is allowed up to one per ten men and women plus one. For example, with 4 men
            // and women together the limit is 4/10+1 = 1.
            if (Gender == Geschlecht.divers && DiversAnzahl < (MännerAnzahl + FrauenAnzahl) / 10 + 1)
              break;
            // When men and women differ by more than one, a rejected divers draw has a
            // one-in-three chance of being counted as the smaller gender while keeping the drawn
            // name.
            if (Gender == Geschlecht.divers && Math.Abs(FrauenAnzahl - MännerAnzahl) > 1 && Rnd.Next(3) < 1)
            {
              Gender = FrauenAnzahl > MännerAnzahl ? Geschlecht.männlich : Geschlecht.weiblich;
              break;
            }
          }
          while (true);
        }
        else if (Geschlechtsverteilung == Enumerationen.Geschlechtsverteilung.NurMänner)
        {
          do
          {
            NameHelper.GetRandomName(out Vorname, out Nachname);
            Gender = NameHelper.NameToGender(Vorname);
          } while (Gender != Geschlecht.männlich);
        }
        else if (Geschlechtsverteilung == Enumerationen.Geschlechtsverteilung.NurFrauen)
        {
          do
          {
            NameHelper.GetRandomName(out Vorname, out Nachname);
            Gender = NameHelper.NameToGender(Vorname);
          } while (Gender != Geschlecht.weiblich);
        }
        else
        {
          NameHelper.GetRandomName(out Vorname, out Nachname);
          Gender = NameHelper.NameToGender(Vorname);
        }
        Tn.Vorname = Vorname;
        Tn.Nachname = MakeMuster ? "Muster-" + Nachname : Nachname;
        // The birth name is empty with chance 9/16 and equal to the surname (including any prefix)
        // with chance 3/16. With chance 4/16 it is a different random surname, which also gets the
        // prefix when MakeMuster is set.
        Tn.Geburtsname = (Rnd.Next(4) > 0) ? (Rnd.Next(4) > 0) ? null : Tn.Nachname 
          : (MakeMuster) ? "Muster-" + NameHelper.GetRandomNachname() : NameHelper.GetRandomNachname();
        Tn.Geschlecht = Gender;
        // The counters are passed by reference, so the caller's next draw sees this candidate.
        if (Gender == Geschlecht.männlich)
          MännerAnzahl = MännerAnzahl + 1;
        else if (Gender == Geschlecht.weiblich)
          FrauenAnzahl = FrauenAnzahl + 1;
        else
          DiversAnzahl = DiversAnzahl + 1;
      }
    }
  }
}
