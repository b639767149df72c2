/*
 * Loads attendance rows for a set of Teilnahmeverlauf IDs and merges them into AwBlock objects.
 * The class attributes describe the query: rows from AnwesenheitTn filtered by ID list and
 * Herkunft flags, left-joined to remark texts of Art 1 and 2, to the order's Anzeigename, and to a
 * later same-day row that changed the relevant key or minutes. LoadSafe runs that query, keeps
 * either plan or attendance values per row, and groups matching days into one block.
 * LoadNextHerkunftSafe finds a free Herkunft value next to the existing values that contain a
 * given flag.
 */
using Priletra.life.Aw;
using Priletra.life.data;
using Priletra.life.data;

namespace Priletra.life;

// The Overwrite join matches a later row of the same participation and date. For rows whose
// Herkunft shares bits with @p1, it compares the plan key and plan minutes; otherwise it compares
// the attendance key, attendance minutes and absence minutes. A match therefore means a later
// entry differs in those values. The WHERE keeps only rows whose Herkunft shares a bit with @p0.
[FROM(ZALLELIO.AnwesenheitTn)]
[JOIN(ZALLELIO.AnwesenheitTn, ZALLELIO.AnwesenheitTnTexte, "BemText", "BemText.TagTeilnahmeverlaufID = AnwesenheitTn.TeilnahmeverlaufID AND BemText.TagDatum = AnwesenheitTn.Datum AND BemText.TAGHerkunft = AnwesenheitTn.Herkunft AND BemText.TechDatenGeloescht = 0 AND BemText.Art = 1", JOIN.Jointype.LeftOuter)]
[JOIN(ZALLELIO.AnwesenheitTn, ZALLELIO.AnwesenheitTnTexte, "SacText", "SacText.TagTeilnahmeverlaufID = AnwesenheitTn.TeilnahmeverlaufID AND SacText.TagDatum = AnwesenheitTn.Datum AND SacText.TAGHerkunft = AnwesenheitTn.Herkunft AND SacText.TechDatenGeloescht = 0 AND SacText.Art = 2", JOIN.Jointype.LeftOuter)]
[JOIN(ZALLELIO.AnwesenheitTn, ZALLELIO.AnwesenheitTn, "Overwrite", "Overwrite.TeilnahmeverlaufID = AnwesenheitTn.TeilnahmeverlaufID AND Overwrite.Datum = AnwesenheitTn.Datum AND NOT EXISTS (SELECT * FROM ZALLELIO.AnwesenheitTn WHERE Overwrite.TeilnahmeverlaufID = AnwesenheitTn.TeilnahmeverlaufID AND Overwrite.Datum = AnwesenheitTn.Datum AND Overwrite.LetzteAenderung < AnwesenheitTn.LetzteAenderung) AND Overwrite.LetzteAenderung > AnwesenheitTn.LetzteAenderung AND (((AnwesenheitTn.Herkunft & @p1) > 0 AND (Overwrite.PlanungsschluesselID <> AnwesenheitTn.PlanungsschluesselID OR Overwrite.PlanAwMinuten <> AnwesenheitTn.PlanAwMinuten)) OR ((AnwesenheitTn.Herkunft & @p1) = 0 AND (Overwrite.AnwesenheitsschluesselID <> AnwesenheitTn.AnwesenheitsschluesselID OR Overwrite.AwMinuten <> AnwesenheitTn.AwMinuten OR Overwrite.FehlMinuten <> AnwesenheitTn.FehlMinuten)))", JOIN.Jointype.LeftOuter)]
[JOIN(ZALLELIO.AnwesenheitTn, QBASE.Teilnahmeverlauf, "Teilnahmeverlauf.ID = AnwesenheitTn.TeilnahmeverlaufID")]
[JOIN(QBASE.Teilnahmeverlauf, QBASE.Auftraege, 3, JOIN.Jointype.LeftOuter)]
[WHERE(ZALLELIO.AnwesenheitTn, "TeilnahmeverlaufID IN ", " (SELECT ID FROM @IDList1) ", " AND ", ZALLELIO.AnwesenheitTn, "Herkunft & ", " @p0 ", " > 0")]
public class AwBlockLoadClass : LoadClassBase
{
    // TvID, Herkunft and Datum are the ID columns that together identify one loaded day.
    [COLUMN(ZALLELIO.AnwesenheitTn, nameof(Priletra.life.data.EntityClasses.AnwesenheitTn.TeilnahmeverlaufID), ID = true)]
    public int TvID { get; set; }
    [COLUMN(ZALLELIO.AnwesenheitTn, nameof(Priletra.life.data.EntityClasses.AnwesenheitTn.Herkunft), ID = true)]
    public int Herkunft { get; set; }

