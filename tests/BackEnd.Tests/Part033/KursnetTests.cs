/*
 * Builds OPENQCAT update catalogues by hand, with the help of the converter and the adapters. The
 * tests upload them to the Kursnet service of the shared fixture, download the stored bytes again
 * and check the parts each adapter produced. A theory covers uploads the service refuses and the
 * fault message each one carries. The remaining tests pin phone normalisation, the procedure
 * splitting into modules and the shape of the classification data.
 */
using System.Globalization;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Priletra.openQcat.Adapters.KursNet;
using Priletra.openQcat.Controllers;
using Priletra.openQcat.KursnetServiceReference;
using Priletra.openQcat.Models.V1_1;

namespace BackEnd.Tests.Part033;

[Collection("Kursnet")]
public class KursnetTests
{
    /// <summary>A catalogue update: a course with two dated modules, classified, plus one deleted course date; the supplier's phone normalised.</summary>
    static OPENQCAT Catalogue(string phone, string deletedId = "QLKNV.8")
    {
        // The header comes from Generators, and the supplier is set on it afterwards.
        var header = Generators.Header();
        header.SUPPLIER = new typeSUPPLIER
        {
            SUPPLIER_ID = [new typeSUPPLIER_ID { type = typeSUPPLIER_IDType.supplier_specific, Value = "LS-1234" }],
            SUPPLIER_NAME = "Bildungswerk Nord",
            ADDRESS = new typeADDRESS { NAME = "Bildungswerk Nord", STREET = "Hafenstraße 4", ZIP = "20457", CITY = "Hamburg", PHONE = Converter.NormalizePhoneNumber(phone) },
        };
        // This template is turned into modules by the procedure string. Each part between
        // semicolons is order, start and end, so this one gives modules 1 and 2, and the second
        // runs from 7 to 30 April 2025.
        var course = new typeMODULE_COURSE { DURATION = new typePERIOD_WITH_ATTRIBUTE { type = "3" }, MIN_PARTICIPANTS = "6", MAX_PARTICIPANTS = "12" };
        var service = new typeSERVICE
        {
            mode = "new",
            PRODUCT_ID = "QLKURS.42",
            COURSE_TYPE = 1,
            SERVICE_DETAILS = new typeSERVICE_DETAILS
            {
                TITLE = "Finanzbuchhaltung mit DATEV",
                SERVICE_MODULE = new typeSERVICE_DETAILSSERVICE_MODULE
                {
                    Item = new typeEDUCATION { COURSE_ID = "QLKURS.42", Items = CourseProcedureAdapter.Adapt(course, "1,03.03.2025,28.03.2025;2,07.04.2025,30.04.2025") },
                },
            },
            SERVICE_CLASSIFICATION = ServiceClassificationTypeAdapter.Adapt("C 1.2|Buchhaltung, Rechnungswesen"),
        };
        // The update has sequence number 5 and carries both the new course and the deletion.
        return new OPENQCAT
        {
            version = "1.1",
            HEADER = header,
            Item = Generators.UpdateCatalog("5", [service], [new typeSERVICE_DELETION { PRODUCT_ID = deletedId }]),
        };
    }

    /// <summary>
    /// The password can be overridden so the rejected cases can send a wrong one.
    /// </summary>
    static upload Upload(OPENQCAT catalogue, int action, string password = KursnetServiceFixture.Password) => new()
    {
        userLogin = KursnetServiceFixture.User,
        userPassword = password,
        action = action,
        openqData = Converter.ToByteArray(catalogue),
    };

