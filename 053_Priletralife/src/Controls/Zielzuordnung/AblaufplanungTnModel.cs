/*
 * Maps rows of ZALLELIO.MassnahmeplanungTn to an entry model through attributes, loading Thema and
 * Inhalt as Bezeichnung and Details. EntryType and Modus are declared with COLUMN(0) instead of a
 * table column.
 */
using Raldero.Infrastructure.Components.Models;
using Priletra.life.data;

namespace Priletra.life.Controls.Zielzuordnung
{
    [FROM(ZALLELIO.MassnahmeplanungTn)]
    [WHERE(ZALLELIO.MassnahmeplanungTn, "TeilnahmeverlaufID =", " @p0 ", " AND ", ZALLELIO.MassnahmeplanungTn, "ID IN (SELECT ID FROM ZALLELIO.EntryBase WHERE EntryBase.TechDatenGeloescht", " = 0 ", ")")]
    public class AblaufplanungTnModel : LoadClassBase, IEntryBaseModel
    {
        [COLUMN(ZALLELIO.MassnahmeplanungTn, "ID")]
        public long EntryID { get; set; }

        [COLUMN(0)]
        public int EntryType { get; set; }

        [COLUMN(0)]
        public int Modus { get; set; }

        [COLUMN(ZALLELIO.MassnahmeplanungTn, "Thema")]
        public string Bezeichnung { get; set; }

        [COLUMN(ZALLELIO.MassnahmeplanungTn, "Inhalt")]
        public string Details { get; set; }

    }
}
