/*
 * Exposes the attendance data of one participation record as a report token. LoadData reads the
 * record's order id, the attendance rows inside the reference window and every key those rows
 * point to. It then links each key onto its row and builds one day token for each calendar day of
 * the window. The window comes from override dates if set, else from the tokenizer's reference
 * period, else from the month of the reference date or today. Summe, Tage and Schlüssel read the
 * fields that LoadData fills, so they stay null or empty until it has run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure;
using Raldero.Tokens;
using Raldero.Types.Attributes;
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Anwesenheiten", "Anwesenheiten")]
    [Description(
        "Hiermit können Sie Angaben zu Anwesenheiten ermitteln. Als Parameter kann ein Referenzzeitraum übergeben werden."
    )]
    public class AwToken : TokenBase, IExternalAnwToken, IExternalToken, IStringParameter2<AwToken>, IStringParameter0
    {
        private AwSummen[]? Data;
        /// <summary>
        /// Key entities referenced by the loaded rows; null until LoadData runs.
        /// </summary>
        private List<AnwesenheitsschluesselMassnahmen>? schlüssel;
        /// <summary>
        /// Order id of the participation record, set by LoadData; null before that, or when no
        /// record matched and exceptions are suppressed.
        /// </summary>
        private int? auftragId;
        /// <summary>
        /// One day token per day of the window, in date order, built at the end of LoadData.
        /// </summary>
        private List<AwTagToken>? calendar;

        /// <summary>
        /// Set only by the private constructor that GetValue(string, string) uses; when present
        /// they take precedence over the tokenizer's period.
        /// </summary>
        private readonly DateTime? OverrideRefBeginn;
        private readonly DateTime? OverrideRefEnde;
        private readonly AwSumToken? OverrideSumme;

        [DontShowInReport]
        public override string PrimaryTokenname => "Aw";

        [DontShowInReport]
        public override bool SupportsLoadData => true;

        [DontShowInReport]
        public override bool IsRootToken => false;

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

        public AwToken(Tokenizer Tokenizer, AwSummen[] awSummen)
            : this(Tokenizer)
        {
            Data = awSummen;
        }

        public AwToken(Tokenizer? Tokenizer)
            : base(Tokenizer) { }

        /// <summary>
        /// Used by GetValue(string, string) to build a token with a fixed window and a precomputed
        /// sum token.
        /// </summary>
        private AwToken(
            Tokenizer? Tokenizer,
            DateTime overrideRefBeginn,
            DateTime overrideRefEnde,
            AwSumToken? overrideSumme
        )
            : this(Tokenizer)
        {
            OverrideRefBeginn = overrideRefBeginn;
            OverrideRefEnde = overrideRefEnde;
            OverrideSumme = overrideSumme;
        }

        /// <summary>
        /// True only when the tokenizer's period is unbounded at both ends: the begin date is
        /// DateTime.MinValue and the end, taken to end of day, is DateTime.MaxValue.
        /// </summary>
        private bool refPeriodNotSet =>
            Tokenizer?.ReferencePeriodBegin.Date == DateTime.MinValue
            && Tokenizer.ReferencePeriodEnd.EndOfDay() == DateTime.MaxValue;

        /// <summary>
        /// With no override and an unbounded period, a reference date on day 15 of a month gives a
        /// window from the first to the last day of that month.
        /// </summary>
        private DateTime refStart =>
            OverrideRefBeginn
            ?? (
                refPeriodNotSet
                    ? (Tokenizer?.ReferenceDate ?? DateTime.Now.Date).FirstDayInMonth()
                    : Tokenizer!.ReferencePeriodBegin.Date
            );

        /// <summary>
        /// Unlike the override, a tokenizer period end is stretched to end of day so that rows
        /// dated later on the last day still fall inside the window.
        /// </summary>
        private DateTime refEnd =>
            OverrideRefEnde
            ?? (
                refPeriodNotSet
                    ? (Tokenizer?.ReferenceDate ?? DateTime.Now.Date).LastDayInMonth()
                    : Tokenizer!.ReferencePeriodEnd.Date.EndOfDay()
            );

        [Description(
            "Gibt an, für welchen Zeitraum die ausgegebenen Daten gelten. Wenn der Referenzzeitraum unbestimmt ist, wird automatisch der aktuelle Monat verwendet."
        )]
        public ZeitraumToken Zeitraum =>
            new(Tokenizer, refStart, refEnd, "d");

        [Description("Gibt Werte zu einem bestimmten Anwesenheit-Summenschlüssel zurück.")]
        public AwSumToken? Summe =>
            OverrideSumme
            ?? (
                auftragId.HasValue ? new AwSumToken(Tokenizer, auftragId.Value) : null
            );

        [Description(
            "Gibt die Tage inkl. ihrer Anwesenheitsinformationen zurück. Die Anzahl der Tage entspricht dem Referenzzeitraum."
        )]
        public ListToken<AwTagToken> Tage =>
            new(Tokenizer, calendar?.ToArray() ?? Array.Empty<AwTagToken>());

        [Description(
            "Gibt die infrage kommenden Ausprägungen der Anwesenheiten aus. Diese Liste kann z.B. für Legenden verwendet werden."
        )]
        public ListToken<AwSchlüsselToken> Schlüssel =>
            new(Tokenizer, schlüssel?.Select(x => new AwSchlüsselToken(Tokenizer, x)).ToArray());

        /// <summary>
        /// Runs three queries on one context: the order id, the attendance rows in the window, then
        /// the keys those rows use. It finishes by filling the calendar.
        /// </summary>
        public override async Task LoadData(object? PrimaryKey)
        {
            List<int> schlüsselIds;
            // Stored first, because the queries below filter by PrimaryKeyInt.
            this.PrimaryKey = PrimaryKey;
            // A fresh context for each call; the finally block disposes it even when a lookup
            // throws.
            var ctx = ConnectionManager.NewDataContext();

            try
            {
                var query =
                    from q in ctx.Teilnahmeverlauf.AsNoTracking()
                    where q.ID == PrimaryKeyInt
                    select new { q.AuftragID, q.Zeitraum };
                // Yields null when no record exists; EF Core throws if more than one row matches.
                var result = await query.SingleOrDefaultAsync();

                auftragId = result?.AuftragID;
                // With SuppressExceptions set, a missing order leaves auftragId null, so Summe
                // returns null, and loading goes on.
                if (auftragId is null && !Tokenizer.SuppressExceptions)
                    throw new Exception(
                        $"Der Auftrag für Tn-Id {PrimaryKeyInt}´konnte nicht ermittelt werden."
                    );
                // Both bounds are inclusive.
                var queryAw =
                    from q in ctx.AnwesenheitTnLetzteÄnderung.AsNoTracking()
                    where q.TeilnahmeverlaufID == PrimaryKeyInt
                        && q.Datum >= refStart
                        && q.Datum <= refEnd
                    select q;
                var data = await queryAw.ToArrayAsync();

                // Collects the ids from all four key columns and drops nulls and duplicates, so
                // one query fetches every key needed. For example, rows with primary keys 3 and 5,
                // planning key 3 and no secondary keys give {3, 5}.
                schlüsselIds =
                [
                    .. data.Select(x => x.AnwesenheitsschluesselID)
                        .Concat(data.Select(x => x.AnwesenheitsschluesselSekundärID))
                        .Concat(data.Select(x => x.PlanungsschluesselID))
                        .Concat(data.Select(x => x.PlanungsschluesselSekundärID))
                        .Where(x => x.HasValue)
                        .Distinct()
                        .Select(x => x.GetValueOrDefault()),
                ];
                // The id list becomes an IN filter; an empty list returns no keys.
                var queryA =
                    from q in ctx.AnwesenheitsschluesselMassnahmen.AsNoTracking()
                    where schlüsselIds.Contains(q.ID)
                    select q;
                schlüssel = await queryA.ToListAsync();
                // Attaches the fetched keys to each row's navigation properties so the day tokens
                // can read them; the keys were loaded without tracking, so nothing wires them up
                // automatically.
                foreach (var item in data)
                {
                    if (item.AnwesenheitsschluesselID.HasValue)
                    {
                        // At most one match is possible here, because the key ids are unique
                        // primary keys.
                        item.Anwesenheitsschluessel = schlüssel.SingleOrDefault(x =>
                            x.ID == item.AnwesenheitsschluesselID
                        );
                        // When exceptions are suppressed, an unmatched key leaves the navigation
                        // property null.
                        if (item.Anwesenheitsschluessel is null && !Tokenizer.SuppressExceptions)
                            throw new Exception(
                                $"Der primäre Anwesenheitsschlüssel mit der Id {item.AnwesenheitsschluesselID}´ wurde nicht im Auftrag Id {auftragId} gefunden."
                            );
                    }

                    if (item.AnwesenheitsschluesselSekundärID.HasValue)
                    {
                        item.AnwesenheitsschluesselSekundär = schlüssel.SingleOrDefault(x =>
                            x.ID == item.AnwesenheitsschluesselSekundärID
                        );
                        if (
                            item.AnwesenheitsschluesselSekundär is null
                            && !Tokenizer.SuppressExceptions
                        )
                            throw new Exception(
                                $"Der sekundäre Anwesenheitsschlüssel mit der Id {item.AnwesenheitsschluesselSekundärID}´ wurde nicht im Auftrag Id {auftragId} gefunden."
                            );
                    }

                    if (item.PlanungsschluesselID.HasValue)
                    {
                        item.Planungsschluessel = schlüssel.SingleOrDefault(x =>
                            x.ID == item.PlanungsschluesselID
                        );
                        if (item.Planungsschluessel is null && !Tokenizer.SuppressExceptions)
                            throw new Exception(
                                $"Der sekundäre Anwesenheitsschlüssel mit der Id {item.PlanungsschluesselID}´ wurde nicht im Auftrag Id {auftragId} gefunden."
                            );
                    }

                    if (item.PlanungsschluesselSekundärID.HasValue)
                    {
                        item.PlanungsschluesselSekundär = schlüssel.SingleOrDefault(x =>
                            x.ID == item.PlanungsschluesselSekundärID
                        );
                        if (item.PlanungsschluesselSekundär is null && !Tokenizer.SuppressExceptions)
                        {
                            throw new Exception(
                                $"Der Planungsschlüssel mit der Id {item.PlanungsschluesselSekundärID}´ wurde nicht im Auftrag Id {auftragId} gefunden."
                            );
                        }
                    }
                }

                // Counts whole calendar days. For a 30-day month whose end is at 23:59:59, the
                // difference is 29 days plus a fraction, so .Days is 29 and days is 30.
                var days = (refEnd - refStart).Days + 1;
                calendar = new(days);
                for (var i = 0; i < days; i++)
                {
                    var checkDate = refStart.AddDays(i);
                    // Matches on the date part of the row; if several rows share a day, only the
                    // first one is used.
                    var item = data.FirstOrDefault(x => x.Datum.Date == checkDate);
                    // A day without a row gets a placeholder with zero minutes, so Tage always has
                    // exactly one entry per day of the window.
                    if (item is null)
                    {
                        calendar.Add(
                            new AwTagToken(
                                Tokenizer,
                                new AnwesenheitTnLetzteÄnderung
                                {
                                    Datum = checkDate,
                                    TeilnahmeverlaufID = PrimaryKeyInt,
                                    AwMinuten = 0,
                                    FehlMinuten = 0,
                                    PlanAwMinutenSekundär = 0,
                                    FehlMinutenSekundär = 0,
                                }
                            )
                        );
                    }
                    else
                    {
                        calendar.Add(new(Tokenizer, item));
                    }
                }
            }
            finally
            {
                if (ctx is not null)
                    await ctx.DisposeAsync();
            }
        }

        /// <summary>
        /// Parses both strings with the current UI culture. If Beginn does not parse, the token
        /// itself is returned unchanged. If only Ende fails, today is used as the end. The sum
        /// token is built only when auftragId is already known, which means LoadData must have run
        /// on this instance. The returned token carries the override window, but its own calendar
        /// and keys are empty until it is loaded.
        /// </summary>
        public AwToken GetValue(string Beginn, string Ende)
        {
            var parsedBeginn = DateTime.TryParse(
                Beginn,
                System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat,
                out var dtBeginn
            );
            var parsedEnde = DateTime.TryParse(
                Ende,
                System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat,
                out var dtEnde
            );

            if (parsedBeginn)
            {
                var sum =
                    auftragId is null ? null : new AwSumToken(Tokenizer, auftragId.Value, dtBeginn, parsedEnde ? dtEnde : DateTime.Now.Date);
                return new AwToken(
                    Tokenizer,
                    dtBeginn,
                    parsedEnde ? dtEnde : DateTime.Now.Date,
                    sum
                );
            }

            return this;
        }

        /// <summary>
        /// Shown when the token is printed without being extended, telling the user to add a member
        /// such as Summe.
        /// </summary>
        public override string ToString()
        {
            return "Der Aw-Platzhalter muss erweitert werden, z.B. mit .Summe(\"A\")";
        }

        /// <summary>
        /// Parameterless form of the interface method; returns this token unchanged.
        /// </summary>
        public object GetValue()
        {
            return this;
        }

        /// <summary>
        /// Explicit interface member that passes the base key through to IExternalToken.
        /// </summary>
        object? IExternalToken.PrimaryKey => PrimaryKey;
    }
}
