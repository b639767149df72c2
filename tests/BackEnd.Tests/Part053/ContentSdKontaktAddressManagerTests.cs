/*
 * Seeds one client with two contacts and five contact persons in the SQLite database from part
 * 050. It then reads them back through AddressManager's singleton on a second context. The seeding
 * context is disposed before loading, so the results come from stored rows, not from tracked
 * entities.
 */
using Priletra.life.Content.SdKontakt;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using BackEnd.Tests.Part050;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Contacts (SdKontakt): a business contact's page loads its contact persons, leaving out the
/// deleted ones and those of other contacts, sorted by surname and first name.
/// </summary>
public class ContentSdKontaktAddressManagerTests
{
    [Fact]
    public async Task A_contacts_persons_are_loaded_without_deleted_ones_in_name_order()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        int kontaktId;
        using (var seed = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "ABC" })
        {
            var mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" };
            var kontakt = new Kontakte { Anzeigename = "Tischlerei Holm", Mandant = mandant };
            var andere = new Kontakte { Anzeigename = "Bäckerei Korn", Mandant = mandant };
            KontakteAnsprechpartner Person(Kontakte k, string Vorname, string Nachname, bool Geloescht = false) =>
                new() { Kontakt = k, Name = new NameType { Vorname = Vorname, Nachname = Nachname }, TechDaten = new TechDatenType { Geloescht = Geloescht } };
            // Two persons share a surname, which tests the first-name tie-break. The deleted
            // person and the one belonging to the other contact both have surnames that would sort
            // first if they were kept.
            seed.AddRange(Person(kontakt, "Tom", "Berg"), Person(kontakt, "Anna", "Berg"), Person(kontakt, "Ida", "Adler"),
                Person(kontakt, "Olaf", "Alt", true), Person(andere, "Eva", "Aal"));
            seed.SaveChanges();
            // The ID is read after SaveChanges, once the database has assigned it.
            kontaktId = kontakt.ID;
        }

        using var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection));
        var persons = await AddressManager.Instance.LoadAnsprechpartner(db, kontaktId);

        // Sorted by surname first, and within the shared surname by first name.
        Assert.Equal(["Ida Adler", "Anna Berg", "Tom Berg"], persons.Select(x => $"{x.Name.Vorname} {x.Name.Nachname}"));
        Assert.Equal("Tischlerei Holm", (await AddressManager.Instance.LoadContact(db, kontaktId)).Anzeigename);
    }
}
