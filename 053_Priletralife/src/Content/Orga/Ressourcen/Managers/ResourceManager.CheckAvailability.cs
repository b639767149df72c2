/*
 * Validates one resource booking against the resource's other active bookings and its availability
 * periods, then writes the outcome back onto that booking. CheckAvailabilityAsync loads all data
 * through its own data context and collects names for allocations whose source is a person (kind
 * 0) or a participation record (kind 4). It then runs the overbooking and availability checks and
 * renders any findings as an HTML message split into errors and warnings. The booking's status
 * fields and message are stored in a single SaveChangesAsync call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Resources;

namespace Priletra.life.Content.Orga.Ressourcen.Managers
{
    public partial class ResourceManager
    {
		/// <summary>
		/// True when the period [von, bis) overlaps [checkVon, checkBis); a missing von or bis leaves that side open.
		/// </summary>
		private static bool OverlapsClosedOpen(DateTime? von, DateTime? bis, DateTime checkVon, DateTime checkBis)
			=> (von ?? DateTime.MinValue) < checkBis && (bis ?? DateTime.MaxValue) > checkVon;

		public async Task CheckAvailabilityAsync(int resourceId, int currentBookingId)
		{
			IEnumerable<int> personIds;
			IEnumerable<int> tnIds;
			Dictionary<int, NameType> personNames;
			string errorMessage;

            await using var db = ConnectionManager.NewDataContext("LocalBookingValidation");

			var errorList = new List<RessourcenZuweisungCheckErrorViewModel>();

            var resource = await db.Ressourcen.AsNoTracking().SingleAsync(x => x.ID == resourceId);
			// strictVertical is true only when the resource's default availability mode is 0; it
			// is passed on to IsOverbookedByEvents.
			var strictVertical = resource.VerfügbarkeitsmodusStandard == 0;
			var availabilities = await db.RessourcenVerfügbarkeiten.AsNoTracking().Where(x => x.RessourceID == resourceId && x.Status == 0 && x.StatusState == 1 && !x.TechDaten.Geloescht).OrderBy(x => x.Zeitraum.Von).ToArrayAsync();
			// An allocation counts only if its source still exists and is undeleted: kind 0 needs
			// a person, kind 4 needs a participation record with an undeleted participant. The
			// booking under check is excluded so it is not counted against itself.
			var allocations = await db.RessourcenZuweisung.AsNoTracking().Where(x => ((x.QuelleArt == 0 && db.PersonenBase.Where(y => y.ID == x.QuelleID && y.TechDaten.Geloescht == false).Any()) || (x.QuelleArt == 4 && db.Teilnahmeverlauf.Where(y => y.ID == x.QuelleID && !y.TechDaten.Geloescht && !y.Teilnehmer.TechDaten.Geloescht).Any())) && x.Status != 3 && x.StatusState == 1 && x.RessourceID.HasValue && x.RessourceID == resourceId && !x.TechDaten.Geloescht && x.ID != currentBookingId).ToArrayAsync();

			// Loaded with tracking, unlike the other queries, because its status fields are
			// changed and saved at the end.
			var currentBooking = await db.RessourcenZuweisung.SingleAsync(x => x.ID == currentBookingId);
			personIds = allocations.Where(x => x.QuelleArt == 0).Select(x => x.QuelleID);
			tnIds = allocations.Where(x => x.QuelleArt == 4).Select(x => x.QuelleID).Distinct();

            var events = await db.Teilnahmeverlauf.AsNoTracking()
				.Where(x => tnIds.Contains(x.ID) && x.TeilnehmerID.HasValue)
				.Select(x => new { Id = x.ID, PersonId = x.TeilnehmerID!.Value })
				.ToArrayAsync();

			personIds = personIds.Concat(events.Select(x => x.PersonId)).Distinct();

            personNames = await db.PersonenBase.AsNoTracking().Where(x => personIds.Contains(x.ID)).ToDictionaryAsync(x => x.ID, x => x.Name);

            // Maps each participation record ID to its participant's name, so kind-4 allocations
            // can be named alongside personNames.
            var tnKeysByPerson = events.ToDictionary(x => x.Id, x => personNames[x.PersonId]);

            var fragments = ResourceManager.MergeFragmentedPeriods(availabilities);
			var period = currentBooking.ZeitraumReal;

			// Status 3 skips both checks, so errorList stays empty and the booking receives the
			// no-conflict result.
			if (currentBooking.Status != 3)
			{
				var checkVon = period.Von;
				var checkBis = period.Bis;
				// The overlap check needs both ends, so an open-ended booking skips it but still
				// runs the availability check.
				if (checkVon.HasValue && checkBis.HasValue)
				{
					// Example: an allocation from 10:00 to 12:00 overlaps a 11:00–13:00 booking
					// because 10:00 < 13:00 and 12:00 > 11:00. One ending exactly at 11:00 does
					// not overlap.
					var allocs = allocations.Where(x => OverlapsClosedOpen(x.ZeitraumReal.Von, x.ZeitraumReal.Bis, checkVon.Value, checkBis.Value)).ToArray();
					if (IsOverbookedByEvents(checkVon.Value, checkBis.Value, strictVertical, resource.AnzahlStandard, allocs, availabilities, currentBooking.Anzahl))
						AddOverbookedErrors(errorList, allocations, checkVon, checkBis, personNames, tnKeysByPerson);
				}

				errorList.AddRange(CheckAvailabilitiesAsync(resource, period, fragments));
			}

			if (errorList.Any())
			{
				var log = new StringBuilder("Es sind folgende Konflikte aufgetreten:<br/><br/>");
				var errors = errorList.Where(x => !x.IsWarning).ToArray();
				var warnings = errorList.Where(x => x.IsWarning).ToArray();

				if (errors.Any())
					BuildHeaderedHtmlList(log, "Fehler", errors);
				if (warnings.Any())
				{
					if (errors.Any())
						log.Append("<br/><br/>");
					BuildHeaderedHtmlList(log, "Warnungen", warnings);

				}
				log.Append("<br/><br/>Ändern Sie die Angaben oder stornieren Sie die Buchung.");
				errorMessage = log.ToString();

				// Conflicts set StatusState 2 and ServerStatus 3. A clean check sets them to 1 and
				// 2.
				currentBooking.StatusState = 2;
				currentBooking.ServerStatus = 3;
			}
			else
			{
				currentBooking.StatusState = 1;
				currentBooking.ServerStatus = 2;
				errorMessage = "Die Integritätsprüfung hat keine Konflikte ergeben.";
			}

			currentBooking.ServerHinweis = errorMessage;
			// Stamped with local time, not UTC.
			currentBooking.ServerStatusZeit = DateTime.Now;

			await db.SaveChangesAsync();
		}
	}
}
