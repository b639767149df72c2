/*
 * Maps rows of the agreement task table to objects through the column attributes. The agreement
 * ids are passed as the single id list the filter reads. Load and LoadSafe skip the query for an
 * empty id array and return an empty sequence. LoadSafe runs Load inside
 * QlDataContext.ExecuteFunction on whatever context that hands it. LoadAsync has no such check.
 */
using Priletra.life.data;
using Priletra.life.data;
using Ql.IDLists;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life
{
    /// <summary>
    /// Loads the undeleted tasks of the listed agreements, with and without a competence id or an
    /// alternative id.
    /// </summary>
    [FROM(ZALLELIO.ZielvereinbarungenAufgaben)]
    [WHERE(ZALLELIO.ZielvereinbarungenAufgaben, "ZielvereinbarungID IN", " (SELECT ID FROM @IDList1) ", " AND ",
                                             ZALLELIO.ZielvereinbarungenAufgaben, "TechDatenGeloescht", " = 0 ")]
    public class AufgabenLoadObject : LoadClassBase
    {
        /// <summary>
        /// Null on the blank template rows AufgabenData builds for new entries.
        /// </summary>
        [COLUMN("ID")]
        public int? ID { get; set; }

        [COLUMN("ZielvereinbarungID")]
        public int ZielvereinbarungID { get; set; }

        [COLUMN("BasiskompetenzID")]
        public int? BasiskompetenzID { get; set; }

        [COLUMN("AlternativeID")]
        public int? AlternativeID { get; set; }

        [COLUMN("Aufgabe")]
        public string Aufgabe { get; set; }

        /// <summary>
        /// Holds the performer kind as an int, compared against the AufgabenArten value.
        /// </summary>
        [COLUMN("Ausfuehrender")]
        public int Ausfuehrender { get; set; }

        [COLUMN("Ergebnis")]
        public string Ergebnis { get; set; }

        [COLUMN("Status")]
        public int? Status { get; set; }


        public static IEnumerable<AufgabenLoadObject> Load(QlDataContext db, int[] ZvIDs)
        {
            // A null array throws here rather than returning empty.
            if (!ZvIDs.Any())
                return [];

            return Load<AufgabenLoadObject>(db, [], [ZvIDs]);
        }

        public static IEnumerable<AufgabenLoadObject> LoadSafe(QlDataContext db, int[] ZvIDs)
        {
            if (!ZvIDs.Any())
                return [];

            return QlDataContext.ExecuteFunction(db, x =>
            {
                return Load(x, ZvIDs);
            });
        }
                
        /// <summary>
        /// With no empty check, an empty array still goes to the query.
        /// </summary>
        public static Task<IEnumerable<AufgabenLoadObject>> LoadAsync(QlDataContext db, int[] ZvIDs)
        {
            return LoadAsync<AufgabenLoadObject>(db, [], [ZvIDs]);
        }
    }
}
