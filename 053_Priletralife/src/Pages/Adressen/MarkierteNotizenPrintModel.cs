/*
 * Flattens a category with its marked conversation notes into print-ready objects. The category
 * model copies the category's name, description, colour, usage and properties JSON, and turns each
 * note into an entry model. Each entry model copies company, content, topic, period and person,
 * and pre-formats the person's name in two orders.
 */
using Raldero.Infrastructure.Extensions;

using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Pages.Adressen
{
  public class MarkierteNotizenPrintModel
  {
    public MarkierteNotizenPrintModel(MarkierteGesprächsnotizen.SimpleKategorie Item)
    {
      Kategorie = Item.Kategorie.Bezeichnung;
      Beschreibung = Item.Kategorie.Beschreibung;
      EigenschaftenJson = Item.Kategorie.Eigenschaften;
      Farbe = Item.Kategorie.Farbe;
      Nutzung = Item.Kategorie.Nutzung;
      // The notes are copied into a new array at construction, so later changes to the source note
      // list do not reach the print model.
      Notizen = [.. Item.Notizen.Select(x => new MarkierteNotizenEntryPrintModel(x))];
    }

    public MarkierteNotizenEntryPrintModel[] Notizen { get; }

    public long? Nutzung { get; }
    public string Farbe { get; }
    public string EigenschaftenJson { get; }
    public string Beschreibung { get; }
    public string Kategorie { get; }
  }

  public class MarkierteNotizenEntryPrintModel
  {
    public MarkierteNotizenEntryPrintModel(MarkierteGesprächsnotizen.ExtendedGesprächsnotizen Item)
    {
      Unternehmen = Item.Firma;
      Inhalt = Item.Inhalt;
      Person = Item.Person;
      // With no person, both formatted names stay null. Unlike the other properties, these two are
      // settable, so a caller can overwrite them.
      PersonName = Item.Person?.ToString(NameType.NameFormat.TitelVornameNachname);
      PersonNachnameVorname = Item.Person?.ToString(NameType.NameFormat.NachnameVornameTitel);
      Thema = Item.Thema;
      Zeitraum = Item.Zeitraum;
    }

    public string PersonNachnameVorname { get; set; }
    public string PersonName { get; set; }
    public ZeitraumType Zeitraum { get; }
    public string Thema { get; }
    public NameType Person { get; }
    public string Inhalt { get; }
    public string Unternehmen { get; }
  }
}
