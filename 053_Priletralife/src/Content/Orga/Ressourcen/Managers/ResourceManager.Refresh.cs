using System.Text;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Threading;

namespace Priletra.life.Content.Orga.Ressourcen.Managers
{
    public partial class ResourceManager
    {
        #region [ private ]

        /// <summary>
        /// Gets the information about the context, from which the assignments were created or need to be loaded
        /// </summary>
        /// <param name="assignments">The assignment list</param>
        /// <returns>The list of resources, tournaments, universities, persons and participants</returns>
        private (
            int[] ResourceIds,
            int[] TurnierIds,
            int[] UniversitaetIds,
            int[] PersonIds,
            int[] TeilnehmerIds
            ) GetSourceIds(
                IEnumerable<ViewModels.AssignmentViewModel> assignments
            )
        {
            // One list per source type. Duplicates are removed at the end, so each id is loaded
            // once.
            var resourceIds = new List<int>();
            var turnierIds = new List<int>();
            var universitaetIds = new List<int>();
            var personIds = new List<int>();
            var teilnehmerIds = new List<int>();

            //Add the event ids to the list
            foreach (var assignment in assignments)
            {
                switch (assignment.SourceType)
                {
                    case Raldero.Types.Enums.ResourceAssignmentSourceType.Resource:
                        resourceIds.Add(assignment.SourceId);
                        break;
                    case Raldero.Types.Enums.ResourceAssignmentSourceType.Event:
                        turnierIds.Add(assignment.SourceId);
                        break;
                    case Raldero.Types.Enums.ResourceAssignmentSourceType.Organization:
                        universitaetIds.Add(assignment.SourceId);
                        break;
                    case Raldero.Types.Enums.ResourceAssignmentSourceType.Person:
                        personIds.Add(assignment.SourceId);
                        break;
                    case Raldero.Types.Enums.ResourceAssignmentSourceType.Participant:
                        teilnehmerIds.Add(assignment.SourceId);
                        break;
                    default:
                        // An unknown source type fails loudly instead of being dropped silently.
                        throw new NotImplementedException($"SourceType '{assignment.SourceType}' not implemented!");
                }
            }

            return (
                [.. resourceIds.Distinct()],
                [.. turnierIds.Distinct()],
                [.. universitaetIds.Distinct()],
                [.. personIds.Distinct()],
                [.. teilnehmerIds.Distinct()]
            );
        }

        private void StartRefreshTimer(Action action)
        {
            // The condition always returns true, so the action runs once, after
            // ResourceRefreshDelay seconds from now.
            Raldero.Infrastructure.Threading.TaskManager.AddScheduled(
                action
                , () =>
                {
                    return true;
                }
                , DateTime
                    .Now
                    .AddSeconds(
                        App.DbSettings.ResourceRefreshDelay
                    )
            );
        }
        #endregion

        #region [ internal ]

        #region [ StartRefreshTimer ]
        internal void StartRefreshTimer(ViewModels.AssignmentViewModel item, Action<ViewModels.AssignmentViewModel> callback = null)
        {
            // The reload is non-tracking, so later saves need a tracking reload. The callback runs
            // only after ReadValues has updated the item.
            StartRefreshTimer(() =>
            {
                RefreshItem(
                    item,
                    false
                );

                callback?.Invoke(
                    item
                );
            });
        }

        internal void StartRefreshTimer(ViewModels.AssignmentOverview.VacancyAssignmentViewModel item, Action<ViewModels.AssignmentOverview.VacancyAssignmentViewModel> callback = null)
        {
            StartRefreshTimer(() =>
            {
                RefreshItem(
                    item.Assignment,
                    false
                );

                callback?.Invoke(
                    item
                );
            });
        }

        private async void RefreshItemAsync(ViewModels.AssignmentViewModel item, Action callback = null, bool asTracking=false)
        {
            await RefreshItemAsync(item, asTracking);

            callback?.Invoke();
        }

        private void RefreshItem(ViewModels.AssignmentViewModel item, bool asTracking)
        {
            // Single throws if the assignment no longer exists or its id appears more than once.
            using var db = Priletra.life.ConnectionManager.NewDataContext("RefreshItem");

            Priletra.life.data.EntityClasses.RessourcenZuweisung dbItem;
            if (asTracking)
                dbItem = db.RessourcenZuweisung.Single(x => x.ID == item.Id);
            else
                dbItem = db.RessourcenZuweisung.AsNoTracking().Single(x => x.ID == item.Id);

            // OriginalItem is replaced together with the values, so change detection compares
            // against the freshly loaded row.
            item.ReadValues(dbItem);
            item.OriginalItem = dbItem;
        }

