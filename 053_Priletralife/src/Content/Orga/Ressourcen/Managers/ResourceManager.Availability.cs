/*
 * Re-checks a resource's active bookings against its availability periods, then records the result
 * on the resource and the periods. Undeleted availability periods are merged into continuous
 * spans, and each qualifying booking's real time span is checked against them. Any errors and
 * warnings become an HTML message. Availability periods with a non-zero status are then marked as
 * failed or cleared, depending on whether anything was found. Everything is saved in one
 * SaveChangesAsync call on a single context.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Priletra.life.Content.Orga.Ressourcen.Managers;

public partial class ResourceManager
{
    #region Verfügbarkeiten

    public async Task ValidateResourceAvailabilties(int resourceId)
    {
        var errors = new List<RessourcenZuweisungCheckErrorViewModel>();

        await using var db = ConnectionManager.NewDataContext("LocalResourceValidation");

        // SingleAsync throws if the resource ID does not exist.
        var r = await db.Ressourcen.SingleAsync(x => x.ID == resourceId);

        // These entities are tracked, so the status changes made below are persisted by the final
        // save.
        var availableperionds = await db.RessourcenVerfügbarkeiten.Where(x => x.RessourceID == resourceId
        && x.TechDaten.Geloescht == false)
            .OrderBy(x => x.Zeitraum.Von).ToArrayAsync();

        //Prüfung nur für aktuelle Zuweisungen
        var bookings = await db.RessourcenZuweisung.AsNoTracking().Where(x => ((x.QuelleArt == 0 && db.PersonenBase
        .Where(y => y.ID == x.QuelleID && y.TechDaten.Geloescht == false).Any())
        || (x.QuelleArt == 4 && db.Teilnahmeverlauf.Where(y => y.ID == x.QuelleID
        && y.TechDaten.Geloescht == false && y.Teilnehmer.TechDaten.Geloescht == false).Any()))
        && x.Status != 3 && x.StatusState == 1
        && x.RessourceID.HasValue && x.RessourceID == resourceId
        && x.TechDaten.Geloescht == false).ToArrayAsync();

        // Merging lets a booking covered by two adjoining periods be compared against one
        // continuous span.
        var availablePeriodsMerged = MergeFragmentedPeriods(availableperionds);

        foreach (var b in bookings)
        {
            errors.AddRange(CheckAvailabilitiesAsync(r, b.ZeitraumReal, availablePeriodsMerged));
        }

        // Deferred query over the loaded array; periods with status 0 are left unchanged in both
        // branches.
        var avs = availableperionds.Where(x => x.Status != 0);

        string information;

        if (errors.Any())
        {
            var stringBuilder = new StringBuilder("Es sind folgende Konflikte aufgetreten:<br/><br/>");

            var errorItems = errors.Where(x => !x.IsWarning).ToArray();
            var warningItems = errors.Where(x => x.IsWarning).ToArray();

            if (errorItems.Any())
            {
                BuildHeaderedHtmlList(stringBuilder, "Fehler", errorItems);
            }

            if (warningItems.Any())
            {
                // The separator is added only when an error section precedes the warnings.
                if (errorItems.Any())
                {
                    stringBuilder.Append("<br/><br/>");
                }

                BuildHeaderedHtmlList(stringBuilder, "Warnungen", warningItems);
            }

            stringBuilder.Append("<br/><br/>Ändern Sie die Angaben oder stornieren Sie die Buchung.");

            information = stringBuilder.ToString();

            // Conflicts set StatusState 2 and ServerStatus 3, but Status stays as it was.
            foreach (var av in avs)
            {
                av.StatusState = 2;
                av.ServerStatus = 3;
                av.ServerStatusZeit = DateTime.Now;
            }
        }
        else
        {
            information = "Die Integritätsprüfung hat keine Konflikte ergeben.";

            foreach (var av in avs)
            {
                av.Status = 0;
                av.StatusState = 1;
                av.ServerStatus = 2;
                av.ServerStatusZeit = DateTime.Now;
            }
        }

        // The message is inserted into the JSON text without escaping.
        r.Eigenschaften = "{\"ServerInfo\":\"" + information + "\"}";

        await db.SaveChangesAsync();
    }

    /// <summary>
    /// Sorts by start, skips invalid spans, and joins overlapping or touching spans. For example,
    /// 8–12, 11–14 and 15–16 become 8–14 and 15–16.
    /// </summary>
    private static List<ZeitraumType> MergeFragmentedPeriods(IEnumerable<RessourcenVerfügbarkeiten> availablePeriods)
    {
        var checkapps = availablePeriods.OrderBy(x => x.Zeitraum.Von).ToArray();

        var merged = new List<ZeitraumType>();

        var prev = new ZeitraumType();

        for (var i = 0; i < checkapps.Length; i++)
        {
            var current = checkapps[i].Zeitraum;

            if (!current.IsValidTimespan)
                continue;

            if (i == 0 || !prev.IsValidTimespan)
            {
                merged.Add(current);

                prev = current;

                continue;
            }

            // Touching counts as overlapping: a span ending at 12 joins one starting at 12.
            if (prev.Bis >= current.Von)
            {
                // Keeps the later end, so a span fully inside the previous one does not shorten
                // it.
                prev = new ZeitraumType(prev.Von, current.Bis > prev.Bis ? current.Bis : prev.Bis);

                // Replaces the last merged entry with the widened span.
                merged.RemoveAt(merged.Count - 1);
                merged.Add(prev);

                continue;
            }

            merged.Add(current);
            prev = current;
        }

        return merged;
    }

    #endregion
}
