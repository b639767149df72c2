/*
 * Describes parent links. Each row joins an undeleted EntryLinks row to the IEntryBaseModel entry
 * it names as parent, giving the link columns plus the parent's name and details. The base WHERE
 * filters by child type @p1, and the nested classes add a filter on one child ID or on a list of
 * child IDs. The static loaders pick a nested class and pass TvID as @p0 and the type as @p1; the
 * Safe variants route the same calls through QlDataContext.ExecuteFunction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


using Priletra.life.data;
using Priletra.life.data;
using Raldero.Enums;
using Raldero.Types.Enums;

namespace Priletra.life.Controls.Zielzuordnung
{
    /// <summary>
    /// A link matches only when both the parent ID and the parent type agree, so an ID shared by
    /// entries of different types does not cross-match.
    /// </summary>
    [FROM(typeof(IEntryBaseModel), "Parent")]

    [JOIN("Parent", ZALLELIO.EntryLinks, "EntryLinks.TechDatenGeloescht = 0 AND Parent.EntryID = EntryLinks.ParentEntryId AND Parent.EntryType = EntryLinks.ParentEntryType")]

    [WHERE(ZALLELIO.EntryLinks, "ChildEntryType =", " @p1 ")]
    public class ParentItemModel : LoadClassBase
    {
        [COLUMN(ZALLELIO.EntryLinks, "ID")]
        public Int64 ID { get; set; } = 0;

        [COLUMN(ZALLELIO.EntryLinks, "ParentEntryType")]
        public int ParentEntryType { get; set; } = 0;

        [COLUMN(ZALLELIO.EntryLinks, "ParentEntryId")]
        public Int64 ParentEntryId { get; set; } = 0;

        [COLUMN(ZALLELIO.EntryLinks, "ChildEntryType")]
        public int ChildEntryType { get; set; } = 0;

        [COLUMN(ZALLELIO.EntryLinks, "ChildEntryId")]
        public Int64 ChildEntryId { get; set; } = 0;

        [COLUMN("Parent.Bezeichnung")]
        public string Bezeichnung { get; set; }

        [COLUMN("Parent.Details")]
        public string Details { get; set; }

        /// <summary>
        /// Single-line label in which line breaks in Details become spaces. For example,
        /// Bezeichnung 'A' and Details 'x' NewLine 'y' give 'A - x y'.
        /// </summary>
        public string DisplayText
        {
            get
            {
                return string.IsNullOrEmpty(Details) ? Bezeichnung :  $"{Bezeichnung} - {Details.Replace(Environment.NewLine, " ")}" ;
            }
        }

        /// <summary>
        /// Keeps the line breaks in Details and places it on a new line under Bezeichnung. Like
        /// DisplayText, it falls back to Bezeichnung alone when Details is null or empty.
        /// </summary>
        public string DisplayTextToolTip
        {
            get
            {
                return string.IsNullOrEmpty(Details) ? Bezeichnung : $"{Bezeichnung}{Environment.NewLine}{Details}";
            }

        }

        [WHERE(ZALLELIO.EntryLinks, "ChildEntryId =", " @p2 ")]
        public class ParentItemModelByID : ParentItemModel { }

        [WHERE(ZALLELIO.EntryLinks, "ChildEntryId IN", " (SELECT ID FROM @IDList1) ")]
        public class ParentItemModelByIDs : ParentItemModel { }

        public static IEnumerable<ParentItemModel> LoadEntryParents(int TvID, Int64 EntryID, EntryType EntryType)
        {
            using (var db = ConnectionManager.NewDataContext("Lade EntryBase - Bezeichnungen"))
            {
                // The order of the parameter array sets the binding: TvID to @p0, the type cast to
                // int to @p1, and EntryID to @p2.
                return Load<ParentItemModelByID>(db, new object[] { TvID, (int)EntryType, EntryID }).ToArray();
            }
        }

        public static IEnumerable<ParentItemModel> LoadEntryParentsSafe(int TvID, Int64 EntryID, EntryType EntryType)
        {
            // The arguments are packed into a tuple so ExecuteFunction can hand them back to
            // LoadEntryParents.
            return QlDataContext.ExecuteFunction(new Tuple<int, Int64, EntryType>(TvID, EntryID, EntryType), (x) => LoadEntryParents(x.Item1, x.Item2, x.Item3));
        }
        public static IEnumerable<ParentItemModel> LoadEntryParentsByIDs(int tvid, IEnumerable<Int64> EntryIDs, EntryType EntryType)
        {
            using (var db = ConnectionManager.NewDataContext("Lade EntryBase - Bezeichnungen"))
            {
                // Only two scalar parameters are passed here; the IDs travel in the list-parameter
                // array instead.
                return Load<ParentItemModelByIDs>(db, new object[] { tvid, (int)EntryType }, new IEnumerable<Int64>[] { EntryIDs }).ToArray();
            }
        }
        public static IEnumerable<ParentItemModel> LoadEntryParentsByIDsSafe(int tvid, IEnumerable<Int64> EntryIDs, EntryType EntryType)
        {
            return QlDataContext.ExecuteFunction(new Tuple<int, IEnumerable<Int64>, EntryType>(tvid, EntryIDs, EntryType), (x) => LoadEntryParentsByIDs(x.Item1, x.Item2, x.Item3));
        }
        public static async Task<ParentItemModel[]> LoadParentsByIDsAsync(int tvid, IEnumerable<Int64> EntryIDs, EntryType EntryType)
        {
            using (var db = ConnectionManager.NewDataContext("LoadParentsByIDsAsync"))
            {
                // Same query as LoadEntryParentsByIDs, awaited inside the using block so the
                // context outlives the read.
                return (await LoadAsync<ParentItemModel.ParentItemModelByIDs>(db, new object[] { tvid, (int)EntryType, }, new IEnumerable<Int64>[] { EntryIDs })).ToArray();
            }
        }
    }
}