        private async Task RefreshItemAsync(ViewModels.AssignmentViewModel item, bool asTracking)
        {
            await using var db = Priletra.life.ConnectionManager.NewDataContext("RefreshItemAsync");

            Priletra.life.data.EntityClasses.RessourcenZuweisung dbItem;
            if (asTracking)
                dbItem = await db.RessourcenZuweisung.SingleAsync(x => x.ID == item.Id);
            else
                dbItem = await db.RessourcenZuweisung.AsNoTracking().SingleAsync(x => x.ID == item.Id);

            item.ReadValues(dbItem);
            item.OriginalItem = dbItem;
        }

        internal void StartRefreshTimer(ViewModels.ResourceViewModel item)
        {
            StartRefreshTimer(() =>
            {
                // This is fire-and-forget, and the timer action does not wait for the reload to
                // finish.
                RefreshItemAsync(
                    item
                );
            });
        }

        private async void RefreshItemAsync(ViewModels.ResourceViewModel item)
        {
            await using var db = Priletra.life.ConnectionManager.NewDataContext("RefreshItemAsync");
            var dbItem = await db.Ressourcen.AsNoTracking().SingleAsync(x => x.ID == item.Id);
            item.ReadValues(dbItem);
            item.OriginalItem = dbItem;
        }
        #endregion

        #region [ StartProcessBookingAsync ]
        /// <summary>
        /// async void cannot be awaited by the caller, and the caller never receives the result.
        /// </summary>
        internal async void StartProcessBookingAsync(int resourceId, int bookingId)
        {
            await ProcessBookingAsync(
                resourceId,
                bookingId
            );
        }

        /// <summary>
        /// If the server check throws, a local check runs instead. When bookingToValidate is given,
        /// it is reloaded with tracking and a failed server state yields false. Without it the
        /// result is always true.
        /// </summary>
        internal async Task<bool> ProcessBookingAsync(int resourceId, int bookingId, ViewModels.AssignmentViewModel bookingToValidate = null)
        {
            try
            {
                await Identity.IdentityManager
                    .GetSpecialDataClient()
                    .StartCheckBookingAsync(resourceId, bookingId);
            }
            catch
            {
                //No exception handling here on purpose! The server obviously doesn't work, so the client performs a local check.
                await CheckAvailabilityAsync(resourceId, bookingId);
            }

            // The reload reads the state that the server or local check just stored.
            if (bookingToValidate != null)
            {
                await RefreshItemAsync(
                    bookingToValidate,
                    true);

                if (bookingToValidate.ServerState == Raldero.Types.Enums.ResourceServerState._3CheckFailed)
                    return false;
            }

            return true;
        }
        #endregion

        #region [ StartProcessResourceAsync ]
        internal async void StartProcessResourceAsync(int resourceId)
        {
            try
            {
                await Identity.IdentityManager
                    .GetSpecialDataClient()
                    .StartCheckResourceAsync(resourceId);
            }
            catch
            {
                //No exception handling here on purpose! The server obviously doesn't work, so the client performs a local check.
                await ValidateResourceAvailabilties(resourceId);
            }
        }
		#endregion

