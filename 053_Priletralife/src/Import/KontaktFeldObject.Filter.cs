/*
 * Narrows an entity query by search text, casting it to a contact query and handing it to
 * FilterKontakte.
 */
using System.Linq;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Types;

namespace Priletra.life.Import
{
    public partial class KontaktFeldObject : FeldObject, ISupportsMerkmalImport
    {
        public override void Filter(ref IQueryable<CommonEntityBase> tid, string text, QlDataContext db)
        {
            // The cast requires tid to actually be a Kontakte query; the filtered result replaces
            // the caller's query through ref.
            tid = FilterKontakte((IQueryable<Kontakte>)tid, text, db);
        }
    }
}
