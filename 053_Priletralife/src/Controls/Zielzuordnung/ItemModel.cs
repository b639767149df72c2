/*
 * Loads the entries of one Teilnahmeverlauf from the IEntryBaseModel source aliased Parent. Each
 * entry comes with its type, ID, mode, name, details and a string of its live parent links.
 * LoadItems and LoadItemsAsync run the same query, one synchronously and one awaited.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Priletra.life.data;
using Priletra.life.data;
using Raldero.Enums;
using Raldero.Types.Enums;

namespace Priletra.life.Controls.Zielzuordnung
{
    [FROM(typeof(IEntryBaseModel), "Parent")]
    public class ItemModel : LoadClassBase, IEntryBaseModel
    {
        [COLUMN("Parent.EntryType")]
        public int EntryType { get; set; }

        [COLUMN("Parent.EntryID")]
        public Int64 EntryID { get; set; }

        [COLUMN("Parent.Modus")]
        public int Modus { get; set; }

        [COLUMN("Parent.Bezeichnung")]
        public string Bezeichnung { get; set; }

        [COLUMN("Parent.Details")]
        public string Details { get; set; }

        /// <summary>
        /// Builds a semicolon-separated list of type:ID pairs. It covers the undeleted links where
        /// this entry is the child and the parent still exists undeleted in the table for its type;
        /// STUFF drops the leading ';'. For example, parents (0,5) and (2,7) give '0:5;2:7'. With
        /// no links the value is NULL.
        /// </summary>
        [COLUMN("STUFF((SELECT ';'+cast(ParentEntryType as nvarchar(max))+':'+cast(ParentEntryId as nvarchar(max)) FROM ZALLELIO.EntryLinks WHERE TechDatenGeloescht = 0 AND ChildEntryId = Parent.EntryID AND ChildEntryType = Parent.EntryType AND (ParentEntryType <> 0 OR ParentEntryId IN (SELECT ID FROM [ZALLELIO].EntryBase WHERE TechDatenGeloescht = 0)) AND (ParentEntryType <> 1 OR ParentEntryId IN (SELECT z.ID FROM [ZALLELIO].[EintraegeBase] as z WHERE z.TechDatenGeloescht = 0)) AND (ParentEntryType <> 2 OR ParentEntryId IN (SELECT z.ID FROM [ZALLELIO].[Zielvereinbarungen] as z WHERE z.TechDatenGeloescht = 0)) FOR XML PATH ('')), 1, 1, '')")]
        public string ParentIDs { get; set; }

        public static ItemModel[] LoadItems(int tnvId)
        {
            using (var db = ConnectionManager.NewDataContext("LoadItems"))
            {
                return Load<ItemModel>(db, new object[] { tnvId }).ToArray();
            }
        }
        public static async Task<ItemModel[]> LoadItemsAsync(int tnvId)
        {
            using (var db = ConnectionManager.NewDataContext("LoadItemsAsync"))
            {
                // The await sits inside the using block, so the context stays open until the rows
                // are read.
                return (await LoadAsync<ItemModel>(db, new object[] { tnvId })).ToArray();
            }
        }
    }
}
