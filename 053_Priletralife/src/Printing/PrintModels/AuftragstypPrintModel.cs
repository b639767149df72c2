/*
 * Copies an order type's identifiers and short names for printing. A null entity leaves every
 * property at its default, so a failed lookup can be passed in directly.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Printing.PrintModels
{
    public class AuftragstypPrintModel : PrintModelBase
    {
        public AuftragstypPrintModel(AuftraegeTypen dbItem)
        {
            if(dbItem==null)
                return;
            Id = dbItem.ID;
            Bezeichnung = dbItem.Bezeichnung;
            Kürzel = dbItem.Kuerzel;
            Kurzname = dbItem.Kurzname;
            KurznameStartLuV = dbItem.KurznameStartLuV;
            KurznameVerlaufLuV = dbItem.KurznameVerlaufLuV;
            KurznameAbschlussLuV = dbItem.KurznameAbschlussLuV;
            // Teilverfahren is filled from the entity's Verfahrenszweig field.
            Teilverfahren = dbItem.Verfahrenszweig;
            KürzelAnzeige = dbItem.KürzelAnzeige;
        }

        public int Id { get; set; }
        public string Bezeichnung { get; set; }
        public string Kürzel { get; set; }
        public string Kurzname { get; set; }
        public string KurznameStartLuV { get; set; }
        public string KurznameVerlaufLuV { get; set; }
        public string KurznameAbschlussLuV { get; set; }
        public string Teilverfahren { get; set; }
        public string KürzelAnzeige { get; set; }
    }
}
