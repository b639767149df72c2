/*
 * Builds participation print data from a Teilnahmeverlauf entity and accepts a null entity. In
 * that case Id becomes 0, the three flags become false, Status is null and Abschnitte is an empty
 * array, while the nested models are still constructed from null. The one-argument constructor
 * derives the person model from the entity's participant. The two-argument constructor lets the
 * caller pass in a person model that already exists. Leistungen is never assigned here.
 */
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;

namespace Priletra.life.Printing.PrintModels
{
    /// <summary>
    /// Stellt ein „Print-Model“ zu Teilnahmen dar.
    /// </summary>
    public class TnPrintModel : PrintModelBase
    {
        public TnPrintModel(Teilnahmeverlauf dbEntry) : this(new PersonPrintModel(dbEntry?.Teilnehmer), dbEntry)
        {
            
        }

        public TnPrintModel(PersonPrintModel person, Teilnahmeverlauf dbEntry)
        {
            // A missing entity gives Id 0, which a caller can check for.
            Id = dbEntry?.ID ?? 0;
            Person = person;

            Zeitraum = new ZeitraumTypePrintModel(dbEntry?.Zeitraum);
            Förderzeitraum = new ZeitraumTypePrintModel(dbEntry?.FoerderZeitraum);

            Status = (Teilnahmestatus?) dbEntry?.Status;
            AuftragId = dbEntry?.AuftragID;
            EmawAktiv = dbEntry?.EmawAktiv ?? false;
            JnwAktiv = dbEntry?.JnwAktiv ?? false;
            // IngeAktiv is read from the entity's BamfAktiv field, not from a field with a
            // matching name.
            IngeAktiv = dbEntry?.BamfAktiv ?? false;
            Bemerkungen = dbEntry?.Bemerkungen;
            Auftrag = new AuftragPrintModel(dbEntry?.Auftrag);
            // Sections are sorted by their actual start, earliest first. The ?. operator guards
            // only the entity itself, and when the entity is absent the result is an empty array
            // rather than null.
            Abschnitte = dbEntry?.Qualifizierungsstufen.OrderBy(x => x.RealerZeitraum.Von).Select(x => new AuftragAbschnittPrintModel(x)).ToArray() ?? Array.Empty<AuftragAbschnittPrintModel>();
            Zusatzangaben = new TnMnDatenPrintModel(dbEntry?.Maßnahmedaten);
        }

        public TnMnDatenPrintModel Zusatzangaben { get; set; }
        public string Bemerkungen { set; get; }
        public bool IngeAktiv { get; set; }
        public bool JnwAktiv { get; set; }
        public bool EmawAktiv { get; set; }
        public AuftragAbschnittPrintModel[] Abschnitte { get; set; }

        public int Id { get; set; }
        public ZeitraumTypePrintModel Zeitraum { get; set; }
        public ZeitraumTypePrintModel Förderzeitraum { get; set; }

        public Teilnahmestatus? Status { get; set; }

        /// <summary>
        /// A null Status falls back to the enum's zero value, so that member's display name is
        /// shown instead of empty text. StatusText and StatusDisplayText return the same result.
        /// </summary>
        public string StatusText => Raldero.Infrastructure.EnumHelper<Teilnahmestatus>.GetDisplayName(Status.GetValueOrDefault());
        public string StatusDisplayText => Raldero.Infrastructure.EnumHelper<Teilnahmestatus>.GetDisplayName(Status.GetValueOrDefault());

        public AuftragPrintModel Auftrag { get; set; }
        public int? AuftragId { get; set; }

        public PersonPrintModel Person { get; set; }

        public Priletra.life.Content.Doku.Leistungserfassung.LeistungPrintModel[] Leistungen { get; set; }
    }
}
