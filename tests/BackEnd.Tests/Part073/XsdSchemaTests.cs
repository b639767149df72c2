/*
 * Exercises the dynamic EmawSchema model end to end: it loads the sample XSD into types and a root
 * element, then parses the sample message into an editable document. It reads and changes values
 * by name or slash path, writes XML back and checks the result with LINQ to XML. Other tests vary
 * the schema by swapping a sequence for an all group, or vary the message with an empty optional
 * element. One test drives the document through the view model to track validity. Another
 * round-trips a message produced by the Priletra core assembly against that assembly's embedded
 * schema.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Raldero.emaw.dyn.EditViewModels;
using Raldero.emaw.dyn.xmlDocument;
using Raldero.emaw.dyn.xsdSchema.Types;

namespace BackEnd.Tests.Part073;

public class XsdSchemaTests
{
    [Fact]
    public void LoadSchema_BuildsTypesAndRootElement()
    {
        var schema = EmawSchema.Load();

        Assert.Equal("emaw", schema.PossibleRootElements.Single().NameRef);
        var ereignis = Assert.IsType<ComplexType>(schema.GetType("{http://ba.emaw.types}EreignisTyp"));
        // Element order follows the schema, and kennung, the last element, is expected to report
        // MaxOccurs -1; the sample message holds two kennung entries.
        Assert.Equal(new[] { "datum", "art", "betrag", "kennung" }, ereignis.Elemente.Select(e => e.Name));
        Assert.Equal(-1, ereignis.Elemente.Last().MaxOccurs);
        // IsSubTypeOf is expected to follow BetragTyp's restriction chain up to the built-in
        // decimal type.
        Assert.True(schema.GetType("{http://ba.emaw.types}BetragTyp").IsSubTypeOf("{http://www.w3.org/2001/XMLSchema}:decimal"));
    }

    [Fact]
    public async Task ParseXml_EditAndWriteBack()
    {
        var schema = EmawSchema.Load();

        var doc = await schema.ParseXml(EmawSchema.Message, CancellationToken.None);

        var ereignis = doc.Root["ereignis"];
        Assert.Equal(new DateTime(2024, 2, 29), ereignis["datum"].GetDateTime());
        Assert.Equal("Anmeldung", ereignis.Select("art").GetString());
        // The numeric path segment indexes repeated elements from zero, so kennung/1 is the second
        // entry, CDE, while AB sits at index 0.
        Assert.Equal("CDE", doc.Root.Select("ereignis/kennung/1").GetString());
        // Neither path resolves: nichtda does not exist, and index 5 is past the two kennung
        // entries. The result is therefore expected to be a null value rather than an exception.
        Assert.True(doc.Root.Select("ereignis/nichtda", "ereignis/kennung/5").IsNull());

        ereignis["datum"].SetDateTime(new DateTime(2025, 3, 1));
        ereignis["art"].SetString("Abmeldung");
        // GetXmlText serializes the edited tree, and parsing it back with XElement confirms the
        // edits reached the output text.
        var xml = XElement.Parse(doc.GetXmlText());

        XNamespace ns = "http://ba.emaw.types";
        // The date is written as nested elements, so the year is read from the jahr child of
        // datum.
        Assert.Equal("2025", xml.Element(ns + "ereignis").Element(ns + "datum").Element(ns + "jahr").Value);
        Assert.Equal("Abmeldung", xml.Element(ns + "ereignis").Element(ns + "art").Value);
        Assert.Equal(new[] { "AB", "CDE" }, xml.Element(ns + "ereignis").Elements(ns + "kennung").Select(k => k.Value));
    }

    [Fact]
    public async Task ParseXml_ReadsTheElementsAfterAnEmptyOptionalOne()
    {
        // An empty betrag element must not stop the reader from reaching the kennung elements that
        // follow it.
        var doc = await EmawSchema.Load().ParseXml(EmawSchema.Message.Replace("<betrag>12.50</betrag>", "<betrag/>"), CancellationToken.None);

        Assert.Equal("CDE", doc.Root.Select("ereignis/kennung/1").GetString());
    }

    [Fact]
    public async Task ParseXml_ReadsEachMemberOfAnAllGroup()
    {
        // The regex turns only the sequence that starts with jahr into an xs:all group. Its lazy
        // match stops at the first closing sequence tag, so later sequences keep their form.
        var xsd = Regex.Replace(EmawSchema.Xsd, @"<xs:sequence>(\s*<xs:element name=""jahr""[\s\S]*?)</xs:sequence>", "<xs:all>$1</xs:all>");

        var doc = await EmawSchema.Load(xsd).ParseXml(EmawSchema.Message, CancellationToken.None);

        Assert.Equal(new DateTime(2024, 2, 29), doc.Root["ereignis"]["datum"].GetDateTime());
    }

    [Fact]
    public async Task EmawViewModel_TracksValidityOfEdits()
    {
        EmawViewModel.IgnoreEmptySchemas();
        var schema = EmawSchema.Load();
        var vm = new EmawViewModel { XmlDocument = await schema.ParseXml(EmawSchema.Message, CancellationToken.None) };
        Assert.True(vm.IsValid);

        var emaw = (XmlStructViewModel)vm.EmawRoot.Elements[0];
        var ereignis = (XmlStructViewModel)emaw.Elements.Single(e => e.Name == "ereignis").Elements[0];
        var kennung = ereignis.Elements.Single(e => e.Name == "kennung");
        // Adding a third kennung entry is expected to make the model invalid, and deleting it
        // restores validity.
        kennung.AddElement.Execute(null);
        Assert.Equal(3, kennung.Elements.Count);
        Assert.False(vm.IsValid);

        kennung.Elements.Last().DelElement.Execute(null);
        Assert.True(vm.IsValid);
        // GetCount on the underlying element confirms that the deletion reached the document and
        // not only the view model.
        Assert.Equal(2, kennung.XmlElement.GetCount());
    }

    [Fact]
    public async Task Reads_and_writes_back_what_037_writes_against_037s_schema()
    {
        // The core assembly supplies both the embedded XSD and the generated classes, so the
        // schema and the message come from the same source.
        var core = typeof(Priletra.emaw.Core.Helper).Assembly;
        using var xsd = new StreamReader(core.GetManifestResourceStream("Priletra.emaw.Core.Schemas.emaw_v2_15.xsd")!);
        var schema = EmawSchema.Load(xsd.ReadToEnd());
        var emaw = new Priletra.emaw.Core.emaw215.EmawTyp
        {
            version = "2.15",
            daten = new Priletra.emaw.Core.emaw215.DatenaustauschTyp { verfahrenszweig = "SGB III" },
            ereignis = new Priletra.emaw.Core.emaw215.AnmeldungABHTyp { ereignisid = "4711", datum = new Priletra.emaw.Core.emaw215.DatumTyp(new DateTime(2024, 3, 1)), bemerkung = "Anmeldung" }
        };
        var xml = new Priletra.emaw.Core.emaw215.emawXML();

        var doc = await schema.ParseXml(xml.GetXMLString(emaw), CancellationToken.None);
        // CurrentType is expected to report the derived type that the message selects for
        // ereignis.
        Assert.Equal("{http://ba.emaw.types}AnmeldungABHTyp", doc.Root["ereignis"].CurrentType);
        var text = doc.GetXmlText();

        // The derived type is written as a prefixed name whose prefix is declared, so 037 reads it.
        var ereignis = XElement.Parse(text).Element(XName.Get("ereignis", "http://ba.emaw.types"))!;
        // The xsi:type value is split at the colon into a prefix and a local name. The prefix must
        // resolve, through in-scope namespace declarations, to the types namespace.
        var type = ereignis.Attribute(XName.Get("type", "http://www.w3.org/2001/XMLSchema-instance"))!.Value.Split(':');
        Assert.Equal(("http://ba.emaw.types", "AnmeldungABHTyp"), (ereignis.GetNamespaceOfPrefix(type[0])?.NamespaceName, type[1]));
        // The written text must pass the core assembly's own validation. A second parse then
        // confirms the derived type survives the round trip.
        xml.ValidateEmawTypXML(text);
        Assert.Equal("{http://ba.emaw.types}AnmeldungABHTyp", (await schema.ParseXml(text, CancellationToken.None)).Root["ereignis"].CurrentType);
    }
}
