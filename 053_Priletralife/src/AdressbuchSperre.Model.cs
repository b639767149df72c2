/*
 * Two nested query shapes for KontaktSperreDataModel, declared through ZottelOrm attributes. Both
 * join FirmenBase to KontaktefilterReg on the contact ID and restrict to category @p0. The paging
 * shape returns up to @p1 rows with an ID above @p2; the by-ID shape returns one row whose ID
 * equals @p1.
 */
using Priletra.life.data;
using Priletra.life.data;
using Priletra.life.annotations;
using KontaktFilterReg = Priletra.life.data.EntityClasses.KontaktefilterReg;

namespace Priletra.life
{
    public partial class KontaktSperreDataModel
    {
        [ZottelOrm.JOIN(QBASE.FirmenBase, FILTER.KontaktefilterReg, "Kontakte.ID = KontaktefilterReg.KontaktID")]
        [ZottelOrm.FROM(QBASE.FirmenBase)]
        [ZottelOrm.TOP(" @p1 ")]
        [ZottelOrm.WHERE(QBASE.FirmenBase, "KategorieID =", " @p0 ", " AND ", QBASE.FirmenBase, "ID >", " @p2 ")]
        public class KontaktSperreDataModelPaging : KontaktSperreDataModel { }


        [ZottelOrm.JOIN(QBASE.FirmenBase, FILTER.KontaktefilterReg, "Kontakte.ID = KontaktefilterReg.KontaktID")]
        [ZottelOrm.FROM(QBASE.FirmenBase)]
        [ZottelOrm.TOP(1)]
        [ZottelOrm.WHERE(QBASE.FirmenBase, "KategorieID =", " @p0 ", " AND ", QBASE.FirmenBase, "ID =", " @p1 ")]
        public class KontaktSperreDataModelByID : KontaktSperreDataModel { }
    }
}
