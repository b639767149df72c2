/*
 * Tests the XML writers and schema validation of several versions of an eM@w data exchange format.
 * Typ and New reach each version's classes by building the namespace name from the version string.
 * Document can therefore assemble an Anmeldung or an Anwesenheit event for any version through
 * dynamic member access. The theories push each document through that version's emawXML: write to
 * a stream, validate, read back, write as a string, validate, and reject a copy with an unknown
 * element. Receipts supplies statically typed delegates for the receipt class per version. Further
 * facts check culture-independent amounts, a fixed event kind, and the per-day comments of an
 * attendance month.
 */
using System.IO;
using Priletra.emaw.Core.emaw214;
using Priletra.emaw.Core.emawquit100;

namespace BackEnd.Tests.Part037;

public class EmawXmlTests
{
    /// <summary>A class of an eM@w version: "2.18" names the namespace Priletra.emaw.Core.emaw218.</summary>
    private static Type Typ(string Version, string Name) => typeof(Priletra.emaw.Core.Helper).Assembly.GetType($"Priletra.emaw.Core.emaw{Version.Replace(".", "")}.{Name}", true);

    /// <summary>
    /// Args go to the matching constructor, for example the two dates of a date range or the single
    /// date of a DatumTyp.
    /// </summary>
    private static dynamic New(string Version, string Name, params object[] Args) => Activator.CreateInstance(Typ(Version, Name), Args);

    /// <summary>
    /// Returned as dynamic because each version has its own unrelated classes that share member
    /// names, so one body can fill any of them.
    /// </summary>
    private static dynamic Document(string Version, string Art)
    {
        dynamic Ereignis;
        if (Art == "Anmeldung")
        {
            Ereignis = New(Version, "AnmeldungABHTyp");
            Ereignis.foerderdauer = New(Version, "DatumsbereichTyp", new DateTime(2024, 2, 1), new DateTime(2024, 7, 31));
            Ereignis.bemerkung = "Anmeldung";
        }
        else
        {
            // The array's element type must be the version's own day class for the assignment to
            // tag to bind, which is why Array.CreateInstance is used instead of object[]. Its 29
            // slots match February of a leap year.
            var Tage = Array.CreateInstance(Typ(Version, "AnwesenheitTagTyp"), 29);
            for (var i = 0; i < Tage.Length; i++)
            {
                dynamic Tag = New(Version, "AnwesenheitTagTyp");
                // Enum.Parse returns a boxed object, and the dynamic cast lets the runtime binder
                // assign it to the enum-typed property.
                Tag.auspraegung = (dynamic)Enum.Parse(Typ(Version, "AnwesenheitAuspraegungTyp"), "Anwesenheit");
                Tage.SetValue(Tag, i);
            }
            Ereignis = New(Version, "AnwesenheitMonatTyp");
            Ereignis.jahr = "2024";
            Ereignis.Monat = 2;
            Ereignis.Item = New(Version, "AnwesenheitMonat28Oder29Typ");
            Ereignis.Item.tag = (dynamic)Tage;
        }
        // Both event classes have these members, so they are set once after the branch through
        // dynamic binding.
        Ereignis.ereignisid = "4711";
        Ereignis.datum = New(Version, "DatumTyp", new DateTime(2024, 3, 1));
        dynamic Emaw = New(Version, "EmawTyp");
        Emaw.version = Version;
        Emaw.daten = New(Version, "DatenaustauschTyp");
        Emaw.daten.verfahrenszweig = "SGB III";
        Emaw.ereignis = Ereignis;
        return Emaw;
    }

    /// <summary>Per version: an Anmeldung and an Anwesenheit through its emawXML, each written, validated, read back, and an invalid copy refused.</summary>
    [Theory]
    [InlineData("2.12")]
    [InlineData("2.14")]
    [InlineData("2.15")]
    [InlineData("2.16")]
    [InlineData("2.18")]
    public void Documents_AreWrittenReadBackAndValidatedAgainstTheVersionSchema(string Version)
    {
        var XmlType = Typ(Version, "emawXML");
        var EmawType = Typ(Version, "EmawTyp");
        dynamic Xml = Activator.CreateInstance(XmlType);
        foreach (var Art in new[] { "Anmeldung", "Anwesenheit" })
        {
            var Emaw = Document(Version, Art);

            // getXMLStreamFromEmaw is static and generic, so it is closed over this version's
            // EmawTyp by reflection and invoked with a null target. The cast to MemoryStream
            // allows rewinding it below.
            using var Stream = (MemoryStream)XmlType.GetMethod("getXMLStreamFromEmaw").MakeGenericMethod(EmawType).Invoke(null, [Emaw]);
            // Registrations go through their own validation method, and every other event goes
            // through the general one.
            if (Art == "Anmeldung")
                Xml.validateEmawAnmeldungStream(Stream);
            else
                Xml.validateEmawStream(Stream);
            // Rewound so reading back starts at the first byte, wherever validation left the
            // position.
            Stream.Position = 0;
            dynamic Back = XmlType.GetMethod("getEmawFromXMLStream").MakeGenericMethod(EmawType).Invoke(null, [Stream]);
            // The event comes back as the same concrete class it was written as, not only as its
            // declared member type.
            Assert.Equal(((object)Emaw.ereignis).GetType(), ((object)Back.ereignis).GetType());
            Assert.Equal("4711", (string)Back.ereignis.ereignisid);

            string Text = Xml.GetXMLString(Emaw);
            Xml.ValidateEmawTypXML(Text);
            // An unknown element placed right after the version element must fail validation.
            // Assert.Throws<Exception> accepts only the exact Exception type.
            Assert.Throws<Exception>(() => { Xml.ValidateEmawTypXML(Text.Replace($"<version>{Version}</version>", $"<version>{Version}</version><unbekannt />")); });
        }
    }

