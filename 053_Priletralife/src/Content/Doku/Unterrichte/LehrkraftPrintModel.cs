/*
 * Print-side copy of a teacher's person record, taken from a PersonenBase entity. The name is
 * wrapped in NameTypePrintModel so it prints the same way as other names.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing.PrintModels;

namespace Priletra.life.Content.Doku.Unterrichte;

public class LehrkraftPrintModel
{
    public LehrkraftPrintModel(PersonenBase dbItem)
    {
        Abteilung = dbItem.Abteilung;
        Bemerkungen = dbItem.Bemerkungen;
        Geschlecht = dbItem.Geschlecht;
        Id = dbItem.ID;
        Name = new NameTypePrintModel(dbItem.Name);
    }

    public string? Abteilung { get; set; }
    public string? Bemerkungen { get; set; }
    public int? Geschlecht { get; set; }
    public int Id { get; set; }
    public NameTypePrintModel Name { get; set; }
}