    [Fact]
    public async Task Catalogue_is_validated_uploaded_and_downloaded_again()
    {
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        var client = Generators.CreateClient();
        // testAccess must answer with text before anything is uploaded.
        Assert.False(string.IsNullOrEmpty((await client.testAccessAsync()).testAccessResponse.@return));

        var catalogue = Catalogue("030 1234567");
        await client.uploadAsync(Upload(catalogue, 1));
        await client.uploadAsync(Upload(catalogue, 2));
        var stored = client.download(new download { userLogin = KursnetServiceFixture.User, userPassword = KursnetServiceFixture.Password }).@return;
        client.Close();

        // The stored bytes equal a fresh serialisation of the same catalogue, so serialisation
        // must give the same bytes each time.
        Assert.Equal(Converter.ToByteArray(catalogue), stored);
        var back = (OPENQCAT)new XmlSerializer(typeof(OPENQCAT)).Deserialize(new MemoryStream(stored))!;
        Assert.Equal("+49.30.1234567", back.HEADER.SUPPLIER.ADDRESS.PHONE);
        var update = Assert.IsType<OPENQCATUPDATE_CATALOG>(back.Item);
        Assert.Equal("5", update.seq_number);
        // The modules sit in the untyped Items array and are cast back to courses here.
        var modules = ((typeEDUCATION)update.NEW[0].SERVICE_DETAILS.SERVICE_MODULE.Item).Items.Cast<typeMODULE_COURSE>().ToArray();
        Assert.Equal(["1", "2"], modules.Select(m => m.MODULE_ORDER));
        Assert.Equal([new DateTime(2025, 4, 7), new DateTime(2025, 4, 30)], [modules[1].DURATION.START_DATE, modules[1].DURATION.END_DATE]);
        // Only the group number before the bar in C 1.2|Buchhaltung, Rechnungswesen is kept as the
        // feature name.
        Assert.Equal("C 1.2", update.NEW[0].SERVICE_CLASSIFICATION[0].FEATURE[0].FNAME);
        Assert.Equal("QLKNV.8", update.DELETE[0].PRODUCT_ID);
    }

    /// <summary>
    /// The requests are wrapped in Func so each catalogue is built when the test runs, after the
    /// culture is set. The cases are: a raw phone number put back after normalising, a product that
    /// is both new and deleted, a document that is not OPENQCAT, and a wrong password.
    /// </summary>
    public static TheoryData<string, Func<upload>> Rejected => new()
    {
        { "nicht die Form", () => { var c = Catalogue("0"); c.HEADER.SUPPLIER.ADDRESS.PHONE = "030 1234567"; return Upload(c, 1); } },
        { "mehrfach", () => Upload(Catalogue("030 1234567", deletedId: "QLKURS.42"), 1) },
        { "kein openQCAT", () => new upload { userLogin = KursnetServiceFixture.User, userPassword = KursnetServiceFixture.Password, action = 2, openqData = Encoding.UTF8.GetBytes("<KATALOG/>") } },
        { "Passwort", () => Upload(Catalogue("030 1234567"), 1, "falsch") },
    };

    [Theory]
    [MemberData(nameof(Rejected))]
    public async Task Rejected_upload_surfaces_as_the_fault_the_caller_catches(string reason, Func<upload> request)
    {
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        var client = Generators.CreateClient();
        // The service's refusal arrives as a FaultException.
        var fault = await Assert.ThrowsAsync<FaultException>(() => client.uploadAsync(request()));
        // Abort ends the client without the Close exchange Close would attempt.
        client.Abort();
        // The reason text of each row must appear in the fault message.
        Assert.Contains(reason, fault.Message);
    }

    [Theory]
    [InlineData("030 1234567", "+49.30.1234567")]
    [InlineData("+44 20 7946 0958", "+44.20.7946.0958")]
    [InlineData("0171/2345678", "+49.171.2345678")]
    [InlineData("   ", null)]
    [InlineData("Zentrale", null)]
    public void Phone_numbers_take_the_dotted_KURSNET_form(string number, string? expected) =>
        Assert.Equal(expected, Converter.NormalizePhoneNumber(number));

    [Fact]
    public void Course_without_procedure_stays_one_module()
    {
        var course = new typeMODULE_COURSE { DURATION = new typePERIOD_WITH_ATTRIBUTE() };
        // An empty procedure hands back the very same instance as the only module.
        Assert.Same(course, Assert.Single(CourseProcedureAdapter.Adapt(course, "")));
    }

    [Fact]
    public void Classification_lists_groups_with_number_text_and_parent()
    {
        // Walks the classification data down to its groups. Every group must name exactly one
        // parent, and C 1.2 must be a leaf.
        var groups = Priletra.openQcat.KURSNET.Data.GetSystematik().Elements("OPENQCAT").Elements("NEW_CATALOG").Elements("CLASSIFICATION_SYSTEM")
            .Elements("CLASSIFICATION_GROUPS").Elements("CLASSIFICATION_GROUP").ToArray();
        Assert.NotEmpty(groups);
        Assert.All(groups, g => Assert.Single(g.Elements("CLASSIFICATION_GROUP_PARENT_ID")));
        Assert.Contains(groups, g => g.Element("CLASSIFICATION_GROUP_NAME")!.Value == "C 1.2" && g.Attribute("type")!.Value == "leaf");
    }
}