		#region [ Local validation ]
        /// <summary>
        /// Mode 1 requires one merged availability period that covers the whole real period. Mode 0
        /// adds an error whenever any merged period is not entirely before or entirely after the
        /// real period. If Von or Bis is missing, no error is returned.
        /// </summary>
        private IEnumerable<RessourcenZuweisungCheckErrorViewModel> CheckAvailabilitiesAsync(Priletra.life.data.EntityClasses.Ressourcen Ressource, data.ValueTypeClasses.ZeitraumType ZeitraumReal, List<Priletra.life.data.ValueTypeClasses.ZeitraumType> VerfügbarkeitenMergedZeiträume)
        {
            //add necessary parameters to check and initiate local return list
            DateTime? CheckDatumVon, CheckDatumBis;
            var ValidationErrors = new List<RessourcenZuweisungCheckErrorViewModel>();

			//Check based on the availability mode
			if (Ressource.VerfügbarkeitsmodusStandard == 1)
            {
                //The following code should only be executed when the ZeitraumReal is set
                if (ZeitraumReal.Von.HasValue)
                {
                    if (ZeitraumReal.Bis.HasValue)
                    {
                        //Assign range over which to iterate
                        CheckDatumVon = ZeitraumReal.Von;
                        CheckDatumBis = ZeitraumReal.Bis;

                        //Test if a Verfügbarkeiten-Item contains the desired time range. If so, the check is successful, else return that this check failed
                        if (VerfügbarkeitenMergedZeiträume.Where(x => x.Von.Value <= CheckDatumVon && x.Bis.Value >= CheckDatumVon && x.Bis.Value >= CheckDatumBis && x.Von.Value <= CheckDatumBis).ToList().Any())
                            return ValidationErrors;
                        else
                            ValidationErrors.Add(new RessourcenZuweisungCheckErrorViewModel(RessourcenZuweisungCheckErrorViewModel.ErrorSources.Verfügbarkeit, RessourcenZuweisungCheckErrorViewModel.ErrorTypes.RealZeitraum, false));
                    }
                }
            }
            else //Standard == 0
            {
                //The following code should only be executed when the ZeitraumReal is set
                if (ZeitraumReal.Von.HasValue)
                {
                    if (ZeitraumReal.Bis.HasValue)
                    {
                        //Assign range over which to iterate
                        CheckDatumVon = ZeitraumReal.Von;
                        CheckDatumBis = ZeitraumReal.Bis;

                        //Get the valid Verfügbarkeiten for this Real Zeitraum
                        var ValidRealZeiträume = VerfügbarkeitenMergedZeiträume
                            .Where(
                                x =>
                                (
                                    x.Von.Value > CheckDatumVon && x.Von.Value > CheckDatumBis)
                                        || (x.Bis.Value < CheckDatumVon && x.Bis.Value < CheckDatumBis)
                            )
                            .ToList();

                        //Check if any Verfügbarkeiten lie outside the valid periods
                        if (VerfügbarkeitenMergedZeiträume.Where(x => !ValidRealZeiträume.Contains(x)).ToArray().Any())
                            ValidationErrors.Add(new RessourcenZuweisungCheckErrorViewModel(RessourcenZuweisungCheckErrorViewModel.ErrorSources.Verfügbarkeit, RessourcenZuweisungCheckErrorViewModel.ErrorTypes.RealZeitraum, false));
                    }
                }
            }

            return ValidationErrors;
        }

        private DateTime EndInclusive(DateTime t)
            => t == DateTime.MaxValue ? t : t.AddTicks(1);

        //Alle Buchungen wirken über [Von, Bis] (inclusive) auf den Bestand – bei Anzahl>Bestand soll der Konflikt sofort am jeweiligen Buchungsbeginn detectiert werden 
        private bool OverlapsInclusive(DateTime? vonA, DateTime? bisA, DateTime? vonB, DateTime? bisB)
        {
            // Any open bound counts as no overlap. Bookings or availabilities with missing dates
            // therefore never take part in the capacity check.
            if (!vonA.HasValue || !bisA.HasValue || !vonB.HasValue || !bisB.HasValue)
                return false;
            // Both ends are inclusive, so ranges that only touch at a single instant still
            // overlap.
            return vonA.Value <= bisB.Value && bisA.Value >= vonB.Value;
        }

        //Methode zur Filterung relevanter Buchungen
        private bool IsRelevantBooking(data.EntityClasses.RessourcenZuweisung item, DateTime? checkVon, DateTime? checkBis)
        {
            // Only bookings that are awaiting a check or were checked successfully hold stock.
            // Failed or other states are ignored.
            if (item.Status != (int)Raldero.Types.Enums.ResourceServerState._1CheckWasRequestedByClient
                && item.Status != (int)Raldero.Types.Enums.ResourceServerState._2CheckWasRequestedByServer
                && item.Status != (int)Raldero.Types.Enums.ResourceServerState._4CheckSuccessful)
                return false;

            // Verwende die überlappungslogik mit "[Von, Bis]"
            return OverlapsInclusive(
                item.ZeitraumReal.Von,
                item.ZeitraumReal.Bis,
                checkVon,
                checkBis
            );
        }

