/*
 * Fills a docked panel with MassnahmeViewModel entries built from database rows of the logged-in
 * client, taking contact data from stored debtor records where present and from random names,
 * numbers and dates otherwise. LoadAsync runs off the UI thread. It clears the lists through
 * StartLoading on the dispatcher, reads the rows, builds one view model per row and hands each to
 * AddMassnahme, which posts it to the observable lists on the dispatcher. QlMassnahmen receives
 * every entry, SimMassnahmen only simulator-created ones, and ShowAll decides which list
 * Massnahmen exposes. A load also resets the static UsedSimNr and NextSimNr on MassnahmeViewModel
 * and extends the shared EmawSimModule.SimulatedTräger list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using BelveNor.Enumerations;
using BelveNor.EmawSim.Views;
using BelveNor.Mvvm;
using BelveNor.EmawSim.HelperClasses;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System.Threading;
using System.Text.RegularExpressions;
using Raldero.Types.Enums;

namespace BelveNor.EmawSim.ViewModels
{
    public class MassnahmenPanelViewModel : PanelViewModelBase<MassnahmenPanelView>
    {
        #region Properties

        public IEnumerable<MassnahmeViewModel> Massnahmen
        {
            // The getter hands back the collection itself, so a bound view sees later Add, Insert
            // and Remove calls on it. Switching lists only reaches the view through the extra
            // notification raised in the ShowAll setter.
            get => ShowAll ? QlMassnahmen : SimMassnahmen;
        }
        public SimpleCommand ReloadMassnahmeCommand { get; }
        /// <summary>
        /// Set the first time a load reaches the end of its try block, so LoadEmawVersions is
        /// started at most once per instance. A load that throws earlier leaves it false.
        /// </summary>
        private Boolean _SchemasPreLoaded = false;

        public MassnahmeViewModel SelectedMassnahme
        {
            get => GetValue<MassnahmeViewModel>();
            // The change callback opens the chosen entry, and OpenOrNavigateToMassnahme then
            // clears the selection. The list therefore works as click-to-open, and clicking the
            // same entry again counts as a new change.
            set => SetValue<MassnahmeViewModel>(value: value, _ =>
            {
                OpenOrNavigateToMassnahme(value);
            });
        }

        public bool IsLoading
        {
            get => GetValue<bool>();
            set => SetValue<bool>(value: value);
        }

        public bool ShowAll
        {
            get => GetValue<bool>();
            set
            {
                // Massnahmen has no backing value of its own, so the view learns about the list
                // switch only from the notification on the next line.
                SetValue<bool>(value: value);
                RaisePropertyChanged(nameof(Massnahmen));
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Holds only entries that AddMassnahme marked IsSimulatorCreated, at most one per
        /// Massnahme CoSachID, because a newer entry replaces an older one.
        /// </summary>
        public ObservableCollection<MassnahmeViewModel> SimMassnahmen = new ObservableCollection<MassnahmeViewModel>();

        /// <summary>
        /// Holds every entry AddMassnahme receives. Change it only on the dispatcher, because it is
        /// bound to the view.
        /// </summary>
        public ObservableCollection<MassnahmeViewModel> QlMassnahmen = new ObservableCollection<MassnahmeViewModel>();

        /// <summary>
        /// Captures 1 to 16 characters after "Organisation ", stopping at a line break, comma or
        /// semicolon, and ignores case. For example, "organisation Nord, Team 2" yields "Nord".
        /// </summary>
        private static readonly Regex OrgRegEx = new Regex("Organisation (?<org>[^\n\r,;]{1,16})", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        #endregion

        /// <summary>
        /// Points to the most recently constructed panel.
        /// </summary>
        public static MassnahmenPanelViewModel Instance;

        public MassnahmenPanelViewModel() : base("Maßnahmen", DockGroupNames.LeftSideGroupDocked)
        {
            Instance = this;
            PanelWidth = new System.Windows.GridLength(285);
            // The can-execute check reads IsLoading, which is why StartLoading and StopLoading
            // call Update after changing IsLoading.
            ReloadMassnahmeCommand = new SimpleCommand(ReloadMassnahmeCommandExecute, _ => !IsLoading);
        }

        public async Task LoadAsync()
        {
            // Awaiting the dispatcher call makes sure both lists are cleared before any
            // AddMassnahme posts a new entry.
            await Application.Current.Dispatcher.BeginInvoke(StartLoading);

            using QlDataContext ctx = EmawSimModule.LoginService.GetNewDatabaseContext("Lade Massnahmen");
            try
            {
                // Only numbers for this client are read, and only where the Auftrag and the number
                // are not deleted and both Massnahme and Traeger carry a CoSachID. AddMassnahme
                // compares that CoSachID later.
                var ergQl = await ctx.AuftraegeEmawNummern.OfType<AuftraegeEmawNummern>()
                    .Where(n => n.Auftrag.MandantenID == EmawSimModule.LoginUser.ClientId
                        && !n.Auftrag.TechDaten.Geloescht
                        && n.Massnahme.CoSachID != null
                        && n.Traeger.CoSachID != null
                        && !n.TechDaten.Geloescht)
                    .Select(n => new { n.ID, n.AuftragID, Typ = n.Auftrag.Typ.Kuerzel, n.Auftrag.Anzeigename, n.Auftrag.Zeitraum, n.Auftrag.Auftragsdatum, n.Traeger, n.Massnahme, n.VerfahrenszweigNummer })
                    .ToArrayAsync();

                // Flattens the period into nullable Von and Bis values, so the defaults set
                // further down can apply per field.
                var erg = ergQl.Select(d => (d.ID, d.AuftragID, d.Typ, d.Anzeigename, ZeitraumVon: d.Zeitraum.Von, ZeitraumBis: d.Zeitraum.Bis, Auftragsdatum: new DateTime?(d.Auftragsdatum), d.Traeger, d.Massnahme, d.VerfahrenszweigNummer))
                    .ToArray();

                #region Debitoren

                int[] auftragIds = erg.Select(d => d.AuftragID).Distinct().ToArray();
                Dictionary<int, decimal?> dibAgeMKP;
                Dictionary<int, (int AuftragID, int? DebitorAnsprechpartnerID, string Vorname, string Nachname, int? Geschlecht, string Abteilung)> debitorAps;
                int[] tvIds;
                // With no Auftrag found, the three follow-up queries are skipped. The lookups
                // become empty, so every later TryGetValue and Contains call simply misses.
                if (auftragIds.Any())
                {
                    // Rows come newest first by Jahr, then Monat, then ID. Because GroupBy keeps
                    // that order inside each group, First picks the latest MKP per Auftrag.
                    var dibAgeData = await ctx.AghAbrechnungen.OfType<AghAbrechnungen>()
                        .Where(a => auftragIds.Contains(a.AuftragID) && !a.TechDaten.Geloescht && a.MKP != null)
                        .OrderByDescending(a => a.Jahr)
                        .ThenByDescending(a => a.Monat)
                        .ThenByDescending(a => a.ID)
                        .Select(a => new { a.AuftragID, a.MKP })
                        .ToArrayAsync();
                    dibAgeMKP = dibAgeData.GroupBy(a => a.AuftragID).Select(g => g.First()).ToDictionary(d => d.AuftragID, d => d.MKP);

                    // Only primary, undeleted debtor contacts are read. When an Auftrag has
                    // several, the first row returned wins.
                    debitorAps = (await ctx.AuftraegeDebitoren.OfType<AuftraegeDebitoren>()
                            .Where(d => auftragIds.Contains(d.AuftragID)
                                && d.IstPrimaer && d.TechDaten.Geloescht == false
                                && d.DebitorAnsprechpartner.TechDaten.Geloescht == false)
                            .Select(d => new { d.AuftragID, d.DebitorAnsprechpartnerID, d.DebitorAnsprechpartner.Name, d.DebitorAnsprechpartner.Geschlecht, d.DebitorAnsprechpartner.Abteilung })
                            .ToArrayAsync())
                        .GroupBy(a => a.AuftragID)
                        .Select(g => g.First())
                        .ToDictionary(d => d.AuftragID, d => (d.AuftragID, d.DebitorAnsprechpartnerID, d.Name.Vorname, d.Name.Nachname, d.Geschlecht, d.Abteilung));

                    // Collects the IDs of undeleted Teilnahmeverlauf rows of undeleted
                    // participants. The Auftrag IDs are discarded once the filter has run.
                    tvIds = (await ctx.Teilnahmeverlauf.OfType<Teilnahmeverlauf>()
                            .Where(tv => tv.AuftragID != null && auftragIds.Contains(tv.AuftragID.Value) && !tv.TechDaten.Geloescht && !tv.Teilnehmer.TechDaten.Geloescht)
                            .Select(tv => new { tv.AuftragID, tv.ID })
                            .ToArrayAsync())
                        .Select(tv => tv.ID)
                        .ToArray();
                }
                else
                {
                    debitorAps = new Dictionary<int, (int AuftragID, int? DebitorAnsprechpartnerID, string Vorname, string Nachname, int? Geschlecht, string Abteilung)>();
                    dibAgeMKP = new Dictionary<int, decimal?>();
                    tvIds = new int[0];
                }

                #endregion

                // The customer number must begin with the four-character prefix "999X".
                // Substring(4, 6) later takes the six characters that follow it.
                var registrierungsDaten = (await ctx.TeilnehmerEmawDaten.OfType<TeilnehmerEmawDaten>()
                        .Where(eData => eData.Registrierung.TechDaten.Geloescht == false
                                        && eData.Registrierung.Teilnehmer.TechDaten.Geloescht == false
                                        && eData.Registrierung.Auftrag.TechDaten.Geloescht == false
                                        && eData.Registrierung.Auftrag.MandantenID == EmawSimModule.LoginUser.ClientId
                                        && eData.Massnahme.CoSachID != null
                                        && eData.Traeger.CoSachID != null
                                        && eData.Kundendaten.Kundennummer.StartsWith("999X"))
                        .Select(eData => new { eData.RegistrierungID, eData.Kundendaten.Kundennummer, eData.Registrierung.AuftragID })
                        .ToArrayAsync())
                    .Select(d => (d.RegistrierungID, d.Kundennummer, d.AuftragID))
                    .ToArray();
                var debitorApIds = debitorAps.Values
                    .Where(ap => ap.DebitorAnsprechpartnerID.HasValue)
                    .Select(ap => ap.DebitorAnsprechpartnerID)
                    .Distinct()
                    .ToArray();
                Dictionary<int, (string Telefon1, string Telefax, string Mobil1, string EMail1)> debitorApKommunikations;
                if (debitorApIds.Any())
                {
                    // Keeps the first correspondence address per contact person, joins it back to
                    // the Auftrag of that contact and keeps one result per Auftrag.
                    debitorApKommunikations = (await ctx.AdressenBase.OfType<PersonenAdressen>()
                            .Where(a => debitorApIds.Contains(a.PersonID)
                                && !a.TechDaten.Geloescht
                                && a.IstKorrespondenzanschrift == true)
                            .Select(a => new { a.PersonID, a.Kommunikation.Telefon1, a.Kommunikation.Telefax, a.Kommunikation.Mobil1, a.Kommunikation.EMail1 })
                            .ToArrayAsync())
                        .GroupBy(a => a.PersonID)
                        .Select(g => g.First())
                        .Join(debitorAps.Values, a => (int?)a.PersonID, d => d.DebitorAnsprechpartnerID, (a, d) => new
                        {
                            d.AuftragID,
                            a.Telefon1,
                            a.Telefax,
                            a.Mobil1,
                            a.EMail1
                        })
                        .GroupBy(a => a.AuftragID)
                        .Select(g => g.First())
                        .ToDictionary(d => d.AuftragID, d => (d.Telefon1, d.Telefax, d.Mobil1, d.EMail1));
                }
                else
                {
                    debitorApKommunikations = new Dictionary<int, (string Telefon1, string Telefax, string Mobil1, string EMail1)>();
                }

                // Keeps registrations whose RegistrierungID appears among the collected tvIds.
                // Only these count as sim numbers already assigned to an Auftrag.
                var simNr = registrierungsDaten
                    .Where(nr => tvIds.Contains(nr.RegistrierungID))
                    .Distinct()
                    .ToArray();

                // Each row gets its stored contact, contact communication and latest MKP, or null
                // where the lookup misses. The rows are then sorted by AANr of the carrier number,
                // highest first.
                var qlMassnahmen = erg
                    .Select(data => new
                    {
                        data.ID,
                        data.Typ,
                        data.Anzeigename,
                        DebitorAP = debitorAps.TryGetValue(data.AuftragID, out var ap) ? ap : (Nullable<(int AuftragID, int? DebitorAnsprechpartnerID, string Vorname, string Nachname, int? Geschlecht, string Abteilung)>)null,
                        DebitorAPKommunikation = debitorApKommunikations.TryGetValue(data.AuftragID, out var apKom) ? apKom : (Nullable<(string Telefon1, string Telefax, string Mobil1, string EMail1)>)null,
                        AghMKP = dibAgeMKP.TryGetValue(data.AuftragID, out var agh) && agh != null ? agh : (Nullable<decimal>)null,
                        SimNr = simNr.Where(nr => nr.AuftragID.HasValue && nr.AuftragID.Value == data.AuftragID)
                            .Select(kn => kn.Kundennummer.Substring(4, 6))
                            .ToArray(),
                        data.ZeitraumVon,
                        data.ZeitraumBis,
                        data.Auftragsdatum,
                        data.Traeger,
                        data.Massnahme,
                        data.VerfahrenszweigNummer
                    })
                    .ToArray()
                    .Distinct()
                    .OrderByDescending(x => x.Traeger.Traegernummer.AANr)
                    .ToArray();

                Random r = new Random();
                foreach (var a in qlMassnahmen)
                {
                    // A random name is drawn for every entry, even when a stored contact exists,
                    // because the random name is only a fallback.
                    NameHelper.GetRandomName(out string vorname, out string nachname);

                    string aghFullName = a.DebitorAP?.Vorname ?? vorname;

                    // The gender is guessed from the first name, real or random. The stored
                    // Geschlecht still overrides it below when present.
                    Geschlecht gender = NameHelper.NameToGender(aghFullName);

                    // An empty Abteilung gives no match and an empty group value, so the entry
                    // falls back to "BaSim".
                    string org = OrgRegEx.Match(a.DebitorAP?.Abteilung ?? string.Empty).Groups["org"].Value;
                    if (string.IsNullOrWhiteSpace(org))
                        org = "BaSim";

                    var vm = new MassnahmeViewModel(a.Traeger, a.Massnahme, a.VerfahrenszweigNummer)
                    {
                        Id = a.ID,
                        Typ = a.Typ,
                        AuftragName = a.Anzeigename,
                        AghMkp = a.AghMKP ?? MassnahmeViewModel.Random_AGHMkp(),
                        AghTtGeschlecht = (Geschlecht?)a.DebitorAP?.Geschlecht ?? gender,
                        AghTtVorname = a.DebitorAP?.Vorname ?? vorname,
                        AghTtNachname = a.DebitorAP?.Nachname ?? nachname,
                        AghTtTelefon = a.DebitorAPKommunikation.HasValue ? a.DebitorAPKommunikation.Value.Telefon1 : r.Next(5) > 0 ? AdresseHelper.GetRandomTelNumber() : null,
                        AghTtFax = a.DebitorAPKommunikation.HasValue ? a.DebitorAPKommunikation.Value.Telefax : r.Next(20) < 1 ? AdresseHelper.GetRandomTelNumber() : null,
                        AghTtMobil = a.DebitorAPKommunikation.HasValue ? a.DebitorAPKommunikation.Value.Mobil1 : r.Next(3) > 0 ? AdresseHelper.GetRandomMobilNumber() : null,
                        AghTtMail = a.DebitorAPKommunikation.HasValue ? a.DebitorAPKommunikation.Value.EMail1 : r.Next(3) > 0 ? AdresseHelper.GetRandomEmail(a.DebitorAP?.Vorname ?? vorname, a.DebitorAP?.Nachname ?? nachname) : null,
                        AghTtOrg = org,
                        Von = a.ZeitraumVon ?? new DateTime(
                            DateTime.Today.Year - 3,
                            DateTime.Today.Month,
                            1),
                        Bis = a.ZeitraumBis ?? (a.ZeitraumVon.HasValue
                            ? a.ZeitraumVon.Value.AddYears(3).AddDays(-1)
                            : DateTime.Today.AddDays(-DateTime.Today.Day)),
                        UseSimulatedCurrentDay = true,
                        CurrentDay = a.ZeitraumVon != null ? a.ZeitraumVon.Value.AddDays(-10) : DateTime.MinValue,
                        SimNr = a.SimNr.Length == 0 ? -1 :
                            int.Parse(a.SimNr
                            .GroupBy(d => d.Substring(0, 3))
                            .OrderByDescending(g => g.Count())
                            .Select(g => g.Key)
                            .First())
                    };

                    AddMassnahme(vm);
                }

                // A fixed placeholder carrier that is added at most once to the shared list.
                var stdTräger = new TrägerViewModel()
                {
                    Bezeichnung = "Seltania Emaw-Simulator",
                    Trf = "999/999999/9"
                };
                // The shared list is locked here because this code runs on a thread-pool thread,
                // not the dispatcher.
                lock (EmawSimModule.SimulatedTräger)
                {
                    if (EmawSimModule.SimulatedTräger.All(s => s.CoSachId != stdTräger.CoSachId))
                        EmawSimModule.SimulatedTräger.Add(stdTräger);
                }

                // Collects numbers from registrations that did not match tvIds and are not already
                // counted in simNr, so that they still count as used.
                var simNrsInQl = registrierungsDaten
                    .Where(nr => !tvIds.Contains(nr.RegistrierungID))
                    .Select(nr => nr.Kundennummer)
                    .Except(simNr.Select(n => n.Kundennummer))
                    .Select(nr => nr.Substring(4, 6))
                    .Distinct()
                    .ToArray();

                MassnahmeViewModel.UsedSimNr = qlMassnahmen
                    .SelectMany(m => m.SimNr)
                    .Concat(simNrsInQl)
                    .Distinct()
                    .ToList();
                // Takes the highest three-digit prefix over all used numbers. The added -1 keeps
                // Max from throwing on an empty list. For example, {"012345", "047000"} gives 47,
                // and no numbers gives -1.
                MassnahmeViewModel.NextSimNr = MassnahmeViewModel.UsedSimNr
                    .Select(m => int.Parse(m.Substring(0, 3)))
                    .Concat(new[] { -1 })
                    .Max();

                if (!_SchemasPreLoaded)
                {
                    _SchemasPreLoaded = true;
                    // Starts LoadEmawVersions on its own thread and does not wait for it, so the
                    // load finishes without it.
                    new Thread(new ThreadStart(EmawSimModule.Instance.LoadEmawVersions)).Start();
                }
            }
            finally
            {
                // Runs even when a query throws, so IsLoading is reset and the reload command
                // becomes usable again.
                await Application.Current.Dispatcher.BeginInvoke(StopLoading);
                ctx.Dispose();
            }
        }

        /// <summary>
        /// May be called from any thread. The list changes are posted to the dispatcher and not
        /// awaited, so the entry appears only after the dispatcher runs the posted work.
        /// </summary>
        public void AddMassnahme(MassnahmeViewModel vm, bool insertAtStart = false)
        {
            // Builds a carrier view model from the entry's carrier name, suffix and number. The
            // CoSachId that this object derives is the value compared on the next step.
            TrägerViewModel träger = new TrägerViewModel()
            {
                Bezeichnung = vm.Träger.Bezeichnung.Name,
                Zusatz = vm.Träger.Bezeichnung.Zusatz,
                Trf = vm.Träger.Traegernummer.ToString()
            };

            // An entry counts as simulator-created when its stored carrier CoSachID, upper-cased,
            // equals the CoSachId derived from its own carrier number.
            vm.IsSimulatorCreated = (vm.Träger.CoSachID.ToString().ToUpper() == träger.CoSachId);
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                if (vm.IsSimulatorCreated)
                {
                    // Removes an older entry with the same Massnahme CoSachID, so SimMassnahmen
                    // never holds two entries for one Massnahme. QlMassnahmen gets no such check.
                    MassnahmeViewModel? dbl = SimMassnahmen.FirstOrDefault(m => m.Massnahme.CoSachID == vm.Massnahme.CoSachID);
                    if (dbl != null)
                    {
                        SimMassnahmen.Remove(dbl);
                    }

                    if (insertAtStart)
                    {
                        SimMassnahmen.Insert(0, vm);
                    }
                    else
                    {
                        SimMassnahmen.Add(vm);
                    }
                    // Registers the carrier in the shared list once per CoSachId. It does not take
                    // the lock used in LoadAsync, because it runs on the dispatcher.
                    if (EmawSimModule.SimulatedTräger.All(s => s.CoSachId != träger.CoSachId))
                        EmawSimModule.SimulatedTräger.Add(träger);
                }

                if (insertAtStart)
                {
                    QlMassnahmen.Insert(0, vm);
                }
                else
                {
                    QlMassnahmen.Add(vm);
                }
            });
        }
        #region Methods

        void ReloadMassnahmeCommandExecute(object CommandParameter)
        {
            if (!IsLoading)
            {
                // Runs the load on the thread pool so the UI thread stays free. The IsLoading
                // check repeats the command's can-execute condition.
                Task.Run(LoadAsync);
            }
        }

        void OpenOrNavigateToMassnahme(MassnahmeViewModel massnahme)
        {
            if (massnahme != null)
            {
                // Shows the wait cursor until OpenMassnahme has finished on a background task.
                Mouse.OverrideCursor = Cursors.Wait;

                Task.Run(async () =>
                {
                    await massnahme.OpenMassnahme();

                    // ApplicationIdle priority delays the reset until pending UI work has run, so
                    // the cursor changes back only after the opened view is drawn.
                    await Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        Mouse.OverrideCursor = null;
                    }));
                });

                // Runs right away, before the open completes, so the same entry can be selected
                // again.
                SelectedMassnahme = null;
            }
        }

        void ClearMassnahmen()
        {
            // Iterates over a copy because the loop removes entries from the collection it walks.
            // Entries with Id 0 stay across reloads.
            foreach (var massnahme in SimMassnahmen.ToArray())
            {
                if (massnahme.Id != 0)
                {
                    SimMassnahmen.Remove(massnahme);
                }
            }
            QlMassnahmen.Clear();
        }

        #region Loading

        void StartLoading()
        {
            SelectedMassnahme = null;
            // Runs on the dispatcher from LoadAsync, so the lists are cleared on the UI thread
            // before any new entries arrive.
            ClearMassnahmen();
            IsLoading = true;
            ReloadMassnahmeCommand.Update();
        }

        void StopLoading()
        {
            IsLoading = false;
            ReloadMassnahmeCommand.Update();
        }

        #endregion

        #endregion
    }
}
