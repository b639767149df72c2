/*
 * Groups printable entries under a section title and period. Einträge and Abschnittszeitraum both
 * start as new instances, so a freshly created section has an empty list rather than null.
 */
using Priletra.life.data.ValueTypeClasses;
using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;

namespace Priletra.note.common.Models
{
    public class BerichtsheftAbschnittPrintModel
    {
        public string Titel { get; set; }
        public List<BerichtsheftAbschnittEintragPrintModel> Einträge { get; set; } = new List<BerichtsheftAbschnittEintragPrintModel>();
        public ZeitraumType Abschnittszeitraum { get; set; } = new ZeitraumType();
    }
}
