using System.Text;
using Priletra.life;
using Raldero.bamf.inge;
using Xunit;
using Res = Priletra.life.My.Resources.Resources;

namespace BackEnd.Tests.Part053;

/// <summary>
/// BAMF InGe transactions shown as HTML through the style sheets the program ships (My.Resources). eM@w messages are
/// not: EmawMessageLocalLoader hands its results to the WPF dispatcher (a static DelayedDispatcherTask, which needs
/// PresentationCore).
/// </summary>
public class MessageHtmlTests
{
    [Fact]
    public void An_InGe_participant_inquiry_is_shown_with_its_values_and_the_style()
    {
        var xml = new MemoryStream(Encoding.UTF8.GetBytes(
            "<TeilnehmerAuskunft xmlns=\"http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.0\">"
            + "<teilnehmer aktenzeichen=\"4711-0815\"><geburtsdatum>1990-05-17</geburtsdatum></teilnehmer></TeilnehmerAuskunft>"));
        xml.Position = xml.Length;

        var html = IngeHtmlHelper.GenerateHtmlCode(xml, BamfDatentypen.Teilnehmerauskunft, new System.Version(2, 0));

        Assert.Contains("<td>4711-0815</td>", html);
        Assert.Contains("<td>1990-05-17</td>", html);
        Assert.Contains("border-collapse", html);
    }

    [Fact]
    public void Every_resource_the_program_reads_is_shipped_but_the_Office_licence()
    {
        var missing = typeof(Res).GetProperties().Where(p => p.PropertyType == typeof(byte[]) && p.GetValue(null) == null).Select(p => p.Name);

        Assert.Equal([nameof(Res.Aspose_Total)], missing);
    }
}