    [COLUMN(ZALLELIO.AnwesenheitTn, nameof(Priletra.life.data.EntityClasses.AnwesenheitTn.Datum), ID = true)]
    public DateTime Datum { get; set; }
    [COLUMN(QBASE.Auftraege, nameof(Priletra.life.data.EntityClasses.Auftraege.Anzeigename))]
    public string? Auftrag { get; set; }

    [COLUMN(ZALLELIO.AnwesenheitTn, nameof(Priletra.life.data.EntityClasses.AnwesenheitTn.LetzteAenderung))]
    public DateTime Created { get; set; }

    [COLUMN(ZALLELIO.AnwesenheitTn, nameof(Priletra.life.data.EntityClasses.AnwesenheitTn.PlanungsschluesselID))]
    public int? PlKeyID { get; set; }
    [COLUMN(ZALLELIO.AnwesenheitTn, nameof(Priletra.life.data.EntityClasses.AnwesenheitTn.AnwesenheitsschluesselID))]
    public int? AwKeyID { get; set; }

    [COLUMN(ZALLELIO.AnwesenheitTn, nameof(Priletra.life.data.EntityClasses.AnwesenheitTn.AwMinuten))]
    public int? AWMinuten { get; set; }
    [COLUMN(ZALLELIO.AnwesenheitTn, nameof(Priletra.life.data.EntityClasses.AnwesenheitTn.PlanAwMinuten))]
    public int? PlanMinuten { get; set; }
    [COLUMN(ZALLELIO.AnwesenheitTn, nameof(Priletra.life.data.EntityClasses.AnwesenheitTn.FehlMinuten))]
    public int? FehlMinuten { get; set; }

    [COLUMN("BemText.Text")]
    public string? Bemerkungen { get; set; }
    [COLUMN("SacText.Text")]
    public string? Sachverhalten { get; set; }

    // A value here means the Overwrite join found a later, differing row for the same day; null
    // means no such row exists.
    [COLUMN("Overwrite.TeilnahmeverlaufID")]
    public int? IstAktuell { get; set; }

    // Reads only Herkunft, for rows of the given IDs whose Herkunft contains every bit of @p0.
    [FROM(ZALLELIO.AnwesenheitTn)]
    [WHERE(ZALLELIO.AnwesenheitTn, "TeilnahmeverlaufID IN ", " (SELECT ID FROM @IDList1) ", " AND ", ZALLELIO.AnwesenheitTn, "Herkunft & ", " @p0 ", " = ", " @p0 ")]
    private class AWBlockLoadHerkunftClass : LoadClassBase
    {
        [COLUMN(ZALLELIO.AnwesenheitTn, nameof(Priletra.life.data.EntityClasses.AnwesenheitTn.Herkunft))]
        public int Herkunft { get; set; }

        /// <summary>
        /// Min and Max fall back to the flag and to flag - 1 when no row matches. If the smallest
        /// matching Herkunft lies above the flag, the value just below it is returned; otherwise
        /// the value above the largest is returned. With flag F, no rows give F, rows F+2 and F+5
        /// give F+1, and rows F and F+1 give F+2.
        /// </summary>
        public static int LoadNextHerkunftSafe(IEnumerable<int> TVIDs, int HerkunftsFlag, QlDataContext db)
        {
            var ret = QlDataContext.ExecuteFunction(Tuple.Create(db, TVIDs, HerkunftsFlag), (x) =>
            {
                return new[] {
                    Min<AWBlockLoadHerkunftClass>(x.Item1, [x.Item3], [x.Item2]) ?? x.Item3,
                    Max<AWBlockLoadHerkunftClass>(x.Item1, [x.Item3], [x.Item2]) ?? x.Item3 - 1
                    };
            });

            if (ret[0] > HerkunftsFlag)
                return ret[0] - 1;
            else
                return ret[1] + 1;
        }
    }

