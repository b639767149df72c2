/*
 * Copies a contact's display name, remarks and the two company name lines into a print model for
 * reports.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.data.ValueTypeClasses.NameType;
using Raldero.Types.Enums;
using Priletra.life.Printing.PrintModels;

namespace Priletra.life.Content.Auftrag.Akquise.Models
{
    public class KontaktNamePrintModel
    {
        /// <summary>
        /// The contact and its company name must be set. Both name lines are read without a null
        /// check.
        /// </summary>
        public KontaktNamePrintModel(Kontakte dbItem)
        {
            Anzeigename = dbItem.Anzeigename;
            Bemerkungen = dbItem.Bemerkungen;
            Firmenname_Name1 = dbItem.Firmenname.Name1;
            Firmenname_Name2 = dbItem.Firmenname.Name2;
        }

        public string Anzeigename { get; set; }
        public string Bemerkungen { get; set; }
        public string Firmenname_Name1 { get; set; }
        public string Firmenname_Name2 { get; set; }
    }
}
