/*
 * Turns an order entity into a print model. Scalar fields are copied, and the product, type,
 * period and reference numbers are wrapped in their own print models. The measure numbers are
 * joined into one multi-line string. Finally the reference numbers are mapped onto named
 * properties and the attribute list is assembled. A null entity is tolerated for the plain fields,
 * giving Id 0, an empty reference-number array and sub-models built from null.
 * AuftragRefnrPrintModel is the target of the reflection-based reference-number mapping.
 */
using System;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Auftrag;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Enumerations;

namespace Priletra.life.Printing.PrintModels
{
    public class AuftragPrintModel : PrintModelBase
    {
        /// <summary>
        /// Kept so ApplyMerkmale can read the entity's attribute rows after the fields are copied.
        /// </summary>
        internal Auftraege OriginItem;

        public AuftragPrintModel(Auftraege dbItem)
        {
            OriginItem = dbItem;
            Id = dbItem?.ID ?? 0;
            Anzeigename = dbItem?.Anzeigename;
            AnzahlTnMax = dbItem?.AnzahlTnMax;
            AnzahlTnMin = dbItem?.AnzahlTnMin;
            Leistungsbeschreibung = dbItem?.Leistungsbeschreibung;
            Leistungstitel = dbItem?.Leistungstitel;
            GesetzlicheGrundlage = dbItem?.GesetzlicheGrundlage;

            ProduktId = dbItem?.ProdukteID;
            Produkt = new ProduktPrintModel(dbItem?.Produkt);

            // Deleted reference numbers are dropped. The array must be set before
            // ApplyReferenznummern runs.
            Referenznummern = dbItem?.Referenznummern
                .Where(x => !x.TechDaten.Geloescht)
                .Select(x => new ReferenznummerPrintModel(x))
                .ToArray() ?? Array.Empty<ReferenznummerPrintModel>();
            TypId = dbItem?.TypID;
            // The type comes from the cached Listings.Auftragstypen by TypID, not from the entity;
            // if nothing matches, the type model keeps its default values.
            Typ = new AuftragstypPrintModel(
                Listings.Auftragstypen.SingleOrDefault(x => x.ID == dbItem?.TypID)?.OriginalItem);
            VerwendetStufen = dbItem?.VerwendetStufen ?? false;
            Zeitraum = new ZeitraumTypePrintModel(dbItem?.Zeitraum);

            // Produces one line per EmawNummern entry, e.g. "<Massnahmenummer> VZ: 3 LosNr: 2
            // LosLfdNr: 1 VergabeNr: A-7". LosLfdNr only appears when LosNr is present, and
            // VergabeNr only when it is not blank. With a null entity, MnNummern stays null.
            if (dbItem != null)
                MnNummern = string.Join(Environment.NewLine, dbItem.EmawNummern
                        ?.Select(x =>
                            $"{x.Massnahme.Massnahmenummer.ToStringExtended()} VZ: {x.VerfahrenszweigNummer}" +
                            ((x.Massnahme.LosNr.HasValue) ? $" LosNr: {x.Massnahme.LosNr}" +
                            (x.Massnahme.LosLfdNr.HasValue ? $" LosLfdNr: {x.Massnahme.LosLfdNr}" : "") : "") +
                            (string.IsNullOrWhiteSpace(x.Massnahme.VergabeNr) ? "" : $" VergabeNr: {x.Massnahme.VergabeNr}")
                        )
                        .ToArray() ?? Array.Empty<string>());
            // Order matters: ApplyReferenznummern reads Referenznummern, and ApplyMerkmale reads
            // OriginItem, both set above.
            ApplyReferenznummern();
            ApplyMerkmale();
        }

        void ApplyMerkmale()
        {
            if (OriginItem?.Filterfelder != null)
            {
                // Keeps the entity's attribute rows whose definition exists and is not deleted. It
                // then appends a definition-only entry for every non-deleted order filter the
                // entity has no row for, so empty order filters still print.
                Merkmale = OriginItem.Filterfelder.Where(x => Listings.Filterfelder.Any(m => m.ID == x.FilterfeldID && !m.TechDaten.Geloescht)).Select(x => new AttributePrintModel(x)).ToArray().Concat(Listings.Filterfelder.Where(m => m.IstAuftragsfilter && !m.TechDaten.Geloescht && !OriginItem.Filterfelder.Any(f => f.FilterfeldID == m.ID)).Select(x => new AttributePrintModel(x))).ToArray();
            }
            else
            {
                // Without attribute rows, every definition flagged IstAuftragsfilter is listed
                // from its definition; this branch does not check the deletion flag.
                Merkmale = Listings.Filterfelder.Where(x => x.IstAuftragsfilter).Select(x => new AttributePrintModel(x))
                    .ToArray();
            }
        }


        void ApplyReferenznummern()
        {
            Referenznummer = new AuftragRefnrPrintModel();
            var items = Listings.ReferenzNrArten.Where(x => x.IstAuftrag).ToArray();
            for (var i = 0; i < items.Length; i++)
            {
                Referenznummerarten item = items[i];
                // SingleOrDefault throws if two reference numbers share a type ID.
                var nr = Referenznummern.SingleOrDefault(x => x.ArtId == item.ID);
                if (nr != null)
                {
                    // The type's Kurzname, converted by AsVariableName, must match a property name
                    // of AuftragRefnrPrintModel; types without a matching property are skipped
                    // silently.
                    var prop = Referenznummer.GetType().GetProperty(item.Kurzname.AsVariableName(false, false, false));
                    if (prop != null) prop.SetValue(Referenznummer, nr.Wert);
                }
            }
        }
        public string MnNummern { get; set; }

        public ProduktPrintModel Produkt { get; set; }

        public ZeitraumTypePrintModel Zeitraum { get; set; }

        public bool VerwendetStufen { get; set; }

        public AuftragstypPrintModel Typ { get; set; }
        public ReferenznummerPrintModel[] Referenznummern { get; set; }
        public AuftragRefnrPrintModel Referenznummer { get; private set; }
        public AttributePrintModel[] Merkmale { get; private set; }

        public int? ProduktId { get; set; }

        public int? TypId { get; set; }

        public string Leistungstitel { get; set; }

        public string GesetzlicheGrundlage { get; set; }

        public string Leistungsbeschreibung { get; set; }

        public int Id { get; set; }

        public double? AnzahlTnMin { get; set; }

        public double? AnzahlTnMax { get; set; }

        public string Anzeigename { get; set; }

    }

    /// <summary>
    /// Holds one string per order reference-number type. The properties are filled by name through
    /// reflection, so renaming one breaks its mapping without a compile error.
    /// </summary>
    public class AuftragRefnrPrintModel : PrintModelBase
    {
        public string VergabeNr { get; set; }
        public string LosNr { get; set; }
        public string LfdLosNr { get; set; }
        public string Az { get; set; }
        public string KursNr { get; set; }
        public string DebNr { get; set; }
        public string KredNr { get; set; }
        public string BamfOrtNr { get; set; }
        public string AuftragsNr { get; set; }
        public string IK { get; set; }
        public string KursplanNr { get; set; }
        public string LeitwegID { get; set; }
        public string BestellNr { get; set; }
        public string ProjektNr { get; set; }
        public string VertragNr { get; set; }
        public string Betriebsnummer { get; set; }
    }
}