    public static Aw.AwBlock[] LoadSafe(IEnumerable<int> TVIDs, QlDataContext db)
    {
        // An empty ID list returns no blocks without running the query.
        if (!TVIDs.Any())
            return [];

        // A row counts as a plan row when Herkunft contains every bit of 1073741824. Plan rows
        // without PlKeyID and other rows without AwKeyID are dropped. The projection keeps only
        // the values of the row's mode: plan rows get 0 attendance and absence minutes and no
        // Sachverhalten, and other rows get 0 plan minutes. Rows are then grouped by all remaining
        // values including Created, so days share a block only when key, minutes, texts, order and
        // change time all match.
        var LoadedDays = QlDataContext.ExecuteFunction(Tuple.Create(db, TVIDs), (x) =>
        {
            return Load<AwBlockLoadClass>(x.Item1, [1610612736, 1073741824], [x.Item2]);
        })
        .Select(day => new { day, PlanMode = (day.Herkunft & 1073741824) == 1073741824 })
        .Where(a => (a.PlanMode && a.day.PlKeyID.HasValue) || (!a.PlanMode && a.day.AwKeyID.HasValue))
        .Select(a => new { a.PlanMode, a.day.IstAktuell, a.day.Datum, a.day.TvID, a.day.Herkunft, a.day.Created, a.day.Bemerkungen, KeyID = a.PlanMode ? a.day.PlKeyID!.Value : a.day.AwKeyID!.Value, a.day.Auftrag, AWMinuten = a.PlanMode ? 0 : a.day.AWMinuten, FehlMinuten = a.PlanMode ? 0 : a.day.FehlMinuten, PlanMinuten = a.PlanMode ? a.day.PlanMinuten : 0, Sachverhalten = a.PlanMode ? null : a.day.Sachverhalten })
        .GroupBy(b => new { b.Herkunft, b.Created, b.PlanMode, b.KeyID, b.Auftrag, b.AWMinuten, b.PlanMinuten, b.FehlMinuten, b.Bemerkungen, b.Sachverhalten },
                 b => new { b.IstAktuell, b.Datum, b.TvID });

        // Each group becomes one block. For example, one key with equal minutes saved with the
        // same Created for two participants over three days yields one block with two TVIDs and
        // three InternDates. OverrideKeys is true only when no day in the group has a later
        // differing row.
        return LoadedDays.Select(g => new AwBlock
        {
            KeyID = g.Key.KeyID,
            AWMinuten = g.Key.AWMinuten,
            FehlMinuten = g.Key.FehlMinuten,
            PlanMinuten = g.Key.PlanMinuten,
            Herkunft = g.Key.Herkunft,
            IsParentKeyID = false,
            PlanMode = g.Key.PlanMode,
            Bemerkungen = g.Key.Bemerkungen,
            Sachverhaltensaufklaerung = g.Key.Sachverhalten,
            OverrideKeys = !g.Any(x => x.IstAktuell.HasValue),
            Auftrag = g.Key.Auftrag,
            TVIDs = g.Select(x => x.TvID).Distinct().ToArray(),
            InternDates = g.Select(x => x.Datum).Distinct().ToArray()
        }).ToArray();
    }

    public static int LoadNextHerkunftSafe(IEnumerable<int> TVIDs, int HerkunftsFlag, QlDataContext db)
    {
        // With no IDs the flag itself is returned, the same result the query gives when it finds
        // no rows.
        if (!TVIDs.Any())
            return HerkunftsFlag;

        return AWBlockLoadHerkunftClass.LoadNextHerkunftSafe(TVIDs, HerkunftsFlag, db);
    }
}
