using System.Runtime.CompilerServices;
using System.Xml.Linq;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;
using BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;
using BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;
using Raldero.emaw.dyn.xmlDocument;
using Raldero.emaw.dyn.xsdSchema;

namespace BackEnd.Tests.Part066;

public class EreignisWizardTests
{
    // An eM@w-like schema with an abstract event type and the contact registration of a participant.
    private const string Xsd = """
        <?xml version="1.0" encoding="UTF-8"?>
        <xs:schema xmlns:xs="http://www.w3.org/2001/XMLSchema" xmlns="http://ba.emaw.types" targetNamespace="http://ba.emaw.types">
          <xs:element name="emaw" type="EmawTyp"/>
          <xs:complexType name="EmawTyp">
            <xs:sequence>
              <xs:element name="ereignis" type="EreignisTyp"/>
            </xs:sequence>
          </xs:complexType>
          <xs:complexType name="EreignisTyp" abstract="true">
            <xs:sequence>
              <xs:element name="art" type="xs:string"/>
              <xs:element name="datum" type="xs:date"/>
            </xs:sequence>
          </xs:complexType>
          <xs:complexType name="AnmeldungKontaktTyp">
            <xs:complexContent>
              <xs:extension base="EreignisTyp">
                <xs:sequence>
                  <xs:element name="kundendaten" type="KundendatenTyp"/>
                </xs:sequence>
              </xs:extension>
            </xs:complexContent>
          </xs:complexType>
          <xs:complexType name="KundendatenTyp">
            <xs:sequence>
              <xs:element name="internat" type="xs:boolean"/>
              <xs:element name="statuswartet" type="xs:boolean"/>
            </xs:sequence>
          </xs:complexType>
        </xs:schema>
        """;

    private static XsdSchema LoadSchema()
    {
        var file = Path.Combine(Path.GetTempPath(), $"emawsim-{Guid.NewGuid():N}.xsd");
        File.WriteAllText(file, Xsd);
        try { return XsdSchema.LoadSchema(file, "2.15"); }
        finally { File.Delete(file); }
    }

    [Fact]
    public void WizardOffersTheFieldsOfAParticipantsContactRegistration()
    {
        var schema = LoadSchema();

        // the wizard pins the event's schema type and walks the schema with the rule classes of KnownFields
        var info = KnownFields.GetFieldInfos(BAEreignisse.AnmeldungKontakt.GetEmawTyp());
        IEnumerable<XmlElementInfo> childFields = null;
        SelectiveXmlElementInfo childCount = null;
        var fields = KnownFields.GetFields(schema, info, ref childFields, ref childCount, XmlElement.XmlEmpty, CancellationToken.None).ToDictionary(f => f.Path);

        const string typ = "emaw/ereignis/Typ{AnmeldungKontaktTyp}";
        // the kind is fixed by the rule class and hidden; the date is entered; the participant's flags are check boxes
        var art = fields[typ + "/art"];
        Assert.Equal(FieldDisplay.Hidden | FieldDisplay.ReadOnly, art.Display);
        Assert.Equal(ColumnType.Date, fields[typ + "/datum"].Typ);
        Assert.Equal(ColumnType.Bool, fields[typ + "/kundendaten/internat"].Typ);
        Assert.Equal(ColumnType.Bool, fields[typ + "/kundendaten/statuswartet"].Typ);
        // the abstract base type is offered as no choice of its own
        Assert.DoesNotContain(fields.Keys, k => k.Contains("Typ{EreignisTyp}"));
    }

    [Theory]
    [InlineData("AnmeldungBAETyp}/bemerkungcosach")]
    [InlineData("AnmeldungBVBTyp}/bemerkungcosach")]
    [InlineData("AnmeldungBVBTyp}/bvbdaten/komplexerfoerderbedarf")]
    [InlineData("AnmeldungBVBTyp}/kundendaten/referenznr")]
    [InlineData("AenderungTeilnehmerdatenTyp}/teilnehmerdaten/betreuerdaten/betreuerkontakt/vorname")]
    [InlineData("AGHAbsageAATyp}/anmeldedaten/kundendaten/teilnahme/einsatzstelle/adresse/ort/plz")]
    [InlineData("AGHVerlaengerungTeilnahmeTyp}/kundendaten/teilnahme/einsatzstelle/adresse/ort/plz")]
    [InlineData("AGHZusageAATyp}/anmeldedaten/kundendaten/teilnahme/einsatzstelle/adresse/postfach")]
    public void AFieldCopiedFromAnEarlierEventStaysEmptyWithoutOne(string field)
    {
        // a participant's first event: nothing was sent before that the wizard could copy the value from
        // (made without its constructor, whose measure page is WPF)
        var ereignis = (PossibleEreignis)RuntimeHelpers.GetUninitializedObject(typeof(PossibleEreignis));
        ereignis.VorherigeEreignisse = [];

        KnownFields.GetFieldInfos(null)["emaw/ereignis/Typ{" + field].CreateGetterSetter(ereignis, out var getter, out _);

        Assert.Null(getter());
    }
}
