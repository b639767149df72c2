/*
 * Plain field holder linking a Tn id and a Zuständigkeit id, with optional Tnv, Auftrag,
 * Auftragstyp and global Zuständigkeit ids that stay null unless set.
 */
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Managers.Permissions {
    public class TnZuständigkeitModel
    {

        public int TnId;
        public int? TnvId;
        public int? AuftragId;
        public int? AuftragstypId;
        public int ZuständigkeitId;
        public int? GlobalZuständigkeitId;

    }
}
