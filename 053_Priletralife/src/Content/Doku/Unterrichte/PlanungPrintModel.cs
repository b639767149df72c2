/*
 * Print snapshot of a planned lesson, built from GeplanterUnterrichtViewModel. It uses the base
 * class's parameterless constructor and sets the shared fields itself. Each weekday's lesson time
 * is wrapped in its own UnterrichtszeitTypePrintModel. The date range is rebuilt as a new
 * ZeitraumType from its bounds before it is wrapped for printing.
 */
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Doku.Unterrichte;

public class PlanungPrintModel : EntryBasePrintModel
{
    public PlanungPrintModel(GeplanterUnterrichtViewModel item)
    {
        Id = item.Id;
        Name = item.Name;
        ErledigungProzentDisplay = item.ErledigungProzentDisplay;
        Handlungsbedarf = item.Handlungsbedarf;
        Sichtbarkeit = item.Sichtbarkeit;
        Bemerkung = item.Bemerkung;
        Bezeichnung = item.Bezeichnung;
        // All seven weekdays are always wrapped, so their properties are never null after this
        // constructor.
        Mo = new UnterrichtszeitTypePrintModel(item.Mo);
        Di = new UnterrichtszeitTypePrintModel(item.Di);
        Mi = new UnterrichtszeitTypePrintModel(item.Mi);
        Do = new UnterrichtszeitTypePrintModel(item.Do);
        Fr = new UnterrichtszeitTypePrintModel(item.Fr);
        Sa = new UnterrichtszeitTypePrintModel(item.Sa);
        So = new UnterrichtszeitTypePrintModel(item.So);
        // The teacher is printed only when an id is set and the original record is loaded.
        // Otherwise Lehrkraft stays null.
        if (item.LehrkraftId != null && item.OriginalLehrkraft != null)
        {
            Lehrkraft = new LehrkraftPrintModel(item.OriginalLehrkraft);
        }

        Lerninhalte = item.Lerninhalte;
        Methoden = item.Methoden;
        // A fresh ZeitraumType is built from Von and Bis because the print model takes the value
        // type, not the view model.
        Zeitraum = new ZeitraumTypePrintModel(new ZeitraumType(item.Zeitraum.Von, item.Zeitraum.Bis));
    }

    public string? Bemerkung { get; set; }
    public string? Bezeichnung { get; set; }
    public UnterrichtszeitTypePrintModel? Mo { get; set; }

    public UnterrichtszeitTypePrintModel? Di { get; set; }

    public UnterrichtszeitTypePrintModel? Mi { get; set; }

    public UnterrichtszeitTypePrintModel? Do { get; set; }

    public UnterrichtszeitTypePrintModel? Fr { get; set; }

    public UnterrichtszeitTypePrintModel? Sa { get; set; }

    public UnterrichtszeitTypePrintModel? So { get; set; }
    public LehrkraftPrintModel? Lehrkraft { get; set; }
    public string? Lerninhalte { get; set; }
    public string? Methoden { get; set; }
    public ZeitraumTypePrintModel? Zeitraum { get; set; }
}