        // Hilfsmethode für event-basiertes Sweep-Line-Algorithmus für Überbuchungsprüfung
        private bool IsOverbookedByEvents(
            DateTime checkVon,
            DateTime checkBis,
            bool isGeneralAvailable,
            int standardAmount,
            IReadOnlyCollection<data.EntityClasses.RessourcenZuweisung> relevantBookings,
            IReadOnlyList<data.EntityClasses.RessourcenVerfügbarkeiten> availabilities,
            double currentBookingAmount)
        {
            // End-Zeitpunkte inclusive machen (letzte Tick einschließen), weil Buchungen "[Von, Bis]" inclusive sind
            var checkBisInc = EndInclusive(checkBis);

            // Initiale Kapazität am Zeitpunkt "checkVon"
            double currentAvailable = isGeneralAvailable ? standardAmount : 0;

            // Ereignis-Liste erstellen. Enthält Changes im Available-Bestand zu fixen Zeitpunkten. Befüllung durch relevante Buchungen und Verfügbarkeiten
            var events = new List<(DateTime Time, double Delta)>
            {
                // Wir ergänzen ein Basis-Event bei checkVon
                (checkVon, 0),
                (checkVon, -currentBookingAmount),
                (EndInclusive(checkBis), currentBookingAmount)
            };

            // Ereignisse aus relevante Buchungen befüllen.
            // => Jede Buchung läuft auf "[Von, Bis]" inclusive (Ende inklusive => wird morgen --> -1 Tick noch wirksam)
            foreach (var item in relevantBookings)
            {
                // Relevant bookings passed the inclusive overlap test, so their Von and Bis both
                // have values here.
                var oVon = item.ZeitraumReal.Von.Value;
                var oBis = item.ZeitraumReal.Bis.Value;
                var delta = item.Anzahl;

                // Events, die bei oVon wirksam werden (negativer Delta => Reservierung):
                events.Add((oVon, -delta));

                // Events, die bei oBis+1Tick wirksam werden (positiver Delta => Rückgabe):
                events.Add((EndInclusive(oBis), delta));
            }

            foreach (var av in availabilities)
            {
                // Entries without Anzahl, or with an open Von or Bis, are skipped because
                // OverlapsInclusive returns false for them.
                if (av.Anzahl.HasValue && OverlapsInclusive(av.Zeitraum.Von, av.Zeitraum.Bis, checkVon, checkBis))
                {
                    // Diese Verfügbarkeit hat Einfluss auf unseren Zeitraum => Events zuordnen:
                    var vVon = av.Zeitraum.Von.Value;
                    var vBis = av.Zeitraum.Bis.Value;
                    var delta2 = av.Anzahl.Value; // positiv => mehr Ressourcen

                    // In general-availability mode an availability entry takes units away for its
                    // period. In the other mode it is the only source of units. The delta signs
                    // are therefore mirrored between the two branches.
                    if (isGeneralAvailable)
                    {
                        // Die Verfügbarkeit (Anzahl) ist eine Reduzierung.
                        // Am Anfang der Verfügbarkeit => delta2 negativ (weniger Slots);
                        // Am Ende => delta2 positiv (wieder frei)
                        events.Add((vVon, -delta2));
                        events.Add((EndInclusive(vBis), delta2));
                    }
                    else
                    {
                        // Eigenständige Verfügbarkeit => "+" Slots:
                        events.Add((vVon, delta2));
                        events.Add((EndInclusive(vBis), -delta2));
                    }
                }
            }

            // Alle Ereignisse nach Zeit sortieren
            events.Sort((l, r) => l.Time.CompareTo(r.Time));

            // Sweep-Line: Summieren der Deltas, bis wir checkBisInc erreichen.
            int idx = 0;
            while (idx < events.Count)
            {
                var t = events[idx].Time;

                //falls t (event.Time) > checkBisInc => Schleife verlassen
                if (t > checkBisInc)
                    // wir haben alle Ereignisse im Zeitraum [checkVon, checkBisInc] verarbeitet
                    break;

                // Batch aller Events mit der gleichen Zeit
                double netDeltaAtT = 0;
                // All deltas at the same instant are summed before the sign check. A release and a
                // reservation at one tick therefore cancel out and never show a false overbooking.
                // Example: stock 2, one booking ends at t-1 (release at t) while another starts at
                // t, so the net change is 0.
                while (idx < events.Count && events[idx].Time == t)
                {
                    netDeltaAtT += events[idx].Delta;
                    idx++;
                }

                // Wende netDeltaAtT auf currentAvailable an
                currentAvailable += netDeltaAtT;

                // Falls der verfügbare Bestand negativ wird => Überbuchung sofort erkannt
                if (currentAvailable < 0)
                    return true;
            }

            //Aus der Methode rausgehen, damit die Prüfung weitergeht für nicht Überbuchte Slots
            return false;
        }

        /// <summary>
        /// One summary Anzahl error is always added first. After that, each existing booking whose
        /// start or end lies within the range, or whose range matches exactly, adds one error
        /// naming its person.
        /// </summary>
        /// <summary>
        /// A date as a comparable number (its ticks); a missing date counts as 0, before every date.
        /// </summary>
        private static long longDate(DateTime? date) => date?.Ticks ?? 0;

