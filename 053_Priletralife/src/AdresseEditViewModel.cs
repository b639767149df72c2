/*
 * Copies an AdresseDataModel into an editable FirmenAdressen object for an edit dialog, and
 * SaveChanges copies the edited values back into a data model. The constructor splits the model's
 * flat fields into grouped value objects (address, company name, validity period, communication,
 * person name) and copies each filter field entry. SaveChanges reverses that mapping. The
 * constructor must run first so the editable object exists; SaveChanges then writes into whatever
 * model it is given, normally the same one. Filter fields are matched by filter field ID, so
 * existing entries are updated, new ones added and dropped ones cleared.
 */
#region Using Directives

using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#endregion

namespace Priletra.life;

public class AdresseEditViewModel
{
    public FirmenAdressen Adresse { get; set; } = new();

    public AdresseEditViewModel(AdresseDataModel Adresse)
    {
        // The parameter has the same name as the property, so the property is reached through
        // this, and the unqualified name refers to the source model.
        this.Adresse.Anschrift = new AdressenType
        {
            Strasse = Adresse.Strasse_HausNr,
            Zustellzusatz = Adresse.AnschriftZustellzusatz,
            Plz = Adresse.AnschriftPlz,
            Ort = Adresse.AnschriftOrt,
            Postfach = Adresse.AnschriftPostfach
        };
        this.Adresse.Anzeigename = Adresse.AdresseName;
        this.Adresse.LandID = Adresse.LandID;
        this.Adresse.BundeslandID = Adresse.BundeslandID;
        this.Adresse.Firmenname = new FirmennameType
        {
            Name1 = Adresse.AdresseFirmenname1,
            Name2 = Adresse.AdresseFirmenname2
        };
        this.Adresse.Gueltigkeit = new ZeitraumType(Adresse.GueltigkeitVon, Adresse.GueltigkeitBis);
        this.Adresse.IstHauptanschrift = Adresse.IstHauptanschrift;
        this.Adresse.IstKorrespondenzanschrift = Adresse.IstKorrespondenzanschrift;
        this.Adresse.Kommunikation = new KommunikationType
        {
            EMail1 = Adresse.EMail1,
            EMail2 = Adresse.EMail2,
            Homepage = Adresse.Homepage,
            Mobil1 = Adresse.Mobil1,
            Mobil2 = Adresse.Mobil2,
            Telefax = Adresse.Telefax,
            Telefon1 = Adresse.Telefon1,
            Telefon2 = Adresse.Telefon2
        };
        this.Adresse.Name = new NameType
        {
            Anrede = Adresse.AdressePersonnameAnrede,
            Titel = Adresse.AdressePersonnameTitel,
            Nachname = Adresse.AdressePersonnameNachname,
            Vorname = Adresse.AdressePersonnameVorname
        };
        // Each filter field entry is copied into a new FilterfelderAdressen object, so edits in
        // the dialog do not reach the model's own entries until SaveChanges runs.
        foreach (var filterFeld in Adresse.Filterfelder.Values)
        {
            this.Adresse.FilterfelderAdressen.Add(new FilterfelderAdressen
            {
                ID = filterFeld.ID,
                AdresseID = filterFeld.AdresseID,
                FilterfeldID = filterFeld.FilterfeldID,
                Eintrag = filterFeld.Eintrag
            });
        }
    }

    /// <summary>
    /// Überträgt die geänderten Daten aus FirmenAdressen
    /// in ein AdresseDataModel.
    /// </summary>
    /// <param name="Adresse"></param>
    public void SaveChanges(AdresseDataModel Adresse)
    {
        var from = this.Adresse;
        Adresse.Strasse_HausNr = from.Anschrift.Strasse;
        Adresse.AnschriftZustellzusatz = from.Anschrift.Zustellzusatz;
        Adresse.AnschriftPlz = from.Anschrift.Plz;
        Adresse.AnschriftOrt = from.Anschrift.Ort;
        Adresse.AnschriftPostfach = from.Anschrift.Postfach;
        Adresse.AdresseName = from.Anzeigename;
        Adresse.LandID = from.LandID;
        Adresse.BundeslandID = from.BundeslandID;
        Adresse.AdresseFirmenname1 = from.Firmenname.Name1;
        Adresse.AdresseFirmenname2 = from.Firmenname.Name2;
        Adresse.GueltigkeitVon = from.Gueltigkeit.Von;
        Adresse.GueltigkeitBis = from.Gueltigkeit.Bis;
        Adresse.IstHauptanschrift = from.IstHauptanschrift;
        Adresse.IstKorrespondenzanschrift = from.IstKorrespondenzanschrift;
        Adresse.EMail1 = from.Kommunikation.EMail1;
        Adresse.EMail2 = from.Kommunikation.EMail2;
        Adresse.Homepage = from.Kommunikation.Homepage;
        Adresse.Mobil1 = from.Kommunikation.Mobil1;
        Adresse.Mobil2 = from.Kommunikation.Mobil2;
        Adresse.Telefax = from.Kommunikation.Telefax;
        Adresse.Telefon1 = from.Kommunikation.Telefon1;
        Adresse.Telefon2 = from.Kommunikation.Telefon2;
        Adresse.AdressePersonnameAnrede = from.Name.Anrede;
        Adresse.AdressePersonnameTitel = from.Name.Titel;
        Adresse.AdressePersonnameNachname = from.Name.Nachname;
        Adresse.AdressePersonnameVorname = from.Name.Vorname;
        // This snapshot of the model's entries is taken before merging, and each matched entry is
        // removed from it below. What remains are the entries the edited list no longer holds.
        // Entries added during the loop are never in the snapshot, so they are not cleared.
        var filterFelderList = Adresse.Filterfelder.Values.ToList();
        foreach (var filterfeldAdresse in from.FilterfelderAdressen)
        {
            if (Adresse.Filterfelder.ContainsKey(filterfeldAdresse.FilterfeldID))
            {
                // Angehaktes Filterfeld, optional Eintrag ändern
                var filterFelder = Adresse.Filterfelder[filterfeldAdresse.FilterfeldID];
                filterFelder.Eintrag = filterfeldAdresse.Eintrag;
                filterFelderList.Remove(filterFelder);
            }
            else
            {
                // Neu angehaktes Filterfeld
                Adresse.Filterfelder.Add(filterfeldAdresse.FilterfeldID, new FilterFelderAdressenDataModel
                {
                    FilterfeldID = filterfeldAdresse.FilterfeldID,
                    AdresseID = Adresse.ID,
                    Eintrag = filterfeldAdresse.Eintrag
                });
            }
        }

        // Example: the model holds filter fields 1 and 2, and the edited list holds 2 and 3. Field
        // 2 gets its new Eintrag and leaves the snapshot, and field 3 is added with this model's
        // ID. Field 1 remains here and gets a null Eintrag. If the edited list holds the same ID
        // twice, the later entry's Eintrag wins.
        foreach (var filterFelder in filterFelderList)
        {
            // Die Filterfelder der Adresse, die nicht mehr angehakt sind,
            // werden gelöscht, indem ihr Eintrag auf "null" gesetzt wird.
            filterFelder.Eintrag = null;
        }
    }
}
