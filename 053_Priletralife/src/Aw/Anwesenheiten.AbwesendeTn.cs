/*
 * Computes a participant's absence and attendance data from stored attendance rows and from booked
 * days loaded remotely. holeAbwesendeTn loads last-change rows, groups them by calendar day, and
 * keeps the days a helper marks as absent, together with that day's computed time.
 * getDbAnwesenheitenAsync filters stored rows to a time window and to weekdays, then loads booked
 * days using parameters built by ffGetUrlParams; a flagged problem entry returns early as a single
 * problem day. getAb1TermintagAsync evaluates the first-appointment deadline and may refill the
 * snapshot and re-run itself once. Templates are cached per id in a static dictionary until
 * clearAwVorlageCache empties it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;

namespace Priletra.life.Aw;

public static partial class Anwesenheiten
{
    /// <summary>
    /// Status keys that count toward attendance; holeAbwesendeTn keeps only AnwesenheitOnline and
    /// keinTermin from these when nurFürTermin is set.
    /// </summary>
    private static readonly AnwesendEmawSchluessel[] EmawAwKeys =
    [
        AnwesendEmawSchluessel.Anwesenheit,
        AnwesendEmawSchluessel.AnwesenheitOnline,
        AnwesendEmawSchluessel.AnwesenheitPraesenz,
        AnwesendEmawSchluessel.keinTermin
    ];

    /// <summary>
    /// Shared by every caller and keyed by template id; entries stay until clearAwVorlageCache
    /// runs.
    /// </summary>
    private static readonly Dictionary<int, IEnumerable<AwVorlage>> VorlageCache = [];
    private static Lock                                             dbLock = new Lock();

    public static async Task<TnAwZeiten?> holeAbwesendeTn(int iId, DateTime dtScBeginn, DateTime dtScEnde,
                                                          bool blNurStandardZeiten = true,
                                                          bool nurFürTermin = false,
                                                          bool abErsterTn = false)
    {
        try
        {
            //All values to store
            List<AnwesenheitTnLetzteÄnderung> imDbTz = [];

            // With blNurStandardZeiten the range is unbounded, so every stored row of the
            // participant is loaded, and dtScBeginn/dtScEnde only appear in the returned result.
            DateTime dtFrom = blNurStandardZeiten ? DateTime.MinValue : dtScBeginn;
            DateTime dtTo = blNurStandardZeiten ? DateTime.MaxValue : dtScEnde;

            imDbTz = await Shared.DbContext.AnwesenheitLetzteÄnderung
                                 .Where(aw => aw.fkTeilnehmer == iId && aw.datum >= dtFrom && aw.datum <= dtTo)
                                 .ToListAsync();

            // Without the TermineResowi module, only rows flagged istImApp are considered.
            if (!ModuleTools.istModulDa(AwSchlüssel.TermineResowi))
                imDbTz = imDbTz.Where(x => x.istImApp).ToList();

            // Null is returned here for no rows and again at the end for no absent day, so callers
            // cannot tell the two cases apart.
            if (imDbTz.Count == 0)
                return null;

            AnwesendEmawSchluessel[] iSchlKeys = EmawAwKeys;

            if (nurFürTermin)
                iSchlKeys = iSchlKeys.Where(x => x is AnwesendEmawSchluessel.AnwesenheitOnline or AnwesendEmawSchluessel.keinTermin).ToArray();

            // Groups by date part only, so rows at 08:00 and 14:00 on the same day form one group.
            var awGrp = imDbTz.GroupBy(c => c.datum.Date).ToDictionary(x => x.Key, d => d.ToList()).ToArray();
            List<TnAwTag> lReturn = [];


            foreach (var kvp in awGrp)
            {
                TimeSpan[]? tsAbDoAvgAnwesend = null;

                // Average times are loaded again for every day group; without standard times both
                // bounds passed below are null.
                if (blNurStandardZeiten)
                    tsAbDoAvgAnwesend = await Array.getAvgAbDoAnwesenbg();

                // The full row list is passed together with the group's date, not the group's own
                // rows.
                TimeSpan tsTag = imDbTz.getAbDoVonTagAsync(kvp.Key.Date,
                                                           iSchlKeys,
                                                           tsAbDoAvgAnwesend?[0],
                                                           tsAbDoAvgAnwesend?[1],
                                                           out bool blAbwesend,
                                                           null);

                // Only days the helper reports as absent are collected.
                if (blAbwesend)
                    lReturn.Add(new TnAwTag(kvp.Key, tsTag));
            }

            return lReturn.Count == 0 ? default : new TnAwZeiten(iId, dtScBeginn, dtScEnde, lReturn);
        }
        catch (Exception ex)
        {
            // Any exception is logged and produces null, the same result as having no data.
            await Shared.logException(ex);
            return default;
        }
    }

    public static async Task<(List<AwDay>? lDbAw,
        List<AnwesenheitTnLetzteÄnderung>? lAwLÄ,
        DCollection<TsTagAnwesend>? lAnwesend)?> getDbAnwesenheitenAsync(ScTn scTn,
            DateTime? dtScBeginn,
            DateTime? dtScEnde,
            bool? _,
            bool bAlleAnwesenheiten = false)
    {
        try
        {
            DateTime? dtBeginn = dtScBeginn,
                      dtEnde = dtScEnde;

            // A reversed range throws; the catch below logs it, so the caller receives null.
            if (dtBeginn is not null && dtEnde is not null && dtEnde < dtBeginn)
                throw new QuerySchemaException(Shared.DbContext.Edb.TeilnehmerKontakt.getForeignKeyViolatedText());

            // Weekdays derived from the start date; null disables the weekday filter below.
            DateTime[]?   dateOfWeek = dtScBeginn.getWochentageDesScBeginnAsync();
            // When only one bound is given, both dtFrom and dtTo take that value; with neither,
            // the range is unbounded.
            DateTime      dtFrom     = dtScBeginn ?? dtScEnde ?? DateTime.MinValue;
            DateTime      dtTo       = dtScEnde ?? dtScBeginn ?? DateTime.MaxValue;
            List<AwDay>?  lDbAw      = [];
            List<AwData>? lReadData  = [];
            IEnumerable<AnwesenheitTn>? vglAw = null;

            // With bAlleAnwesenheiten the stored rows are not read; only the remotely booked days
            // are used.
            if (!bAlleAnwesenheiten)
            {
                //All values to store
                List<AnwesenheitTn>? imDbAw = await getDbAnwesenheitenAsync(scTn.fkTeilnehmer, dtFrom, dtTo);

                // No stored rows in the range ends the lookup with null.
                if (imDbAw.NullOrEmpty())
                    return null;


                //Filter Weekdays
                vglAw = imDbAw?.Where(aw => aw.dtDay >= dtFrom
                                         && aw.dtDay <= dtTo
                                         && aw.dtBeginn is not null
                                         && (dtScBeginn is null || aw.dtDay.Date + aw.dtBeginn >= dtScBeginn)
                                         && aw.dtEnde is not null
                                         && (dtScEnde is null || aw.dtDay.Date + aw.dtEnde <= dtScEnde)
                                         && (dateOfWeek is null || dateOfWeek.Any(dtDay => aw.dtDay.Date == dtDay.Date)));

                // A row survives only if both times are set, its day lies in the range, day plus
                // start is not before dtScBeginn, day plus end is not after dtScEnde, and its day
                // is a listed weekday; e.g. dtScBeginn at 09:00 drops a row starting 08:30 that
                // day.
                if (vglAw.NullOrEmpty())
                    return null;
            }

            //Booked Days
            DCollection<TsTagAnwesend>? lAnwesend = await Shared.loadRemoteData(DiRemoteData.TsAnwesend, scTn.fkTeilnehmer, _, ffGetUrlParams(scTn, dateOfWeek ?? [], dtFrom, dtTo)) as DCollection<TsTagAnwesend>;

            // An empty collection returns null, while a null one (no data or a failed cast) lets
            // processing continue.
            if (lAnwesend is not null && lAnwesend.Count == 0)
                return null;

            if (lAnwesend is not null)
            {
                // Finds the first entry with status Probleme whose arbeitsmedizin flag is true; a
                // missing flag counts as false.
                var tsProb = lAnwesend.FirstOrDefault(l => l is { fkStatus: TeilnehmerAnwesendStatus.Probleme } && ((bool?)l.items?.AnwesendInfo?.arbeitsmedizin ?? false));

                // A problem entry with text short-circuits: the result holds only a problem AwDay
                // built from it, an empty change list and the booked days.
                if (tsProb?.items?.AnwesendInfo?.text is not null)
                    return ([new AwDay { blProblemTag = true, strEintrag = tsProb.items.AnwesendInfo.text, dtDay = tsProb.anwTag, id = tsProb.id, iAwMassnahmeId = tsProb.fkAnwesenheitsmassnahmen, anwesendStatus = tsProb.fkStatus }], [], lAnwesend);
            }

            // Compare times are the day's date plus the stored time of day; the ! operators rely
            // on the filter above having dropped rows without times.
            if (!bAlleAnwesenheiten)
            {
                //Read Data
                lReadData = vglAw!.Select(aw => new AwData
                {
                    iAwStatusSchluessel = aw.fkSchluessel,
                    dtDay               = aw.dtDay.Date,
                    dtBeginnCompare     = aw.dtDay.Date + aw.dtBeginn!.Value,
                    dtEndeCompare       = aw.dtDay.Date + aw.dtEnde!.Value,
                    strBeginn           = aw.dtBeginn.ToString(),
                    strEnde             = aw.dtEnde.ToString(),
                    fkAnwMassnahmen     = aw.fkMassnahmen,
                    strSchluesselText   = Shared.Arrays?.Schluessel?[aw.fkSchluessel],
                    blBesondereZeiten = aw.dtDay.Date != scTn.ScBeginn?.Date
                                     || aw.dtDay.Date != scTn.ScEnde?.Date
                                     || aw.dtBeginn  is not null && scTn.ScBeginn is not null && aw.dtBeginn.Value != scTn.ScBeginn.Value.TimeOfDay
                                     || aw.dtEnde    is not null && scTn.ScEnde is not null && aw.dtEnde.Value != scTn.ScEnde.Value.TimeOfDay
                }).ToList();

                // Passed by ref, so the helper may replace the list itself.
                if (lReadData is not null)
                    Shared.fadeSet(ref lReadData);
            }
            else
            {
                // Each booked entry becomes a booked AwData for its date, marked as a holiday when
                // its status is Ferien.
                if (lAnwesend is not null)
                    lReadData = lAnwesend.Select(txt => new AwData
                     {
                         blFerienTag = txt.fkStatus == TeilnehmerAnwesendStatus.Ferien,
                         booked      = true,
                         dtDay       = txt.anwTag.Date
                     }).ToList();
            }

            // The change list slot is always null on this path.
            return (lDbAw, null, lAnwesend);
        }
        catch (Exception ex)
        {
            await Shared.logException(ex);
        }

        return null;
    }

    private static TsAbwesendParams? ffGetUrlParams(ScTn       scTn,
                                                    DateTime[] sWochentage,
                                                    DateTime   dtFrom,
                                                    DateTime   dtTo)
    {
        try
        {
            TsAbwesendParams sAnwParams = new TsAbwesendParams(nSaveParameters.datenübertragung);
            // Weekday numbers (Sunday is 0, so Monday and Wednesday give 1 and 3) go to
            // GetArrayString with ", " as separator; the dates become single-element bracketed
            // strings at midnight; the last two are the local times of day of ScBeginn and ScEnde.
            sAnwParams.IfStrings = [sWochentage.Select(x => (int)x.DayOfWeek).GetArrayString(", "), $"[\"{dtFrom:yyyy-MM-dd}T00:00:00\"]", $"[\"{dtTo:yyyy-MM-dd}T00:00:00\"]", scTn.ScBeginn?.LocalDateTime.TimeOfDay, scTn.ScEnde?.LocalDateTime.TimeOfDay];
            return sAnwParams;
        } catch (Exception e) {
            // On failure null is returned, so the remote load gets no parameters.
            Shared.logException(e);
        }
        
        return null;
    }

    public static (DateTime? dtScBeginn, DateTime? dtScEnde) getBeginnEnde(ScTn scTn, List<AnwesenheitTn> imDb)
    {
        try
        {
            // Missing ScBeginn falls back to the earliest row day and missing ScEnde to the
            // latest; an empty list gives null for that bound.
            DateTime? dtScBeginn = scTn.ScBeginn?.Date ?? imDb.OrderBy(x => x.dtDay.Date).FirstOrDefault()?.dtDay.Date;
            DateTime? dtScEnde   = scTn.ScEnde?.Date   ?? imDb.OrderByDescending(x => x.dtDay.Date).FirstOrDefault()?.dtDay.Date;

            return (dtScBeginn, dtScEnde);
        }
        catch (Exception ex)
        {
            Shared.logException(ex);
        }

        return default;
    }

    public static async Task<ZeiterfassungAw?> getAb1TermintagAsync(int iId, DateTime dt1Kontakt,
        DateTime dtScBeginn, DateTime dtScEnde,
        bool blAnwesend, //Defines kStatusSnapshot
        bool blKnÄndern,
        NSimpleBool nBuch,
        bool? blDontReReadAbsent = false, bool? _1Printed = null)
    {
        var   awMA = await Shared.readDbTeilnehmer.Aw.AsNoTracking().FirstOrDefaultAsync(pt => pt.fkTeilnehmer == iId);
        Todor todor;

        // A null _1Printed passes false; false passes true.
        var res = await checkAb1Termintag(dtScBeginn, dt1Kontakt, iId, nBuch, !_1Printed ?? false);

        if (res == null)
            return null;

        var (nErg, istDavor, dtSnapDatum, tsSnapAb, tsSnapDo) = res ?? default;
        var (todors, strSnapEintrag) = istDavor
                                           ? res?.getTodorSj()
                                           : res?.getTodorNein(blAnwesend, out kStatusSnapshot _, tsSnapAb, tsSnapDo);

        if (todors is null)
            return null;

        ZeiterfassungAw sReturn;

        switch (nErg)
        {
            case ErgebnisFristAw.Ok:
            case ErgebnisFristAw.Ok1TAnwesend:
                // Ok uses the Sj icon, Ok1TAnwesend the Nsj icon.
                todor = new Todor(nErg == ErgebnisFristAw.Ok ? Todor.iIconSj : Todor.iIconNsj);

                sReturn = awMA == null || IstLeer(awMA) || (blKnÄndern && InAwMomentUngültig(awMA))
                              ? new ZeiterfassungAw(todors, ErgebnisFrist.OkAbsent, strSnapEintrag)
                              : new ZeiterfassungAw(todor,  ErgebnisFrist.Ok,       strSnapEintrag);

                // The snapshot is refilled and the method calls itself with blDontReReadAbsent
                // true, which fails this check, so at most one re-read happens.
                if ((nBuch == NSimpleBool.snap || sReturn.erg == ErgebnisFrist.OkAbsent) && blDontReReadAbsent != true)
                {
                    nBuch = NSimpleBool.same;
                    Anwesenheiten.fülleAnwesenheitenSnapshot(iId, dtScBeginn, dtScEnde, blKnÄndern, nBuch);

                    return await getAb1TermintagAsync(iId, dt1Kontakt, dtScBeginn, dtScEnde, blAnwesend, blKnÄndern, nBuch, true, _1Printed);
                }

                return sReturn;

            case ErgebnisFristAw.FristAbgelaufen:
            case ErgebnisFristAw.Kein1TAnwesend:
                sReturn = new ZeiterfassungAw(todors, ErgebnisFrist.OkAbsent, strSnapEintrag);

                // Only in snap mode, and not during the re-read, the local snapshot is updated
                // with "II" when blKnÄndern is set, otherwise "I".
                if (nBuch                            == NSimpleBool.snap && blDontReReadAbsent != true)
                    Datenübertragung.DatentransferLokalSnapshot.aktualisiereSnapAnwesenheitenAnwesend(iId, dt1Kontakt, blKnÄndern ? "II" : "I");

                return sReturn;

            // Any other result yields null.
            default:
                return null;
        }
    }

    private static AwVorlage[] getVorlagen(int iId)
    {
        // Each call returns a new array copied from the cached sequence.
        if (VorlageCache.TryGetValue(iId, out IEnumerable<AwVorlage>? vl))
            return vl.ToArray();

        // 2. Teuer, aber einmalig  → in den Cache schreiben
        VorlageCache[iId] =
            Shared.DbContext.Edb.AnwesenheitVorlageTeilnehmerSet.Where(x => x.fkVorlage == iId).ToArray();

        // The database query runs once per id; later calls are served from the cache.
        return VorlageCache[iId].ToArray();
    }

    /// <summary>
    /// Empties the cache for all ids, so the next getVorlagen call queries the database again.
    /// </summary>
    public static void clearAwVorlageCache() => VorlageCache.Clear();
}