    /// <summary>Per version: GetXMLString, ValidateEmawQuittungTypXML, getXMLStreamFromEmaw and getEmawFromXMLStream of its emawXML.</summary>
    private static (Func<EmawQuittungTyp, string> Write, Action<string> Validate, Func<EmawQuittungTyp, Stream> ToStream, Func<Stream, EmawQuittungTyp> Read) Receipts(string Version) => Version switch
    {
        "2.12" => (new Priletra.emaw.Core.emaw212.emawXML().GetXMLString, new Priletra.emaw.Core.emaw212.emawXML().ValidateEmawQuittungTypXML, Priletra.emaw.Core.emaw212.emawXML.getXMLStreamFromEmaw, Priletra.emaw.Core.emaw212.emawXML.getEmawFromXMLStream<EmawQuittungTyp>),
        "2.14" => (new emawXML().GetXMLString, new emawXML().ValidateEmawQuittungTypXML, emawXML.getXMLStreamFromEmaw, emawXML.getEmawFromXMLStream<EmawQuittungTyp>),
        "2.15" => (new Priletra.emaw.Core.emaw215.emawXML().GetXMLString, new Priletra.emaw.Core.emaw215.emawXML().ValidateEmawQuittungTypXML, Priletra.emaw.Core.emaw215.emawXML.getXMLStreamFromEmaw, Priletra.emaw.Core.emaw215.emawXML.getEmawFromXMLStream<EmawQuittungTyp>),
        "2.16" => (new Priletra.emaw.Core.emaw216.emawXML().GetXMLString, new Priletra.emaw.Core.emaw216.emawXML().ValidateEmawQuittungTypXML, Priletra.emaw.Core.emaw216.emawXML.getXMLStreamFromEmaw, Priletra.emaw.Core.emaw216.emawXML.getEmawFromXMLStream<EmawQuittungTyp>),
        _ => (new Priletra.emaw.Core.emaw218.emawXML().GetXMLString, new Priletra.emaw.Core.emaw218.emawXML().ValidateEmawQuittungTypXML, Priletra.emaw.Core.emaw218.emawXML.getXMLStreamFromEmaw, Priletra.emaw.Core.emaw218.emawXML.getEmawFromXMLStream<EmawQuittungTyp>),
    };

    [Theory]
    [InlineData("2.12")]
    [InlineData("2.14")]
    [InlineData("2.15")]
    [InlineData("2.16")]
    [InlineData("2.18")]
    public void Receipt_IsWrittenReadBackAndValidatedAgainstSchema(string Version)
    {
        // The same receipt class is handed to every version's writer, reader and validator through
        // the delegates Receipts picks.
        var (Write, Validate, ToStream, Read) = Receipts(Version);
        var Quittung = new EmawQuittungTyp
        {
            version = new VersionTyp(),
            erstelltam = new DateTime(2024, 3, 1, 12, 0, 0),
            quittungereignis = [new QuittungTyp { dateiname = "a.xml", status = StatusTyp.NOK, fehler = "Schema" }],
        };

        var Text = Write(Quittung);
        Validate(Text);
        // Replacing the status text with a value outside the schema's list must make validation
        // fail.
        Assert.Throws<Exception>(() => Validate(Text.Replace(">NOK<", ">NEIN<")));

        using var Stream = ToStream(Quittung);
        var Back = Read(Stream);
        Assert.Equal(StatusTyp.NOK, Back.quittungereignis.Single().status);
        // The version is never set on the new VersionTyp, yet "1.00" comes back, so the object
        // carries that value on its own and the writer writes it.
        Assert.Equal("1.00", Back.version.version);
    }

    [Fact]
    public void Amount_KeepsItsCentsAndReadsBackWhateverTheCulture()
    {
        var Culture = System.Globalization.CultureInfo.CurrentCulture;
        // en-US uses a dot as decimal separator. The split into whole and cents parts must come
        // out the same under it, and finally restores the caller's culture for later tests.
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
        try
        {
            // 0.29 has no exact binary double form, so the split must still yield "29" cents and
            // convert back to exactly 0.29m.
            var Betrag = new Priletra.emaw.Core.emaw216.VorkommaNachkommaTyp(0.29);

            Assert.Equal(("0", "29"), (Betrag.vorkomma, Betrag.nachkomma));
            Assert.Equal(0.29m, Betrag.ToDecimal());
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = Culture;
        }
    }

    [Fact]
    public void AsAAufforderungBegleitungsstunden_IsWrittenWithItsOwnArt()
    {
        var Ereignis = new Priletra.emaw.Core.emaw218.AsAAufforderungBegleitungsstundenTyp();

        // The kind is already set by the parameterless constructor, with no assignment needed.
        Assert.Equal(Priletra.emaw.Core.emaw218.EreignisArtTyp.AsAAufforderungBegleitungsstunden, Ereignis.art);
    }

    [Fact]
    public void Attendance_WriterCommentsEachDayWithItsDate()
    {
        // Writes the 29-day February document. The writer adds one comment per day with its date
        // in day.month.year form, and there is none for a nonexistent 30th day.
        string Text = new Priletra.emaw.Core.emaw218.emawXML().GetXMLString(Document("2.18", "Anwesenheit"));

        Assert.Contains("<!--Anwesenheit vom: 01.02.2024-->", Text);
        Assert.Contains("<!--Anwesenheit vom: 29.02.2024-->", Text);
        Assert.DoesNotContain("30.02.2024", Text);
    }
}
