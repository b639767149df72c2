/*
 * Print snapshot of a performed lesson, built from DurchgeführterUnterrichtViewModel. It uses the
 * base class's parameterless constructor, copies the shared and lesson fields, and wraps the
 * teaching units together with their time range.
 */
namespace Priletra.life.Content.Doku.Unterrichte;

public class UnterrichtPrintModel : EntryBasePrintModel
{
    public UnterrichtPrintModel(DurchgeführterUnterrichtViewModel item)
    {
        Id = item.Id;
        Name = item.Name;
        ErledigungProzentDisplay = item.ErledigungProzentDisplay;
        Handlungsbedarf = item.Handlungsbedarf;
        Sichtbarkeit = item.Sichtbarkeit;
        Thema = item.Thema;
        Lerninhalte = item.Lerninhalte;
        Methoden = item.Methoden;
        Ue = new UnterrichtszeitTypePrintModel(item.Ue);
        // Lehrkraft stays null unless both the id and the loaded original record are present.
        if (item.LehrkraftId != null && item.OriginalLehrkraft != null)
        {
            Lehrkraft = new LehrkraftPrintModel(item.OriginalLehrkraft);
        }

        Bemerkung = item.Bemerkung;
    }

    public string? Thema { get; set; }
    public string? Lerninhalte { get; set; }
    public string? Methoden { get; set; }
    public UnterrichtszeitTypePrintModel? Ue { get; set; }
    public LehrkraftPrintModel? Lehrkraft { get; set; }
    public string? Bemerkung { get; set; }
}
