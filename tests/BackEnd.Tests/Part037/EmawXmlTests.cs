using System.IO;
using Priletra.emaw.Core.emaw214;
using Priletra.emaw.Core.emawquit100;

namespace BackEnd.Tests.Part037;

public class EmawXmlTests
{
    private static EmawTyp Document(EreignisTyp Ereignis) => new()
    {
        version = "2.14",
        daten = new DatenaustauschTyp { verfahrenszweig = "SGB III" },
        ereignis = Ereignis,
    };

    private static EreignisTyp Ereignis(string Art) => Art switch
    {
        "Anmeldung" => new AnmeldungABHTyp
        {
            ereignisid = "4711",
            datum = new DatumTyp(new DateTime(2024, 2, 1)),
            foerderdauer = new DatumsbereichTyp(new DateTime(2024, 2, 1), new DateTime(2024, 7, 31)),
            bemerkung = "Anmeldung",
        },
        _ => new AnwesenheitMonatTyp
        {
            ereignisid = "4712",
            datum = new DatumTyp(new DateTime(2024, 3, 1)),
            jahr = "2024",
            Monat = 2,
            Item = new AnwesenheitMonat28Oder29Typ
            {
                tag = Enumerable.Range(1, 29).Select(_ => new AnwesenheitTagTyp { auspraegung = AnwesenheitAuspraegungTyp.Anwesenheit }).ToArray(),
            },
        },
    };

    [Theory]
    [InlineData("Anmeldung")]
    [InlineData("Anwesenheit")]
    public void Document_IsWrittenReadBackAndValidatedAgainstSchema(string Art)
    {
        var Xml = new emawXML();
        var Emaw = Document(Ereignis(Art));

        using var Stream = emawXML.getXMLStreamFromEmaw(Emaw);
        Xml.validateEmawStream(Stream);
        Stream.Position = 0;
        var Back = emawXML.getEmawFromXMLStream<EmawTyp>(Stream);
        Assert.Equal(Emaw.ereignis.GetType(), Back.ereignis.GetType());
        Assert.Equal(Emaw.ereignis.ereignisid, Back.ereignis.ereignisid);

        var Text = Xml.GetXMLString(Emaw);
        Xml.ValidateEmawTypXML(Text);
        Assert.Throws<Exception>(() => Xml.ValidateEmawTypXML(Text.Replace("<version>2.14</version>", "<version>2.14</version><unbekannt />")));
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
        var (Write, Validate, ToStream, Read) = Receipts(Version);
        var Quittung = new EmawQuittungTyp
        {
            version = new VersionTyp(),
            erstelltam = new DateTime(2024, 3, 1, 12, 0, 0),
            quittungereignis = [new QuittungTyp { dateiname = "a.xml", status = StatusTyp.NOK, fehler = "Schema" }],
        };

        var Text = Write(Quittung);
        Validate(Text);
        Assert.Throws<Exception>(() => Validate(Text.Replace(">NOK<", ">NEIN<")));

        using var Stream = ToStream(Quittung);
        var Back = Read(Stream);
        Assert.Equal(StatusTyp.NOK, Back.quittungereignis.Single().status);
        Assert.Equal("1.00", Back.version.version);
    }

    [Fact]
    public void Attendance_WriterCommentsEachDayWithItsDate()
    {
        var Text = new emawXML().GetXMLString(Document(Ereignis("Anwesenheit")));

        Assert.Contains("<!--Anwesenheit vom: 01.02.2024-->", Text);
        Assert.Contains("<!--Anwesenheit vom: 29.02.2024-->", Text);
        Assert.DoesNotContain("30.02.2024", Text);
    }
}
