/*
 * Builds a read-only service group from a quota instead of from a stored service. The quota
 * constructor creates a Leistungen entity from the quota's fields and applies the order-overview
 * parameters. It then stores that entity as OriginalItem and reads it into the view model. When
 * the parameters carry a product, its name becomes the label and the product is applied before the
 * entity is built; otherwise the quota's reason is the label. The overrides disable the view model
 * and lock its source type.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Tools;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Klient;
using Priletra.life.Management.Managers;

namespace Priletra.life.Content.Doku
{
    public class LeistungKontingentViewModel : LeistungGroupViewModel
    {
        /// <summary>
        /// Initialisiert die Klasse auch anhand eines Kontingent-Objektes.
        /// </summary>
        public LeistungKontingentViewModel(KontingentViewModel Kontingent, LeistungOrderOverviewParameters Parameters)
        {
            // Hilfs-Leistung erstellen.
            string Bezeichnung; 
            if (Parameters.Product != null)
            {
                Bezeichnung = Parameters.Product.Bezeichnung;
                ApplyProduct(Parameters.Product);
            }
            else
                Bezeichnung = Kontingent.Grund;

            // The ID and quantity are sign-flipped: a quota with Id 17 and converted quantity 8
            // gives ID -17 and LbrAnzahl "-8", while QuelleID keeps 17 as the link back to the
            // quota. AuftragId.Value throws when the quota has no order, and Einheit stays null
            // when ConvertEinheit returns null.
            var Leistung = new Leistungen()
            {
                ID = Kontingent.Id * -1,
                AuftragID = Kontingent.AuftragId.Value,
                Art = (int)SourceType.Kontingent,
                LbrAnzahl = (Kontingent.GetConvertedQuantity() * -1).ToString(),
                Quelle = (int)Leistungen.Quellen.Kontingent,
                QuelleID = Kontingent.Id,
                Bezeichnung = Bezeichnung,
                Zeitraum = Kontingent.Zeitraum,
                ProduktId = Kontingent.ProduktId,
                Dauer = new RelativerZeitraumType()
                {
                    Einheit = ConvertEinheit(Kontingent.AnzahlEinheit) is { } einheit ? (int)einheit : null,
                    Wert = 1,
                }
            };

            // Parameters are applied before OriginalItem is set and ReadValues runs, so the values
            // are read with the parameters already in place.
            this.ApplyParameters(Parameters);

            // Hilfs-Leistung in OriginalItem schreiben, und Einträge lesen.
            this.OriginalItem = Leistung;
            this.ReadValues(Leistung);
        }

        /// <summary>
        /// Initialisiert die Klasse auch anhand eines Leistungs-Objektes.
        /// </summary>
        public LeistungKontingentViewModel(Leistungen OrignialItem, LeistungParameters Settings) : base(OrignialItem, Settings)
        {
        }

        // Die Leistung dazu ist schreibgeschützt
        // Setzt die Begründung, warum die Leistungsgruppe nicht editierbar ist.
        public override string ReadOnlyReason
        {
            get { return "Diese Leistungsgruppe ist schreibgeschützt, da diese einem Kontingent im zugrundeliegenden Auftrags entspricht. Ändern Sie das Kontingent im entsprechenden Auftrag um die Werte anzupassen."; }
        }

        // Die VM ist nicht editierbar
        public override bool IsEnabled
        {
            // Always false, so no quota-derived group can be edited; ReadOnlyReason supplies the
            // text explaining why.
            get { return false; }
        }

        public override bool IsSourceTypeReadOnly { get => true; }
    }
}
