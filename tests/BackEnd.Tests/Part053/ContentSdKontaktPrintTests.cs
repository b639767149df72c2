/*
 * Seeds a contact with reference numbers and notes, then loads the contact, its numbers and its
 * notes through AddressManager on a fresh context. The contact and notes go into KontaktPrintModel
 * together with an employee name. The model's fields are checked for the contact, the employee and
 * the notes, while the reference numbers are checked directly on the loaded list.
 */
using Priletra.life.Content.SdKontakt;
using Priletra.life.Content.SdKontakt.Models.Printing;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using BackEnd.Tests.Part050;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Contacts (SdKontakt): the contact page's printout reads the contact, its reference numbers
/// (company types of all clients or of the signed-in one) and its notes, newest first.
/// </summary>
public class ContentSdKontaktPrintTests
{
    [Fact]
    public async Task A_contacts_print_data_has_its_company_reference_numbers_and_its_notes_newest_first()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        int kontaktId;
        using (var seed = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "ABC" })
        {
            var mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" };
            var andererMandant = new Mandanten { Anzeigename = "Bildungswerk Süd" };
            var kontakt = new Kontakte { Anzeigename = "Tischlerei Holm", Mandant = mandant, Betrieb = new Betriebe { IstAusbildungsbetrieb = true } };
            // The contact is saved first so its generated ID exists. The numbers and notes below
            // refer to it only through FirmaID.
            seed.Add(kontakt);
            seed.SaveChanges();
            // A type with a null Mandant belongs to all clients. The null-forgiving operator only
            // lets null go into the non-nullable property.
            Referenznummerarten Art(string Name, bool IstFirma, Mandanten? Mandant = null) =>
                new() { Bezeichnung = Name, Kurzname = Name, Beschreibung = "", IstFirma = IstFirma, Mandant = Mandant! };
            Referenznummern Nummer(Referenznummerarten Art, string Wert, bool Geloescht = false) =>
                new() { Art = Art, Wert = Wert, Bemerkungen = "", FirmaID = kontakt.ID, TechDaten = new TechDatenType { Geloescht = Geloescht } };
            // Of the four numbers only K-100 is expected back: L-7's type belongs to another
            // client, P-3's type is not a company type, and D-1 is deleted.
            seed.AddRange(Nummer(Art("Kundennr", true), "K-100"), Nummer(Art("Lieferantennr", true, andererMandant), "L-7"),
                Nummer(Art("Personalnr", false), "P-3"), Nummer(Art("Debitor", true), "D-1", Geloescht: true));
            // Each note lasts one hour from its start, so ordering by start or by end gives the
            // same result.
            KontakteGesprächsnotizen Notiz(string Thema, DateTime Von) =>
                new() { FirmaID = kontakt.ID, Thema = Thema, Inhalt = "", Zeitraum = new ZeitraumType(Von, Von.AddHours(1)) };
            seed.AddRange(Notiz("Erstkontakt", new DateTime(2025, 1, 10)), Notiz("Praktikum", new DateTime(2025, 3, 2)), Notiz("Angebot", new DateTime(2025, 2, 5)));
            seed.SaveChanges();
            kontaktId = kontakt.ID;
        }

        using var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection));
        var kontakt2 = await AddressManager.Instance.LoadContact(db, kontaktId);
        var nummern = await AddressManager.Instance.LoadRefNum(db, kontaktId);
        // The second argument is null and the last two lists are empty. Only the contact, the
        // employee name and the notes feed the asserted fields.
        var print = new KontaktPrintModel(kontakt2, null, new NameType { Vorname = "Eva", Nachname = "Kurz" }, await AddressManager.Instance.LoadGesprächsnotizen(db, kontaktId), [], []);

        Assert.Equal("Tischlerei Holm", print.Anzeigename);
        Assert.True(print.Betrieb_IstAusbildungsbetrieb);
        Assert.Equal("Kurz", print.Mitarbeiter_Nachname);
        Assert.Equal(["K-100"], nummern.Select(x => x.Wert));
        // Newest first: 2 Mar, 5 Feb, then 10 Jan 2025, although the notes were added in another
        // order.
        Assert.Equal(["Praktikum", "Angebot", "Erstkontakt"], print.Gesprächsnotizen.Select(x => x.Thema));
    }
}
