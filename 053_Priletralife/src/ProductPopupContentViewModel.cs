/*
 * Flattens a Produkte entity into string properties and its TechDaten value for a product popup,
 * copying each field once in the constructor so later changes to the entity are not reflected.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;


namespace Priletra.life
{
    public class ProductPopupContentViewModel
    {
        #region Constructors

        public ProductPopupContentViewModel(data.EntityClasses.Produkte Product)
        {
            Bezeichnung = Product.Bezeichnung;
            Kurzbezeichnung = Product.Kurzbezeichnung;
            ProduktNr = Product.ProduktNr;
            Kostenstelle = Product.Kostenstelle;
            Kostenträger = Product.Kostentraeger;
            // Nullable account numbers become their ToString text when present and stay null when
            // absent, so the view shows nothing instead of an empty or zero value.
            Erlöskonto = Product.Erlöskonto.HasValue ? Product.Erlöskonto.Value.ToString() : null;
            Kostenkonto = Product.Kostenkonto.HasValue ? Product.Kostenkonto.Value.ToString() : null;
            TechDaten = Product.TechDaten;
        }

        #endregion

        #region Properties

        public string Bezeichnung { get; set; }
        public string Kurzbezeichnung { get; set; }
        public string ProduktNr { get; set; }
        public string Kostenstelle { get; set; }
        public string Kostenträger { get; set; }
        public string Erlöskonto { get; set; }
        public string Kostenkonto { get; set; }
        public TechDatenType TechDaten { get; set; }

        #endregion
    }
}
