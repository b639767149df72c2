using System.Globalization;
using System.Xml.Serialization;
using BackEnd.Tests.Part033;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.openQcat.Controllers;
using Priletra.openQcat.KursnetServiceReference;
using Priletra.openQcat.Models;
using Priletra.openQcat.Models.V1_1;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The KURSNET page sends the chosen courses of a KURSNET account: the account gives the login, its consents
/// and the next catalogue version; 033 builds the catalogue (KursNetKatalog, as the page's CreateCatalog does)
/// and its client uploads it to the KURSNET stand-in started on 127.0.0.1. The page and the account
/// (Kursnet.Account, a view model) need WindowsBase, so the test takes the page's steps with their values.
/// </summary>
[Collection("Kursnet")]
public class KursnetCatalogueTests
{
    [Fact]
    public void Courses_of_an_account_go_to_KURSNET_as_an_update_with_its_consents_and_next_version()
    {
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // the consents as the account's settings store them: terms and privacy statement of the versions in force
        var agreement = new KursnetAgreement(true, true, null);
        const int catalogVersion = 4;

        var address = new FirmenAdressen
        {
            ID = 1, IstHauptanschrift = true, IstKorrespondenzanschrift = true, Anzeigename = "Bildungswerk Nord", TechDaten = new TechDatenType(),
            Anschrift = new AdressenType { Strasse = "Hafenstraße 4", Plz = "20457", Ort = "Hamburg" },
            Kommunikation = new KommunikationType { Telefon1 = "040 5550000", EMail1 = "kurse@bildungswerk.example" },
        };
        var mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" };
        mandant.Adressen.Add(address);
        var kurs = new AuftraegeKursNet
        {
            ID = 42, Kurstitel = "Finanzbuchhaltung", Inhalte = "Kontieren, Abschluss", Kurstyp = 1, Schulart = 2, Bildungsart = 1, Status = 1,
            Systematik = "C 1.2|Buchhaltung", TechDaten = new TechDatenType(),
        };
        kurs.Veranstaltungen.Add(new AuftraegeKursNetVeranstaltungen
        {
            ID = 7, AuftragKursNet = kurs, Zeitraum = new ZeitraumType(new DateTime(2025, 3, 3), new DateTime(2025, 3, 28)), TechDaten = new TechDatenType(),
            Unterrichtsform = 1, KostenBetrag = 1200m, KostenWährung = "EUR", ZulassungFörderung = 1, Veranstaltungsablauf = "1,03.03.2025,13.03.2025",
        });
        // a course archived since the last upload is withdrawn, not sent again
        var archiviert = new AuftraegeKursNet { ID = 43, Kurstitel = "Lohnbuchhaltung", Kurstyp = 1, Status = 1, TechDaten = new TechDatenType { Archiviert = true } };
        var supplier = new SupplierModel(mandant, "LS-1234", "123456789", "NT-1", "https://bildungswerk.example", new(), agreement);
        var xml = new MemoryStream();
        var catalogue = new KursNetKatalog(supplier, [kurs, archiviert], address, false, catalogVersion + 1).GetOPENQCAT(ref xml);

        var client = Generators.CreateClient();
        client.upload(new upload { userLogin = KursnetServiceFixture.User, userPassword = KursnetServiceFixture.Password, action = 2, openqData = Converter.ToByteArray(catalogue) });
        var sent = client.download(new download { userLogin = KursnetServiceFixture.User, userPassword = KursnetServiceFixture.Password }).@return;
        client.Close();

        var back = (OPENQCAT)new XmlSerializer(typeof(OPENQCAT)).Deserialize(new MemoryStream(sent))!;
        Assert.Equal(["NB 5.0", "DSE 4.0"], back.HEADER.AGREEMENT.Select(a => a.AGREEMENT_ID));
        var update = Assert.IsType<OPENQCATUPDATE_CATALOG>(back.Item);
        Assert.Equal(("5", "QLKURS.42"), (update.seq_number, update.NEW[0].PRODUCT_ID));
        Assert.DoesNotContain(update.NEW, s => s.PRODUCT_ID == "QLKURS.43");
        Assert.Equal(["QLKURS.43"], update.DELETE.Select(d => d.PRODUCT_ID));
        // a session without a venue takes place at the supplier's main address
        var module = ((typeEDUCATION)update.NEW[0].SERVICE_DETAILS.SERVICE_MODULE.Item).Items.OfType<typeMODULE_COURSE>().Single();
        Assert.Equal("20457", module.LOCATION.ZIP);
    }
}
