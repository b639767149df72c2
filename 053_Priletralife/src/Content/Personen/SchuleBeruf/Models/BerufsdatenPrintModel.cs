/*
 * Groups the four lists of vocational print models. Each is a settable sequence filled by the
 * caller, and none is initialised here, so each starts as null.
 */
using System.Collections.Generic;

namespace Priletra.life.Content.Personen.SchuleBeruf.Models;
public class BerufsdatenPrintModel
{
    public IEnumerable<BerufsdatenAusbildungenPrintModel> Ausbildungen { get; set; }

    public IEnumerable<BerufsdatenPraktikaPrintModel> Praktika { get; set; }

    public IEnumerable<BerufsdatenQualifikationenPrintModel> Qualifikationen { get; set; }

    public IEnumerable<BerufsdatenWerdegangPrintModel> Werdegang { get; set; }
}
