/*
 * Printable copy of a subject's ID, name and group.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Personen
{
    public class ZeugnisFachPrintModel
    {
        public ZeugnisFachPrintModel() { }

        public ZeugnisFachPrintModel(ZeugnisseFaecher dbItem)
        {
            // A null entity leaves ID at 0 and both strings null, the same as the parameterless
            // constructor.
            if (dbItem == null)
                return;

            ID = dbItem.ID;
            Bezeichnung = dbItem.Bezeichnung;
            Gruppierung = dbItem.Gruppierung;
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        public string Gruppierung { get; set; }
    }
}
