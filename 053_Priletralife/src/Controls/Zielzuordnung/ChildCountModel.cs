/*
 * Counts, for each parent entry, the EntryLinks rows whose child still exists undeleted in one of
 * three tables, chosen by child type 0, 1 or 2. The class attributes describe the query. Load
 * passes the parent IDs as list parameter @IDList1 and the parent type as @p0. LoadSafe runs the
 * same Load through QlDataContext.ExecuteFunction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data;
using static Priletra.life.data.JOIN;
using Raldero.Enums;

namespace Priletra.life.Controls.Zielzuordnung
{
    /// <summary>
    /// Each left outer join matches only one ChildEntryType. The WHERE clause keeps a link only
    /// when one of the joined IDs is non-null, so links to deleted or missing children are not
    /// counted.
    /// </summary>
    [FROM(ZALLELIO.EntryLinks)]

    [JOIN(ZALLELIO.EntryLinks, ZALLELIO.EntryBase, "EntryBase.TechDatenGeloescht = 0 AND EntryLinks.ChildEntryID = EntryBase.ID AND EntryLinks.ChildEntryType = 0", Jointype.LeftOuter)]
    [JOIN(ZALLELIO.EntryLinks, ZALLELIO.EintraegeBase, "EintraegeBase.TechDatenGeloescht = 0 AND EntryLinks.ChildEntryID = EintraegeBase.ID AND EntryLinks.ChildEntryType = 1", Jointype.LeftOuter)]
    [JOIN(ZALLELIO.EntryLinks, ZALLELIO.Zielvereinbarungen, "Zielvereinbarungen.TechDatenGeloescht = 0 AND EntryLinks.ChildEntryID = Zielvereinbarungen.ID AND EntryLinks.ChildEntryType = 2", Jointype.LeftOuter)]

    [WHERE(ZALLELIO.EntryLinks, "ParentEntryID IN", " (SELECT ID FROM @IDList1) ", " AND ", ZALLELIO.EntryLinks, "ParentEntryType =", " @p0 ", " AND ", "(", ZALLELIO.EntryBase, "ID", " IS NOT NULL ", " OR ", ZALLELIO.EintraegeBase, "ID", " IS NOT NULL ", " OR ", ZALLELIO.Zielvereinbarungen, "ID", " IS NOT NULL ", ")")]

    [GROUPBY("EntryLinks.ParentEntryID")]
    public class ChildCountModel : LoadClassBase
    {
        [COLUMN(ZALLELIO.EntryLinks, "ParentEntryID")]
        public Int64 ParentEntryID { get; set; }

        /// <summary>
        /// One count per ParentEntryID group. A parent with no matching link yields no row at all,
        /// not a row with zero.
        /// </summary>
        [COLUMN("COUNT(*)")]
        public int Anzahl { get; set; }


        public static IEnumerable<ChildCountModel> Load(Int64[] ParentEntryIDs, EntryType ParentEntryType)
        {
            using (var db = ConnectionManager.NewDataContext("Lade EntryBase - ChildrenCount"))
            {
                // The parent type is cast to int for @p0, and the ID array becomes the first list
                // parameter. ToArray reads all rows before the data context is disposed.
                return Load<ChildCountModel>(db, new object[] { (int)ParentEntryType }, new Int64[][] { ParentEntryIDs }).ToArray();
            }
        }


        public static IEnumerable<ChildCountModel> LoadSafe(Int64[] ParentEntryIDs, EntryType ParentEntryType)
        {
            // The arguments are packed into a tuple so ExecuteFunction can hand them back to Load.
            return QlDataContext.ExecuteFunction(new Tuple<Int64[], EntryType>(ParentEntryIDs, ParentEntryType), (x) => Load(x.Item1, x.Item2));
        }
    }
}
