/*
 * Turns a flat AdresseDataModel into a location popup model: a display name, a company line shown
 * only when non-empty, and a FirmenAdressen whose nested address, company, contact, name, validity
 * and audit values are regrouped from the flat fields, all copied once in the constructor.
 */
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using System.Windows;

namespace Priletra.life;

public class StandortPopupContentViewModel
{
    #region Constructors

    public StandortPopupContentViewModel(AdresseDataModel Adresse)
    {
        // The parameter shadows the Adresse property, so bare Adresse means the data model and
        // this.Adresse means the FirmenAdressen, which the property initializer has already
        // created before this body runs.
        Anzeigename = Adresse.Anzeigename;

        // Name1 is skipped when it equals the display name, so the popup does not repeat it;
        // FirmennameString then keeps its initial empty string before Name2 is appended with " -
        // ".
        if (Adresse.FirmennameName1 != Anzeigename)
        {
            FirmennameString = Adresse.FirmennameName1;
        }

        FirmennameString = FirmennameString.ConcatString(Adresse.FirmennameName2, " - ");

        // Only the archived flag is taken from the data model; the archive date and user are set
        // to null.
        TechDaten = new data.ValueTypeClasses.TechDatenType()
        {
            ErstelltDatum = Adresse.TechDatenErstelltDatum,
            ErstelltUser = Adresse.TechDatenErstelltUser,
            GeaendertDatum = Adresse.TechDatenGeaendertDatum,
            GeaendertUser = Adresse.TechDatenGeaendertUser,
            Geloescht = Adresse.TechDatenGeloescht,
            GeloeschtDatum = Adresse.TechDatenGeloeschtDatum,
            GeloeschtUser = Adresse.TechDatenGeloeschtUser,
            Archiviert = Adresse.TechDatenArchiviert,
            ArchiviertDatum = null,
            ArchiviertUser = null,
        };

        this.Adresse.Anschrift = new data.ValueTypeClasses.AdressenType()
        {
            Strasse = Adresse.Strasse_HausNr,
            Zustellzusatz = Adresse.AnschriftZustellzusatz,
            Plz = Adresse.AnschriftPlz,
            Ort = Adresse.AnschriftOrt,
            Postfach = Adresse.AnschriftPostfach,
        };

        // This display name comes from AdresseName, a different field from the one feeding the
        // top-level Anzeigename.
        this.Adresse.Anzeigename = Adresse.AdresseName;

        this.Adresse.LandID = Adresse.LandID;

        this.Adresse.BundeslandID = Adresse.BundeslandID;

        this.Adresse.Firmenname = new data.ValueTypeClasses.FirmennameType()
        {
            Name1 = Adresse.AdresseFirmenname1,
            Name2 = Adresse.AdresseFirmenname2,
        };

        this.Adresse.Gueltigkeit = new data.ValueTypeClasses.ZeitraumType(Adresse.GueltigkeitVon, Adresse.GueltigkeitBis);

        this.Adresse.IstHauptanschrift = Adresse.IstHauptanschrift;

        this.Adresse.IstKorrespondenzanschrift = Adresse.IstKorrespondenzanschrift;

        this.Adresse.Kommunikation = new data.ValueTypeClasses.KommunikationType()
        {
            EMail1 = Adresse.EMail1,
            EMail2 = Adresse.EMail2,
            Homepage = Adresse.Homepage,
            Mobil1 = Adresse.Mobil1,
            Mobil2 = Adresse.Mobil2,
            Telefax = Adresse.Telefax,
            Telefon1 = Adresse.Telefon1,
            Telefon2 = Adresse.Telefon2,
        };

        this.Adresse.Name = new data.ValueTypeClasses.NameType()
        {
            Anrede = Adresse.AdressePersonnameAnrede,
            Titel = Adresse.AdressePersonnameTitel,
            Nachname = Adresse.AdressePersonnameNachname,
            Vorname = Adresse.AdressePersonnameVorname,
        };

        // Reuses the TechDaten built above, so the popup and its address carry the same audit
        // values.
        this.Adresse.TechDaten = TechDaten;
    }

    #endregion

    #region Properties

    public string Anzeigename { get; private set; }

    public string FirmennameString { get; private set; } = string.Empty;

    /// <summary>
    /// Computed on each read, so the company line is collapsed whenever FirmennameString is null or
    /// empty.
    /// </summary>
    public Visibility FirmennameVisibility => string.IsNullOrEmpty(FirmennameString) ? Visibility.Collapsed : Visibility.Visible;

    public FirmenAdressen Adresse { get; set; } = new FirmenAdressen();

    public TechDatenType TechDaten { get; set; }

    #endregion
}