        private void AddOverbookedErrors(
            List<RessourcenZuweisungCheckErrorViewModel> errors, IEnumerable<Priletra.life.data.EntityClasses.RessourcenZuweisung> existingBookings, 
            DateTime? checkVon, 
            DateTime? checkBis, 
            IReadOnlyDictionary<int, Priletra.life.data.ValueTypeClasses.NameType> personNames,
            IReadOnlyDictionary<int, Priletra.life.data.ValueTypeClasses.NameType> tnPersonNames
            )
        {
            // Add the error with a correct typed parameter list
            errors.Add(
                new RessourcenZuweisungCheckErrorViewModel(
                    RessourcenZuweisungCheckErrorViewModel.ErrorSources.Anzahl,
                    RessourcenZuweisungCheckErrorViewModel.ErrorTypes.RealZeitraum,
                    false
                )
            );

            // Iterate over the filtered bookings to add detailed error information
            foreach (var item in existingBookings
                .Where(
                    b =>
                            longDate(b.ZeitraumReal.Von) == longDate(checkVon) && longDate(b.ZeitraumReal.Bis) == longDate(checkBis)
                            || (longDate(b.ZeitraumReal.Von) >= longDate(checkVon) && longDate(b.ZeitraumReal.Von) <= longDate(checkBis))
                            || (longDate(b.ZeitraumReal.Bis) >= longDate(checkVon) && longDate(b.ZeitraumReal.Bis) <= longDate(checkBis))
                )
            )
            {
                Priletra.life.data.ValueTypeClasses.NameType personname = null;
                //ValidationLogError werden für den Person und TN hinzugefügt (Universität noch nicht gemacht)
                if (item.QuelleArt == 0 && personNames.TryGetValue(item.QuelleID, out var p))
                    personname = p;
                else if (item.QuelleArt == 4 && tnPersonNames.TryGetValue(item.QuelleID, out var tnp))
                    personname = tnp;

				if (personname == null) personname = new() { Nachname = "unbekannt" };

                errors.Add(new RessourcenZuweisungCheckErrorViewModel(RessourcenZuweisungCheckErrorViewModel.ErrorSources.Zuweisung, RessourcenZuweisungCheckErrorViewModel.ErrorTypes.RealZeitraum, personname.ToString(), false));
            }
        }
        #endregion

        #region [ LocalBookingValidation ]
        /// <summary>
        /// This assumes the availabilities arrive ordered by start. Only consecutive entries are
        /// compared, and they merge only when the next one starts exactly one day after the current
        /// Bis. Example: Bis 3rd, next Von 4th, giving one period. A next Von on the 5th starts a
        /// new period.
        /// </summary>
        private static List<data.ValueTypeClasses.ZeitraumType> MergeFragmentedPeriods(data.EntityClasses.RessourcenVerfügbarkeiten[] availabilities)
        {
            var mergedPeriods = new List<data.ValueTypeClasses.ZeitraumType>();

            foreach (var availability in availabilities)
            {
                // Retrieve the most recent Zeitraum in the merged periods
                var activeZeitraum = mergedPeriods.LastOrDefault();

                // Ensure there is an existing Zeitraum before attempting to merge
                if (activeZeitraum != null)
                {
                    // Check if the begin and end points align and thus can be merged
                    if (activeZeitraum.Bis.Value.AddDays(1) == availability.Zeitraum.Von.Value)
                    {
                        // The last merged element is a copy made below, so extending its Bis does
                        // not change the source availability.
                        activeZeitraum.Bis = availability.Zeitraum.Bis;
                        continue;
                    }
                }

                // Add the current availability as an Zeitraum
                var alteredZeitraum = new data.ValueTypeClasses.ZeitraumType
                {
                    Von = availability.Zeitraum.Von,
                    Bis = availability.Zeitraum.Bis
                };

                mergedPeriods.Add(alteredZeitraum);
            }

            return mergedPeriods;
        }

        /// <summary>
        /// This writes the header, a line break, and then one "- " line per error. The error texts
        /// are appended as given.
        /// </summary>
        private static void BuildHeaderedHtmlList(StringBuilder stringBuilder, string headerText, RessourcenZuweisungCheckErrorViewModel[] errors)
        {
            stringBuilder.Append(headerText);
            stringBuilder.Append("<br/>");

            foreach (var scenarioStep in errors)
                stringBuilder.Append($"<br/>- {scenarioStep.ErrorText}");
        }
		#endregion

		#endregion
	}
}
