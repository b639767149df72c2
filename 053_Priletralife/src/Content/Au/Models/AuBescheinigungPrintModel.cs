/*
 * Flattens one AU certificate into a print snapshot that can be built either from the stored
 * AnwesenheitAUB entity or from the AuBescheinigungViewModel being edited. Both constructors fill
 * the same set of properties. A missing submission date falls back to the creation date in
 * TechDaten. The entity path shares the entity's TechDaten object, while the view-model path
 * copies the data into a new one.
 */
using Priletra.life.Content.Au.ViewModels;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Au.Models
{
    public class AuBescheinigungPrintModel
    {
        public AuBescheinigungPrintModel(AnwesenheitAUB dbItem)
        {
            Zeitraum = new(dbItem.Zeitraum);

            Erstbescheinigung = dbItem.Erstbescheinigung;
            // A null Eingereicht falls back to TechDaten.ErstelltDatum, so the printout shows the
            // creation date when no submission date was recorded.
            Eingereicht = dbItem.Eingereicht ?? dbItem.TechDaten.ErstelltDatum;
            Datum = dbItem.Datum;
            Aussteller = dbItem.Aussteller;
            Bemerkungen = dbItem.Bemerkungen;
            KindKrank = dbItem.KindKrank;
            KindName = dbItem.KindName;

            // Assigns the entity's own TechDaten instance, so this model and the entity hold the
            // same object.
            TechDaten = dbItem.TechDaten;
        }
        
        public AuBescheinigungPrintModel(AuBescheinigungViewModel item)
        {
            // Wraps the Zeitraum object that the view model's Zeitraum holds as OriginalItem, not
            // the view model itself.
            Zeitraum = new(item.Zeitraum.OriginalItem);

            Erstbescheinigung = item.Erstbescheinigung;
            Eingereicht = item.Eingereicht ?? item.TechDaten.ErstelltDatum;
            // The view model keeps the issue date as Ausstellungsdatum, and it is printed as
            // Datum.
            Datum = item.Ausstellungsdatum;
            Aussteller = item.Aussteller;
            Bemerkungen = item.Bemerkungen;
            KindKrank = item.KindKrank;
            KindName = item.KindName;

            // Starts with a fresh TechDatenType and has WriteTechDaten fill it from the view
            // model's TechDaten, instead of sharing that reference.
            TechDaten = new();
            item.WriteTechDaten(TechDaten, item.TechDaten);
        }

        public ZeitraumTypePrintModel Zeitraum { get; set; }
        
        public bool Erstbescheinigung { get; set; }
        
        public DateTime? Eingereicht { get; set; }
        
        public DateTime? Datum { get; set; }
        
        public string? Aussteller { get; set; }
        
        public string? Bemerkungen { get; set; }
        
        public bool? KindKrank { get; set; }
        
        public string? KindName { get; set; }
        
        public TechDatenType TechDaten { get; set; }
    }
}
