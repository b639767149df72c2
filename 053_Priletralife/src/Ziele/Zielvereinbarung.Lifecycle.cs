/*
 * A goal agreement view model: it holds the rows of one agreement, saves and loads them, names
 * competence sections, tracks linked deadlines and takes part in entry linking. The constructor
 * stores the ids, wraps the deletion flag in an atomic database value and loads the settings,
 * giving them a default name if the name is blank. Saves and loads go through the three row
 * collections in a fixed order. After each save the task sub-items are copied into LoadAufgaben.
 * Selecting the agreement schedules a deadline check every minute, and deselecting it or
 * finalizing the object removes that check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Threading;
using Raldero.Enums;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.Fristen;
using Priletra.life.Managers;
using Priletra.life.Managers.Data.AtomicDBValues;
using Enums = Raldero.Types.Enums;

namespace Priletra.life.Ziele
{
  public partial class Zielvereinbarung : Raldero.Components.UI.ViewModelBase, IZuordnungableItem
  {
    /// <summary>
    /// Compared with BvB_Reha in SaveAsync and SaveSync to decide whether tasks are read from task
    /// table rows or from competence rows. While it holds Unbekannt, both saves take the
    /// competence-row branch.
    /// </summary>
    private Auftragstyp _Maßnahme = Auftragstyp.Unbekannt;

    string EinschätzungHeader = "";

    string FörderbedarfHeader = "";

    ObservableCollection<ZvRowBase> ZielvereinbarungErgebnisFields = new();

    /// <summary>
    /// Rows shown before the competences. SaveAsync, SaveSync, LoadAsync and LoadSync handle this
    /// collection first, then KompetenzenFields, then AfterZielvereinbarungFields.
    /// </summary>
    public ObservableCollection<ZvRowBase> ZielvereinbarungFields { get; } = new();

    public ObservableCollection<ZvRowBase> KompetenzenFields { get; } = new();

    public ObservableCollection<ZvRowBase> AfterZielvereinbarungFields { get; } = new();

    internal Zielvereinbarung(ZieleKompetenzenPage Page,
                            ZieleKompetenzenPageViewModel PageViewModel,
                            int ZvId,
                            int TvId,
                            int AuftragId,
                            int? LuvTyp,
                            bool Geloescht,
                            IEnumerable<KompetenzPrintModel> Kompetenzen,
                            AufgabenLoadObject[] Aufgaben, 
                            string Settings,
                            int? InitialAbschnittId = null )
    {
      this.Page = Page;
      _pageViewModel = PageViewModel;

      ID = ZvId;
      TvID = TvId;
      this.AuftragId = AuftragId;
      // A null type from the caller falls back to Zwischenbericht, and any other int is cast
      // straight to the enum.
      this.LuvTyp = (LuvTypen?)LuvTyp ?? LuvTypen.Zwischenbericht;
      this.Kompetenzen = Kompetenzen;
      this.LoadAufgaben = Aufgaben;

      // Wraps the TechDatenGeloescht column of this agreement's record. The lambdas build the
      // column text, its assignment from a value and a condition that is always true.
      ZVGeloeschtValue = AtomicDBValue<object>.CreateAtomicValue<int>(AtomicDBTable.Zielvereinbarungen, ID, "", x => "",
                                                                      "[TechDatenGeloescht]", x => $"[TechDatenGeloescht] = {x}", x => "1 = 1");
      // Seeds the wrapper with the flag the caller already loaded.
      ZVGeloeschtValue.InitWith(Geloescht);

      // The settings are parsed from the string passed in, and they must be loaded before the name
      // check below reads them.
      _LuvSettings = new ZvSettings(ZvId, Settings);
      _LuvSettings.Load();

      // Example: a blank name with LuvTyp Zwischenbericht becomes
      // "Zwischenbericht-Zielvereinbarung". It is saved at once so later loads see the same name.
      if (string.IsNullOrWhiteSpace(_LuvSettings.Settings.Bezeichnung))
      {
        _LuvSettings.Settings.Bezeichnung = $"{this.LuvTyp}-Zielvereinbarung";
        _LuvSettings.Save();
      }

      this.InitialAbschnittId = InitialAbschnittId;

      // The command invokes FristenCommandExecuted, which opens the dialog for a new deadline
      // linked to this agreement.
      FristenCommand = new(FristenCommandExecuted);
    }

    /// <summary>
    /// Removes the scheduled deadline check when the object is finalized, alongside the removal
    /// that deselecting does.
    /// </summary>
    ~Zielvereinbarung()
    {
      DeactivateFristenProcessing();
    }

    public ZvSettings LuvSettings
    {
      get
      {
        return _LuvSettings;
      }
    }

    /// <summary>
    /// The loaded agreement that the settings name as predecessor.
    /// </summary>
    public Zielvereinbarung Vorgänger => _pageViewModel?.Zielvereinbarungen?.FirstOrDefault(x => x.ID == LuvSettings?.Vorgänger);

    /// <summary>
    /// The agreement a new LuV text starts from: the predecessor.
    /// </summary>
    public Zielvereinbarung Template => Vorgänger;

    /// <summary>
    /// Null when the settings or their inner settings object are missing.
    /// </summary>
    public string AnstatzAnlass => LuvSettings?.Settings?.Anlass;

    /// <summary>
    /// The generated LuV text; LuVMark is set while the LuV still has to be written by hand.
    /// </summary>
    public string LuVtext { get; set; }

    public bool LuVMark { get; set; }

    /// <summary>
    /// Takes the left-side value of each competence double row that passes the filter, drops blank
    /// ones and joins the rest with line breaks. Example: values "A", "" and "B" give "A\nB".
    /// </summary>
    private string Einschätzungen(Func<ZvDoubleRow, bool> Filter)
      => string.Join("\n", KompetenzenFields.OfType<ZvDoubleRow>().Where(Filter).Select(x => x.LeftSide?.Value).Where(x => !string.IsNullOrWhiteSpace(x)));

    /// <summary>
    /// The assessments of the personal competences, of the vocational ones, and of all.
    /// </summary>
    public string CharaktereigenschaftenBez => Einschätzungen(x => x.KompetenzEnumID is Basiskompetenz.Personal or Basiskompetenz.Personale);

    public string BerufsfelderProBez => Einschätzungen(x => x.KompetenzEnumID is Basiskompetenz.Beruflich);

    public string StärkenBez => Einschätzungen(_ => true);

    /// <summary>
    /// The tasks of all competences, one a line.
    /// </summary>
    public string TLAListen => string.Join("\n", KompetenzenFields.OfType<ZvDoubleRow>().SelectMany(x => x.Aufgaben ?? []).SelectMany(x => x.SubItems)
      .Select(x => x.Value?.Aufgabe).Where(x => !string.IsNullOrWhiteSpace(x)));

    /// <summary>
    /// The texts of the agreement's content rows, one a line.
    /// </summary>
    public string Content => string.Join("\n", ZielvereinbarungFields.OfType<ZvInhaltRow>().Select(x => x.Value).Where(x => !string.IsNullOrWhiteSpace(x)));

    /// <summary>
    /// The heading from the settings, or null when no settings exist.
    /// </summary>
    public string Prefix => LuvSettings?.Überschrift;

    /// <summary>
    /// Reloads the settings of the agreement.
    /// </summary>
    public void UpdateZielv() => LuvSettings?.Load();

    /// <summary>
    /// Reloads the values of all rows of the agreement.
    /// </summary>
    public void UpdateStreams()
    {
      // Works on an array copy of all three collections in order, so a row that changes a
      // collection while loading cannot break the enumeration.
      foreach (var row in ZielvereinbarungFields.Concat(KompetenzenFields).Concat(AfterZielvereinbarungFields).ToArray())
        row.LoadSync();
    }

    /// <summary>
    /// True when the first type is one of the listed ones; with no list given it is false.
    /// </summary>
    bool IsMaßnahmetyp(Auftragstyp Masßnahmetyp, params Auftragstyp[] Maßnahmetypen) => Maßnahmetypen.Contains(Masßnahmetyp);

    /// <summary>
    /// Picks a section heading by base competence first, then by order type, and for some types
    /// also by report type. Any combination not listed falls through a break to StandardName.
    /// Example: Aufgabenverteilung with ThB_12Wochen gives "Berufliche Kenntnisse" for
    /// Abschlussbericht; for any other report type the same text gets a note that only module 2 is
    /// filled in.
    /// </summary>
    public static string GetKompetenzBezeichnung(Auftragstyp Auftragstyp, LuvTypen LuvTyp, string StandardName, Basiskompetenz Basiskompetenz)
    {

      switch (Basiskompetenz)
      {
        /// 5
        case Basiskompetenz.Aufgabenverteilung:
          // The checks run top to bottom, so each order type matches only the first branch that
          // lists it.
          if (Auftragstyp == Auftragstyp.Deu_TnIV)
          {
            return "Fachliche/fachpraktische Basiskompetenzen" +
                   "/ Ergebnis der Tätigkeit in den Werkstätten/ Dienstleistungsbereichen";
          }
          else if (Auftragstyp == Auftragstyp.Undefined ||
              Auftragstyp == Auftragstyp.Qualift_Förderlehrgang ||
              Auftragstyp == Auftragstyp.Qualift_Vorbereitung ||
              Auftragstyp == Auftragstyp.BvB_Seminar ||
              Auftragstyp == Auftragstyp.BvB_Werkstatt ||
              Auftragstyp == Auftragstyp.BvB_Schule)
          {
            return "Fachliche Basiskompetenzen/ Ergebnis der Erprobung in den Berufsfeldern";
          }
          else if (Auftragstyp == Auftragstyp.Anerkennung)
          {
            return "Praktika";
          }
          else if (Auftragstyp == Auftragstyp.ThB_Reha)
          {
            // For ThB_Reha, only the assessment report names internships and the entry into phase
            // I.
            if (LuvTyp == LuvTypen.ThB_Assessment)
              return "Praktika; berufliche Erfahrungen (nur bei Eintritt in Phase I)";
            else
              return "Berufliche Kenntnisse";
          }
          else if (Auftragstyp == Auftragstyp.Phon_Aufbaulehrgang ||
                   Auftragstyp == Auftragstyp.Phon_Ausbildung ||
                   Auftragstyp == Auftragstyp.Anschlusscoaching_IPA)
          {
            if (LuvTyp == LuvTypen.ThB_Assessment)
              return "Praktika bzw. berufliche Erfahrungen²";
            else
              return "Berufliche Kenntnisse";
          }
          else if (Auftragstyp == Auftragstyp.ThB_12Wochen || 
                   Auftragstyp == Auftragstyp.ThB_7Wochen)
          {
            if (LuvTyp == LuvTypen.Abschlussbericht)
            {
              return "Berufliche Kenntnisse";
            }
            else
            {
              return "Berufliche Kenntnisse\r\n(nur im Modul 2 auszufüllen)";
            }
          }
          else if (Auftragstyp == Auftragstyp.Ahs_Ausbildung ||
                   Auftragstyp == Auftragstyp.Ergänzendes_Coaching_Ausbildung ||
                   Auftragstyp == Auftragstyp.Ahs_Einstiegsqualifizierung)
          {
            return "fachliche Basiskompetenzen/ berufliche Kenntnisse/ Arbeitsverhalten";
          }
          else if (Auftragstyp == Auftragstyp.ASA_Umweltfaktoren)
          {
            return "Umweltfaktoren";
          }
          // Order types not handled above leave the switch and get StandardName.
          break;

        /// 8
        case Basiskompetenz.Eingliederung:
          if (Auftragstyp == Auftragstyp.ThB_Reha)
          {
            return "Berufsorientierung/ Berufswahl (nur bei Eintritt in Phase I)";
          }
          else if (Auftragstyp == Auftragstyp.Phon_Aufbaulehrgang ||
                   Auftragstyp == Auftragstyp.Phon_Ausbildung ||
                   Auftragstyp == Auftragstyp.Anschlusscoaching_IPA)
          {
            return "Berufswahl (ggf. Berufsorientierung²)";
          }
          else if (Auftragstyp == Auftragstyp.Anerkennung)
          {
            return "Berufsorientierung/ Berufswahl";
          }
          else if (Auftragstyp == Auftragstyp.ThB_12Wochen ||
                   Auftragstyp == Auftragstyp.ThB_7Wochen)
          {
            if (LuvTyp == LuvTypen.ThB_Assessment)
              return "Stand im beruflichen Entscheidungsprozess" +
                     "\r\n(nur im Modul 1 auszufüllen; Abweichungen von der durch die/den Berater/in vorgesehenen Planung sind zu begründen)";
            else
              return "Stand im beruflichen Entscheidungsprozess";
          }
          else if (Auftragstyp == Auftragstyp.Qualift_Berufsfindung)
          {
            return "Aktueller Stand im beruflichen Entscheidungsprozess" +
                   "\r\n(Abweichungen von der, durch die Beratungsfachkraft, vorgesehenen Planung sind zu begründen))";
          }
          else if (Auftragstyp == Auftragstyp.BvB_Vermittlung)
          {
            return "Aktueller Stand bei der Suche nach Ausbildung/ Umschulung/ Beschäftigung";
          }
          else if (Auftragstyp == Auftragstyp.BvB_Begleitung)
          {
            return "Aktueller Stand in der Ausbildung/ Umschulung/ Beschäftigung";
          }
          else if (Auftragstyp == Auftragstyp.ASA_Gefährdung)
          {
            // This type keeps the caller's standard name on purpose, even though it is handled
            // explicitly.
            return StandardName;
          }
          else if (Auftragstyp == Auftragstyp.Ahs_Ausbildung)
          {
            return "Verlauf der Umschulungsplatzakquise";
          }
          break;

        /// 101
        case Basiskompetenz.Suchverhalten:
          if (Auftragstyp == Auftragstyp.ThB_Reha)
          {
            return "Ausbildungsstellensuche (nur bei Eintritt in Phase I)";
          }
          else if (Auftragstyp == Auftragstyp.Phon_Aufbaulehrgang ||
                   Auftragstyp == Auftragstyp.Phon_Ausbildung ||
                   Auftragstyp == Auftragstyp.Anschlusscoaching_IPA)
          {
            return "Ausbildungsstellensuche";
          }
          break;
        // Only Anerkennung and the two ThB week types get their own text here.
        case Basiskompetenz.Stellensuche:
          if (Auftragstyp == Auftragstyp.Anerkennung)
          {
            return "Ausbildungsplatzsuche";
          }
          else if (Auftragstyp == Auftragstyp.ThB_12Wochen ||
                   Auftragstyp == Auftragstyp.ThB_7Wochen)
          {
            if (LuvTyp == LuvTypen.ThB_Assessment)
              return "Ausbildungsstellensuche" +
                     "\r\n(nur im Modul 1 auszufüllen)";
            else
              return "Ausbildungs- bzw. Arbeitsstellensuche";
          }
          break;
        /// 6
        // Umweltfaktoren
        case Basiskompetenz.Umweltfaktoren:
          // Membership in AsaTypes or ThbTypes also selects "Rahmenbedingungen". This branch is
          // tested before the two Qualift types.
          if (Auftragstyp == Auftragstyp.Anerkennung ||
              Auftragstyp == Auftragstyp.ThB_12Wochen ||
              Auftragstyp == Auftragstyp.ThB_7Wochen ||
              AsaTypes.Contains(Auftragstyp) ||
              ThbTypes.Contains(Auftragstyp))
          {
            return "Rahmenbedingungen";
          }
          else if (Auftragstyp == Auftragstyp.Qualift_Vorbereitung)
          {
            return "Betriebliche Praktika (Zeitraum, Betrieb und Beruf)";
          }
          else if (Auftragstyp == Auftragstyp.Qualift_Förderlehrgang)
          {
            return "Umweltfaktoren";
          }
          break;
      }

      // Reached for every competence not in the switch and for every break above.
      return StandardName;
    }
    
    /// <summary>
    /// Starts the save of each non-null row in all three collections. It then rebuilds LoadAufgaben
    /// right away from the rows' current in-memory task values, without waiting for the saves.
    /// </summary>
    public void SaveAsync()
    {
      foreach (var row in ZielvereinbarungFields)
      {
        row?.SaveAsync();
      }
      
      foreach (var row in KompetenzenFields)
      {
        row?.SaveAsync();
      }
      
      foreach (var row in AfterZielvereinbarungFields)
      {
        row?.SaveAsync();
      }

      // For BvB_Reha the tasks come from task table rows among the agreement fields. Each sub-item
      // becomes a load object stamped with this agreement's ID, and the performer is stored as an
      // int.
      if (_Maßnahme == Auftragstyp.BvB_Reha)
      {
        LoadAufgaben = ZielvereinbarungFields.OfType<ZvAufgabenTableRow>()
                                              .SelectMany(x => x.SubItems)
                                              .Select(x => new AufgabenLoadObject()
                                              {
                                                ID = x.ID,
                                                AlternativeID = x.AlternativeID,
                                                BasiskompetenzID = x.BasiskompetenzID,
                                                Aufgabe = x.Aufgabe,
                                                Ergebnis = x.Ergebnis,
                                                Status = x.Status,
                                                Ausfuehrender = (int)x.Ausfuehrender,
                                                ZielvereinbarungID = ID
                                              }).ToArray();
      }
      else
      {
        // Otherwise the tasks come from the competence double rows, skipping rows whose Aufgaben
        // is null.
        LoadAufgaben = KompetenzenFields.OfType<ZvDoubleRow>()
                                        .Where(x => x.Aufgaben != null)
                                        .SelectMany(x => x.Aufgaben)
                                        .SelectMany(x => x.SubItems)
                                        .Select(x => new AufgabenLoadObject()
                                        {
                                          ID = x.ID,
                                          AlternativeID = x.AlternativeID,
                                          BasiskompetenzID = x.BasiskompetenzID,
                                          Aufgabe = x.Aufgabe,
                                          Ergebnis = x.Ergebnis,
                                          Status = x.Status,
                                          Ausfuehrender = (int)x.Ausfuehrender,
                                          ZielvereinbarungID = ID
                                        }).ToArray();
      }
    }

    /// <summary>
    /// Does the same as SaveAsync, but saves each row synchronously and afterwards clears the
    /// entry-link parent cache.
    /// </summary>
    public void SaveSync()
    {
      foreach (var row in ZielvereinbarungFields)
      {
        row?.SaveSync();
      }
      
      foreach (var row in KompetenzenFields)
      {
        row?.SaveSync();
      }

      foreach (var row in AfterZielvereinbarungFields)
      {
        row?.SaveSync();
      }

      if (_Maßnahme == Auftragstyp.BvB_Reha)
      {
        LoadAufgaben = ZielvereinbarungFields.OfType<ZvAufgabenTableRow>()
                                              .SelectMany(x => x.SubItems)
                                              .Select(x => new AufgabenLoadObject()
                                              {
                                                ID = x.ID,
                                                AlternativeID = x.AlternativeID,
                                                BasiskompetenzID = x.BasiskompetenzID,
                                                Aufgabe = x.Aufgabe,
                                                Ergebnis = x.Ergebnis,
                                                Status = x.Status,
                                                Ausfuehrender = (int)x.Ausfuehrender,
                                                ZielvereinbarungID = ID
                                              }).ToArray();
      }
      else
      {
        LoadAufgaben = KompetenzenFields.OfType<ZvDoubleRow>()
                                        .Where(x => x.Aufgaben != null)
                                        .SelectMany(x => x.Aufgaben)
                                        .SelectMany(x => x.SubItems)
                                        .Select(x => new AufgabenLoadObject()
                                        {
                                          ID = x.ID,
                                          AlternativeID = x.AlternativeID,
                                          BasiskompetenzID = x.BasiskompetenzID,
                                          Aufgabe = x.Aufgabe,
                                          Ergebnis = x.Ergebnis,
                                          Status = x.Status,
                                          Ausfuehrender = (int)x.Ausfuehrender,
                                          ZielvereinbarungID = ID
                                        }).ToArray();
      }

      // notify Links Controller to update parent info in cache
      var EntryLinksController = App.Host.Services.GetService<EntryLinksController>();
      // The cache is cleared per documentation mode and participation record, so parent links are
      // read again after the save.
      EntryLinksController.ClearParentsCache(DokuMode, TeilnahmeverlaufId);
    }

    /// <summary>
    /// Starts the load of each non-null row in the same collection order as the saves.
    /// </summary>
    public void LoadAsync()
    {
      foreach (var row in ZielvereinbarungFields)
      {
        row?.LoadAsync();
      }

      foreach (var row in KompetenzenFields)
      {
        row?.LoadAsync();
      }

      foreach (var row in AfterZielvereinbarungFields)
      {
        row?.LoadAsync();
      }
    }

    /// <summary>
    /// Loads each non-null row synchronously; unlike UpdateStreams, it skips null rows and iterates
    /// the live collections.
    /// </summary>
    public void LoadSync()
    {
      foreach (var row in ZielvereinbarungFields)
      {
        row?.LoadSync();
      }

      foreach (var row in KompetenzenFields)
      {
        row?.LoadSync();
      }
      
      foreach (var row in AfterZielvereinbarungFields)
      {
        row?.LoadSync();
      }
    }

    public void Select()
    {
      IsSelected = true;
    }

    public void UnSelect()
    {
      IsSelected = false;
    }

    public bool IsSelected
    {
      get => GetValue<bool>();
      // The callback passed to SetValue raises the event and switches the deadline check on or
      // off.
      set => SetValue(value, OnIsSelectedChanged);
    }

    public event EventHandler<EventArgs>? IsSelectedChanged;

    /// <summary>
    /// Listeners are notified before the scheduled check is added or removed.
    /// </summary>
    void OnIsSelectedChanged()
    {
      IsSelectedChanged?.Invoke(this, EventArgs.Empty);

      if (IsSelected)
      {
        ActivateFristenProcessing();
      }
      else
      {
        DeactivateFristenProcessing();
      }
    }

    void DeactivateFristenProcessing()
    {
      // Removal is keyed on the ProcessFristenStarted delegate that ActivateFristenProcessing
      // registers.
      TaskManager.RemoveScheduled<bool>(ProcessFristenStarted);
    }

    void ActivateFristenProcessing()
    {
      // The first check runs one second from now and then every minute, with a condition that is
      // always true. Each result of ProcessFristenStarted goes to ProcessFristenCompleted.
      TaskManager.AddScheduled(ProcessFristenStarted, ProcessFristenCompleted, () => true ,
                               DateTime.Now.AddSeconds(1), TimeSpan.FromMinutes(1));
    }

    #region Fristen

    /// <summary>
    /// In the code shown, this is set only by ProcessFristenCompleted, so it stays false until the
    /// first scheduled check has finished.
    /// </summary>
    public bool HasFristen { get; private set; }

    /// <summary>
    /// The filled icon marks agreements that have at least one linked deadline.
    /// </summary>
    public string FristIconKey
    {
      get
      {
        if (!HasFristen)
        {
          return "alert-small";
        }
        
        return "alert-filled-small";
      }
    }
    public string FristToolTip
    {
      get
      {
        if (!HasFristen)
        {
          return "Frist erzeugen...";
        }
        
        return "Fristen...";
      }
    }

    public RelayCommand FristenCommand { get; private set; }

    /// <summary>
    /// Looks for any deadline whose reference is the participant with key TvID and whose
    /// sub-reference is this agreement with key ID. Both keys are compared as strings, and no
    /// deadline status is checked.
    /// </summary>
    bool ProcessFristenStarted()
    {
      var fak = new { tvId = TvID.ToString(), id = ID.ToString() };

      Log.Debug("ZK: Check for Fristen startet.");
      // The data context is disposed when the method returns.
      using var dctx = ConnectionManager.NewDataContext("ProcessFristenStarted");

      // Prüfung auf offene Fristen
      return dctx.Fristen.Any(x => x.ReferenceEntityType == Raldero.Types.Enums.FristenReferenceEntity.Tn &&
                                  x.ReferenceEntityKey == fak.tvId &&
                                  x.SubReferenceEntityType == Raldero.Types.Enums.FristenSubReferenceEntity.ZieleKompetenzen &&
                                  x.SubReferenceEntityKey == fak.id);
    }

    /// <summary>
    /// FristToolTip and FristIconKey are derived from HasFristen, so all three are announced
    /// together.
    /// </summary>
    void ProcessFristenCompleted(bool hasFristen)
    {
      Log.Debug($"ZK: Check for Fristen ended. Result: {hasFristen}");

      HasFristen = hasFristen;

      Changed(nameof(HasFristen), nameof(FristToolTip), nameof(FristIconKey));
    }

    /// <summary>
    /// Loads the participant, builds a default participant deadline and opens it in the edit
    /// dialog. Because the method is async void, an exception after an await, such as the
    /// missing-dialog error, is not returned to the command.
    /// </summary>
    async void FristenCommandExecuted( object? args )
    {
      var tn = await TeilnahmeManager.GetTn(TvID);

      var page = new FristenPageViewModel(FristenPageModes.Tn);
      var Frist = page.CreateDefaultFrist(tn);

      // Uses the same sub-reference type and key as ProcessFristenStarted, so a saved deadline is
      // found by the next scheduled check.
      Frist.SubReferenceEntityType = Raldero.Types.Enums.FristenSubReferenceEntity.ZieleKompetenzen;
      Frist.SubReferenceEntityKey = ID.ToString();

      var VHDialog = GetDialogService("FristEntryEditDialog") 
                     ?? throw new NotSupportedException("'FristEntryEditDialog' dialog service not found.");

      await page.StartAddByDialog(Frist, VHDialog);
    }

    #endregion

    #region IHierarchical

    /// <summary>
    /// Turns off the change tracking of the base view model for this agreement.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
    
    #endregion

    #region IZuordnungItem

    /// <summary>
    /// Exposes the agreement ID through the linking interface; setting it throws.
    /// </summary>
    public long Id
    {
      get => ID;
      set => throw new NotSupportedException();
    }

    /// <summary>
    /// Mirrors TvID, which SaveSync also uses to clear the link cache; setting it throws.
    /// </summary>
    public int TeilnahmeverlaufId
    {
      get => TvID;
      set => throw new NotSupportedException();
    }

    public EntryType ItemType => EntryType.ZV;

    public DokuModus DokuMode => DokuModus.Teilnahmeverlauf;

    /// <summary>
    /// Reading this property always throws, and so does reading DetailsText.
    /// </summary>
    public string DisplayText => throw new NotSupportedException();

    public string DetailsText => throw new NotSupportedException();

    public string ParentItemsDisplayText
    {
      get => GetValue<string>();
      set => SetValue(value);
    }
    
    public EntryLinkDataViewModel[] DisplayItems
    {
      get => GetValue<EntryLinkDataViewModel[]>();
      set => SetValue(value);
    }

    /// <summary>
    /// Stores the edited parents and then saves the hierarchy row. No such row means no save, and
    /// more than one such row makes SingleOrDefault throw.
    /// </summary>
    public (long, EntryType)[] EditedParents
    {
      get => GetValue<(long, EntryType)[]>();
      set
      {
        SetValue(value);
        
        ZielvereinbarungFields.OfType<ZvDokuHierarchieRow>()
                              .SingleOrDefault()?.SaveAsync();
      }
    }

    /// <summary>
    /// Stored through the base view model's value store without further action.
    /// </summary>
    public (long, EntryType)[] PreselectedParents
    {
      get => GetValue<(long, EntryType)[]>();
      set => SetValue(value);
    }

    #endregion
  }
}
