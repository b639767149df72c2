/*
 * Represents a product record for persistence and data-contract serialization. It holds scalar
 * fields, collection navigations such as Angebote, Auftraege, Rechnungspositionen and Verträge,
 * and a self-reference that links change versions to their original product. EnhancedProps parses
 * the Eigenschaften string through PropertyManager and caches the result until that string's hash
 * changes. The static GetValidProduct takes a preloaded product array and resolves an ID to the
 * product family's root. From that family it picks the single version whose Gültigkeit covers a
 * reference date, and throws when none or several qualify.
 */
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{

    /// <summary>
    /// IsReference = true makes the data-contract serializer keep object identity. Cycles such as
    /// OriginalProdukt and ProduktÄnderungen, or Produktgruppe and its Produkte list, are then
    /// written as references instead of recursing endlessly.
    /// </summary>
    [Serializable, DataContract(IsReference = true)]
    public class Produkte : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<ProduktEnhancedProperties>, IImportable
    {

        /// <summary>
        /// Every collection navigation starts as an empty list, so related rows can be added to a
        /// new product without null checks. The single-object navigations such as Produktgruppe and
        /// Steuerart stay null until assigned.
        /// </summary>
        public Produkte()
        {
            this.Angebote = new List<Angebote>();
            this.AuftraegeFk = new List<Auftraege>();
            this.AuftraegeMae = new List<Auftraege>();
            this.AuftraegeMkp = new List<Auftraege>();
            this.AuftraegeVz = new List<Auftraege>();
            this.Auftraege = new List<Auftraege>();
            this.Kontingente = new List<Kontingente>();
            this.Produktbilder = new List<Produktbilder>();
            this.ProduktÄnderungen = new List<Produkte>();
            this.Ressourcen = new List<Ressourcen>();
            this.Ressourcenarten = new List<Ressourcenarten>();
            this.Rechnungspositionen = new List<Rechnungspositionen>();
            this.Leistungen = new List<Leistungen>();
            this.Unterrichte = new List<Unterrichte>();
            this.Verträge = new List<Verträge>();
            BasisQlVertragsBedingungen = new List<PriletraVerträgeBedingungen>();
            ModulQlVertragsBedingungen = new List<PriletraVerträgeBedingungen>();
            SpeicherQlVertragsBedingungen = new List<PriletraVerträgeBedingungen>();
        }

        #region Properties (IImportable)

        /// <summary>
        /// NotMapped keeps these fixed import labels out of the database schema.
        /// </summary>
        [NotMapped()]
        public string ImportName => "Produkte";

        [NotMapped()]
        public string ImportCategory => "Allgemein";

        #endregion

        #region Properties (ISupportsEnhancedProperties)

        /// <summary>
        /// Holds the hash of Eigenschaften at the last parse, with -1 standing for null. The
        /// initial 0 differs from -1, so the first read with a null Eigenschaften still triggers a
        /// parse.
        /// </summary>
        [NotMapped()]
        int lastPropsStringHash = 0;
        [NotMapped()]
        ProduktEnhancedProperties enhPropsCache = null;

        [NotMapped()]
        public ProduktEnhancedProperties EnhancedProps
        {
            get
            {
                // Reparses only when the Eigenschaften hash differs from the last one seen, so
                // repeated reads of an unchanged string return the same cached instance.
                if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
                {
                    enhPropsCache = PropertyManager.GetEnhancedProperties<ProduktEnhancedProperties>(this);
                    // The hash is stored only after the parse succeeds, so if
                    // GetEnhancedProperties throws, the next read tries again.
                    lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
                }
                return enhPropsCache;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Raw text behind EnhancedProps. Assigning a string with a different hash makes the next
        /// EnhancedProps read reparse it.
        /// </summary>
        [DataMember]
        public string? Eigenschaften { get; set; }

        [DataMember]
        [Key]
        public int ID { get; set; }

        [DataMember]
        public int ProduktgruppenID { get; set; }

        [DataMember]
        public string ProduktNr { get; set; }

        [DataMember]
        public string Bezeichnung { get; set; }

        [DataMember]
        public string? Kurzbezeichnung { get; set; }

        [DataMember]
        public string? Beschreibung { get; set; }

        [DataMember]
        public int? Erlöskonto { get; set; }

        [DataMember]
        public int? Kostenkonto { get; set; }

        [DataMember]
        public string? Kostenstelle { get; set; }

        [DataMember]
        public string? Kostentraeger { get; set; }

        [DataMember]
        public TechDatenType? TechDaten { get; set; }

        [DataMember]
        public decimal? Preis { get; set; }

        [DataMember]
        public int? SteuerartID { get; set; }

        [DataMember]
        public string? Einheit { get; set; }

        [DataMember]
        public decimal? MengeProEinheit { get; set; }

        [DataMember]
        public int? Buchungsschlüssel { get; set; }

        [DataMember]
        public int? KostenstelleAlt { get; set; }

        [DataMember]
        public int? KostenträgerAlt { get; set; }

        /// <summary>
        /// GetValidProduct matches this period against the reference date. The exact-match step
        /// skips null and infinite periods, and the second step considers only infinite ones.
        /// </summary>
        [DataMember]
        public ZeitraumType? Gültigkeit { get; set; }

        /// <summary>
        /// When true, GetValidProduct treats this row as a change version and finds its root
        /// through OriginalProduktID instead of using the row itself.
        /// </summary>
        [DataMember]
        public bool IstÄnderung { get; set; }

        [DataMember]
        public bool IstVariante { get; set; }

        /// <summary>
        /// GetValidProduct treats the root plus every product whose value here equals the root's ID
        /// as one version family.
        /// </summary>
        [DataMember]
        public int? OriginalProduktID { get; set; }

        [DataMember]
        public virtual List<Angebote> Angebote { get; set; }

        [DataMember]
        public virtual List<Auftraege> AuftraegeFk { get; set; }

        [DataMember]
        public virtual List<Auftraege> AuftraegeMae { get; set; }

        [DataMember]
        public virtual List<Auftraege> AuftraegeMkp { get; set; }

        [DataMember]
        public virtual List<Auftraege> AuftraegeVz { get; set; }

        [DataMember]
        public virtual List<Auftraege> Auftraege { get; set; }

        [DataMember]
        public virtual List<Kontingente> Kontingente { get; set; }

        [DataMember]
        public virtual List<Produktbilder> Produktbilder { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual Produkte? OriginalProdukt { get; set; }

        [DataMember]
        public virtual List<Produkte> ProduktÄnderungen { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual Produktgruppen Produktgruppe { get; set; }

        [DataMember]
        public virtual List<Ressourcen> Ressourcen { get; set; }

        [DataMember]
        public virtual List<Ressourcenarten> Ressourcenarten { get; set; }

        [DataMember]
        public virtual List<Rechnungspositionen> Rechnungspositionen { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual Steuerarten Steuerart { get; set; }

        [DataMember]
        public virtual List<Leistungen> Leistungen { get; set; }

        [DataMember]
        public virtual List<Unterrichte> Unterrichte { get; set; }

        [DataMember]
        public virtual List<Verträge> Verträge { get; set; }

        [DataMember]
        public virtual List<PriletraVerträgeBedingungen> BasisQlVertragsBedingungen { get; set; }

        [DataMember]
        public virtual List<PriletraVerträgeBedingungen> ModulQlVertragsBedingungen { get; set; }

        [DataMember]
        public virtual List<PriletraVerträgeBedingungen> SpeicherQlVertragsBedingungen { get; set; }

        #endregion

        #region Static methods

        /// <summary>
        /// Returns null for a null id. Throws when the id or its root is absent from the array, or
        /// when the reference date does not single out one version. The date is cut to its date
        /// part and defaults to today. Example: root A (ID 1, not IstÄnderung) is valid in the
        /// first half of a year, and change version B (ID 2, IstÄnderung, OriginalProduktID 1) in
        /// the second half. Passing id 1 or 2 with an August date yields B through the exact-match
        /// step.
        /// </summary>
        public static Produkte GetValidProduct(Produkte[] products, int? id, DateTime? referenceDate)
        {
            if (!id.HasValue) return null; // early retrun

            // If the array contains duplicate IDs, the first matching product is used.
            var directRefProduct = products.FirstOrDefault(x => x.ID == id);

            DateTime refDate = (referenceDate ?? DateTime.Now.Date).Date;
            if (directRefProduct == null) throw new ArgumentNullException($"Ein Produkt mit der Id {id} wurden nicht gefunden.");
            // A change version is redirected to its root, so the search covers the same family
            // whichever member's ID was passed in.
            var orgRefProduct = directRefProduct.IstÄnderung ? products.FirstOrDefault(x => x.ID == directRefProduct.OriginalProduktID) : directRefProduct;
            if (orgRefProduct == null) throw new ArgumentNullException(nameof(Produkte.OriginalProduktID), $"Die Hauptvariante des Produkts mit der Id {id} wurde nicht gefunden.");
            // Only direct children of the root are collected. A product whose OriginalProduktID
            // points at another change version rather than the root is left out.
            var variants = products.Where(x => x.OriginalProduktID == orgRefProduct.ID || x.ID == orgRefProduct.ID).ToList();

            Produkte product;
            if (variants.Any())
            {
                // Exact match
                Produkte[] matches = variants.Where(x => x.Gültigkeit != null && !x.Gültigkeit.IsInfinityTimespan && x.Gültigkeit.Contains(refDate, false, false, false)).ToArray();

                // Exactly one bounded period containing refDate wins outright. Overlapping bounded
                // periods raise an error instead of being ranked.
                if (matches.Length == 1)
                    product = matches.First();
                else if (matches.Length > 1)
                    throw new InvalidOperationException($"Es wurden {matches.Length} Produktversionen mit passendem Gültigkeitszeitraum gefunden.");
                else
                {
                    // Union match
                    matches = variants.Where(x =>
                    {
                        // Only infinite periods take part in this step. One qualifies if its Bis
                        // is set and not before refDate, or if its Von is set and not after
                        // refDate, so either bound alone is enough.
                        if (x.Gültigkeit?.IsInfinityTimespan ?? false)
                        {
                            if (x.Gültigkeit.Bis != null && x.Gültigkeit.Bis >= refDate) return true; // Wenn bis nicht abgelaufen
                            if (x.Gültigkeit.Von != null && x.Gültigkeit.Von <= refDate) return true; // Wenn von definiert und vor refDate

                            return false;
                        }
                        return false;
                    }).ToArray();

                    // Again exactly one candidate is required; two open-ended versions that both
                    // match raise an error.
                    if (matches.Length == 1)
                        product = matches.First();
                    else if (matches.Length > 1)
                        throw new InvalidOperationException($"Es wurden {matches.Length} passende Produktversionen mit unscharfen Gültigkeitszeiträumen gefunden.");
                    else
                    {
                        // Latest valid
                        matches = variants.OrderByDescending(x => x.Gültigkeit?.End).ThenByDescending(x => x.Gültigkeit?.Start).ToArray();
                        // As a last resort, a single remaining version is accepted only if its
                        // period is null or empty. A lone version with a non-empty period that
                        // missed refDate, or several versions, raise ArgumentException.
                        if (matches.Length == 1)
                        {
                            if (matches.First().Gültigkeit?.IsEmpty ?? true) product = matches.First();
                            else throw new ArgumentException("Die Produktangaben sind nach seinem Gültigkeitszeitraum ungültig.", nameof(Produkte.OriginalProduktID));
                        }

                        else if (matches.Length > 1)
                            throw new ArgumentException($"Es wurden {matches.Length} Produktversionen mit unscharfen Gültigkeitszeiträumen gefunden, die ungültig sind.", nameof(Produkte.OriginalProduktID));
                        else
                            throw new ArgumentException("Es wurde keine gültige Produktversionen gefunden.", nameof(Produkte.OriginalProduktID)); ;
                    }

                }
            }
            else product = orgRefProduct;

            return product;
        }

        #endregion
    }
}
