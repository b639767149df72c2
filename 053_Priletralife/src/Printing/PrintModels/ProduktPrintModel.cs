/*
 * Copies a product, taken from either its view model or its database entity, into a print model
 * with the same fields. Both constructors copy the same set of values one to one and differ only
 * in the source type. On null input the scalar fields keep their defaults, while Gültigkeit is
 * still built.
 */
using Priletra.life.Content.ProduktManager.ViewModels;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Printing.PrintModels;

public class ProduktPrintModel : PrintModelBase
{
    public ProduktPrintModel(ProduktViewModel produkt)
    {
        if (produkt != null)
        {
            Id = produkt.Id;
            Beschreibung = produkt.Beschreibung;
            Bezeichnung = produkt.Bezeichnung;
            Kurzbezeichnung = produkt.Kurzbezeichnung;
            Kostentraeger = produkt.Kostentraeger;
            Kostenstelle = produkt.Kostenstelle;
            Einheit = produkt.Einheit;
            Buchungsschlüssel = produkt.Buchungsschlüssel;
            Erlöskonto = produkt.Erlöskonto;
            Kostenkonto = produkt.Kostenkonto;
            IstÄnderung = produkt.IstÄnderung;
            OriginalProduktID = produkt.OriginalProduktID;
            ProduktNr = produkt.ProduktNr;
            SteuerartID = produkt.SteuerartID;
            Preis = produkt.Preis;
            ProduktgruppenID = produkt.ProduktgruppenID;
        }

        // Created outside the null check, so Gültigkeit is always a print model, built from null
        // when there is no product.
        Gültigkeit = new ZeitraumTypePrintModel(produkt?.Gültigkeit);
    }

    /// <summary>
    /// Mirrors the view-model constructor field for field; a field added to one constructor has to
    /// be added to the other for both sources to print the same.
    /// </summary>
    public ProduktPrintModel(Produkte produkt)
    {
        if (produkt != null)
        {
            Id = produkt.ID;
            Beschreibung = produkt.Beschreibung;
            Bezeichnung = produkt.Bezeichnung;
            Kurzbezeichnung = produkt.Kurzbezeichnung;
            Kostentraeger = produkt.Kostentraeger;
            Kostenstelle = produkt.Kostenstelle;
            Einheit = produkt.Einheit;
            Buchungsschlüssel = produkt.Buchungsschlüssel;
            Erlöskonto = produkt.Erlöskonto;
            Kostenkonto = produkt.Kostenkonto;
            IstÄnderung = produkt.IstÄnderung;
            OriginalProduktID = produkt.OriginalProduktID;
            ProduktNr = produkt.ProduktNr;
            SteuerartID = produkt.SteuerartID;
            Preis = produkt.Preis;
            ProduktgruppenID = produkt.ProduktgruppenID;
        }

        Gültigkeit = new ZeitraumTypePrintModel(produkt?.Gültigkeit);
    }

    /// <summary>
    /// Non-nullable, so a null product prints group ID 0, and likewise Id 0.
    /// </summary>
    public int ProduktgruppenID { get; set; }

    public int? OriginalProduktID { get; set; }

    public int? SteuerartID { get; set; }

    public string ProduktNr { get; set; }

    public bool IstÄnderung { get; set; }

    public int? Kostenkonto { get; set; }

    public int? Erlöskonto { get; set; }

    public int? Buchungsschlüssel { get; set; }

    public string Einheit { get; set; }

    public string Kostenstelle { get; set; }

    public int Id { get; set; }

    public string Beschreibung { get; set; }

    public string Bezeichnung { get; set; }

    public ZeitraumTypePrintModel Gültigkeit { get; set; }

    public string Kurzbezeichnung { get; set; }

    public string Kostentraeger { get; set; }

    public decimal? Preis { get; set; }
}
