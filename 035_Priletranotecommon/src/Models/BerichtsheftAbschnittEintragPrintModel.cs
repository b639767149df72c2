/*
 * Holds one printable line of a report section: its text, a time amount, an integer unit code and
 * an assignment label.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;


namespace Priletra.note.common.Models
{

    public class BerichtsheftAbschnittEintragPrintModel
    {
        public string Inhalt { get; set; }
        public double Zeit { get; set; }
        public int ZeitEinheit { get; set; }
        public string Zuordnung { get; set; }
    }



}
