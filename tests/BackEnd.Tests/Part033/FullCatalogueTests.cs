/*
 * Builds a Kursnet order entity with two dated course events and a tenant with a correspondence
 * address. The real adapters turn these into an OPENQCAT new catalogue. The catalogue is uploaded
 * to the Kursnet service of the shared fixture, downloaded again and checked for ids, supplier
 * phone, institution number and price. A second test shows that an order without course events
 * still adapts to its main entry.
 */
using System.Globalization;
using System.Xml.Serialization;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.openQcat.Adapters.KursNet;
using Priletra.openQcat.Controllers;
using Priletra.openQcat.KursnetServiceReference;
using Priletra.openQcat.Enumerations;
using Priletra.openQcat.Models;
using Priletra.openQcat.Models.V1_1;

namespace BackEnd.Tests.Part033;

/// <summary>
/// Shares the Kursnet fixture with KursnetTests, and the two classes do not run in parallel.
/// Uploads from both end up in the same store.
/// </summary>
[Collection("Kursnet")]
public class FullCatalogueTests
{
    /// <summary>
    /// Builds an address marked as the correspondence address. Only the id and the phone number
    /// differ between calls.
    /// </summary>
    static FirmenAdressen Address(int id, string phone) => new()
    {
        ID = id,
        IstKorrespondenzanschrift = true,
        Anzeigename = "Bildungswerk Nord",
        Anschrift = new AdressenType { Strasse = "Hafenstraße 4", Plz = "20457", Ort = "Hamburg" },
        Kommunikation = new KommunikationType { Telefon1 = phone, EMail1 = "kurse@bildungswerk.example" },
    };

    [Fact]
    public void Order_with_course_dates_and_supplier_is_sent_as_a_catalogue()
    {
        // Fixes the current culture for the adapters' culture-dependent conversions.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        var kurs = new AuftraegeKursNet
        {
            ID = 42, Kurstitel = "Finanzbuchhaltung", Inhalte = "Kontieren, Abschluss", Kurstyp = 1, Schulart = 2, Bildungsart = 1, Status = 1,
            Systematik = "C 1.2|Buchhaltung", Zertifizierungen = "Z-77,AZAV", TechDaten = new TechDatenType(),
        };
        // Two events, ids 7 and 8, each 25 days long. The first one's procedure string reads
        // 1,03.03.2025,13.03.2025.
        foreach (var (id, von) in new[] { (7, new DateTime(2025, 3, 3)), (8, new DateTime(2025, 9, 1)) })
            kurs.Veranstaltungen.Add(new AuftraegeKursNetVeranstaltungen
            {
                ID = id, AuftragKursNet = kurs, Zeitraum = new ZeitraumType(von, von.AddDays(25)), TechDaten = new TechDatenType(),
                Unterrichtsform = 1, KostenBetrag = 1200m, KostenWährung = "EUR", ZulassungFörderung = 1,
                Veranstaltungsort = Address(3, "040 5551234"), Veranstaltungsablauf = $"1,{von:dd.MM.yyyy},{von.AddDays(10):dd.MM.yyyy}",
            });
        var mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" };
        mandant.Adressen.Add(Address(1, "040 5550000"));
        // The supplier comes from the tenant, whose address carries the phone 040 5550000.
        var supplier = new SupplierModel(mandant, "LS-1234", "123456789", "NT-1", "https://bildungswerk.example", new());

        var catalogue = new OPENQCAT { version = "1.1", HEADER = Generators.Header(), Item = new typeNEW_CATALOG { SERVICE = ServiceTypeAdapter.AdaptNew(kurs) } };
        catalogue.HEADER.SUPPLIER = SupplierTypeAdapter.Adapt(supplier);
        var client = Generators.CreateClient();
        // The same catalogue is sent twice, with action 1 and then action 2. download returns what
        // was stored.
        foreach (var action in new[] { 1, 2 })
            client.upload(new upload { userLogin = KursnetServiceFixture.User, userPassword = KursnetServiceFixture.Password, action = action, openqData = Converter.ToByteArray(catalogue) });
        var stored = client.download(new download { userLogin = KursnetServiceFixture.User, userPassword = KursnetServiceFixture.Password }).@return;
        client.Close();

        var back = (OPENQCAT)new XmlSerializer(typeof(OPENQCAT)).Deserialize(new MemoryStream(stored))!;

        var services = ((typeNEW_CATALOG)back.Item).SERVICE;
        // Only the main entry and the event with id 8 come out. The March event, id 7, is not
        // expected.
        Assert.Equal(["QLKURS.42", "QLKNV.8"], services.Select(s => s.PRODUCT_ID));
        // The event entry points back to its course through COURSE_ID.
        Assert.Equal("QLKURS.42", ((typeEDUCATION)services[1].SERVICE_DETAILS.SERVICE_MODULE.Item).COURSE_ID);
        // The tenant's 040 5550000 becomes +49.40.5550000: the leading 0 gives way to +49 and the
        // groups are joined with dots.
        Assert.Equal("+49.40.5550000", back.HEADER.SUPPLIER.ADDRESS.PHONE);
        // From 123456789 only the first eight digits, 12345678, come out as the institution
        // number.
        Assert.Equal("12345678", back.HEADER.SUPPLIER.EXTENDED_INFO.INSTITUTION_NUMBER);
        // The decimal cost of 1200 is carried as the float 1200 on the main entry.
        Assert.Equal(1200f, services[0].SERVICE_PRICE_DETAILS.SERVICE_PRICE.PRICE_AMOUNT);
    }

    [Fact]
    public void Order_without_course_dates_still_gives_its_main_entry()
    {
        var kurs = new AuftraegeKursNet
        {
            ID = 43, Kurstitel = "Lohnbuchhaltung", Kurstyp = 1, Schulart = 2, Bildungsart = 1, Status = 1,
            Systematik = "C 1.2|Buchhaltung", Zertifizierungen = "AZAV", TechDaten = new TechDatenType(),
        };

        // Without any events the adapter still yields exactly one service.
        var service = Assert.Single(ServiceTypeAdapter.AdaptNew(kurs));

        Assert.Equal("QLKURS.43", service.PRODUCT_ID);
        Assert.Equal("Lohnbuchhaltung", service.SERVICE_DETAILS.TITLE);
    }
}
