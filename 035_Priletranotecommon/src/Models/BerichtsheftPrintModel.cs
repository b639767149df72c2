/*
 * Carries the top-level data of a printed report: the week-length and report-type flags, the
 * Person, Träger, Ansprechpartner and Betrieb names, the Beruf text, the reporting period and the
 * list of sections. Abschnitte starts as an empty list. The five flags are independent booleans,
 * and nothing here checks how many of them are set.
 */
using System.Collections.Generic;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EntityClasses;

namespace Priletra.note.common.Models
{
    public class BerichtsheftPrintModel
    {

        public bool Ist5TageWoche { get; set; }
        public bool Ist6TageWoche { get; set; }
        public bool Ist7TageWoche { get; set; }
        public bool IstWochenbericht { get; set; }
        public bool IstMonatsbericht { get; set; }
        public NameType Person { get; set; }
        public FirmennameType Träger { get; set; }
        public NameType Ansprechpartner { get; set; }
        public string Beruf { get; set; }
        public FirmennameType Betrieb { get; set; }

        public ZeitraumType Berichtszeitraum { get; set; }

        private List<BerichtsheftAbschnittPrintModel> _Abschnitte = new List<BerichtsheftAbschnittPrintModel>();

        public List<BerichtsheftAbschnittPrintModel> Abschnitte { get => _Abschnitte; set => _Abschnitte = value; }
    }

}
