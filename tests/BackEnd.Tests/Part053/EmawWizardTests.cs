using System.IO;
using Priletra.emaw.Core.emaw218;
using Priletra.life.emawUi;
using Raldero.emaw.dyn.EditViewModels;
using Raldero.emaw.dyn.xsdSchema;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The eM@w wizard builds a report in the version in force (037's Info.EmawVersion) and writes it with 037; the
/// editor checks it against the version's schema (073); the program reads a stored file back through
/// EmawData.CreateEmawData, which picks the reader of the file's version. The wizard window itself needs WPF.
/// </summary>
public class EmawWizardTests
{
    private static XsdSchema Schema(string Version)
    {
        var file = Path.Combine(Path.GetTempPath(), $"emaw-v{Version}-{Guid.NewGuid():N}.xsd");
        using (var xsd = typeof(Info).Assembly.GetManifestResourceStream($"Priletra.emaw.Core.Schemas.emaw_v{Version.Replace('.', '_')}.xsd")!)
        using (var target = File.Create(file))
            xsd.CopyTo(target);
        try { return XsdSchema.LoadSchema(file, Version); }
        finally { File.Delete(file); }
    }

    [Fact]
    public async Task Entry_report_in_the_version_in_force_validates_and_is_read_back_from_its_file()
    {
        var id = Guid.NewGuid();
        // as the wizard starts it (version in force, new event id, today) and Prepare(EintrittTyp) fills the start
        var emaw = new EmawTyp
        {
            version = Info.EmawVersion.ToString(),
            daten = new DatenaustauschTyp { verfahrenszweig = "SGB III" },
            ereignis = new EintrittTyp { ereignisid = id.ToString(), datum = new DatumTyp(new DateTime(2025, 3, 3)), beginn = new DatumTyp(new DateTime(2025, 3, 4)) },
        };
        var xml = new emawXML();
        var text = xml.GetXMLString(emaw);

        EmawViewModel.IgnoreEmptySchemas();
        var editor = new EmawViewModel { XmlDocument = await Schema(emaw.version).ParseXml(text, CancellationToken.None) };
        Assert.True(editor.IsValid);

        var file = Path.Combine(Path.GetTempPath(), $"eintritt-{id:N}.xml");
        File.WriteAllText(file, text);
        try
        {
            using var stream = File.OpenRead(file);
            var read = EmawData.CreateEmawData(stream);

            Assert.IsType<EmawData218>(read);
            Assert.Equal(("2.18", "Eintritt", id), (read.Version, read.Ereignisart, read.EreignisID));
            Assert.Equal(new DateTime(2025, 3, 4), read.Ereignis<EintrittTyp>()!.beginn.ToDate());
        }
        finally { File.Delete(file); }
    }

    [Theory]
    [InlineData("2.05", "veraltet")]
    [InlineData("3.00", "noch nicht unterstützt")]
    public void A_document_of_an_outdated_or_unknown_version_is_refused(string Version, string Reason)
    {
        var text = $"<emaw xmlns=\"http://ba.emaw.types\"><version>{Version}</version><ereignis><art>Eintritt</art></ereignis></emaw>";

        Assert.False(EmawData.IsValidEmawVersion(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text))));
        var refused = Assert.Throws<NotSupportedException>(() => EmawData.CreateEmawData(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text))));
        Assert.Contains(Reason, refused.Message);
    }
}
