using System.Collections;
using System.Reflection;
using System.Resources;

namespace BackEnd.Tests.Part061;

/// <summary>
/// The lookless views and windows (061's ViewBase/DocumentView/PanelView/DialogView, 005's and 024's CustomWindow,
/// 063's controls) get their template only from the style WPF finds where ThemeInfo sends it: the compiled page
/// themes/generic.baml of their own assembly (the files sit under src/, so without its Link the page lands elsewhere).
/// </summary>
public class ThemeResourceTests
{
    [Theory]
    [InlineData("Raldero.Infrastructure")]
    [InlineData("Raldero.Update")]
    [InlineData("Priletra.drive")]
    [InlineData("seltania.controlsWPF")]
    public void GenericThemeSitsWhereWpfLooksForIt(string assemblyName)
    {
        using var stream = Assembly.Load(assemblyName).GetManifestResourceStream(assemblyName + ".g.resources");
        using var reader = new ResourceReader(stream);
        Assert.Contains("themes/generic.baml", reader.Cast<DictionaryEntry>().Select(e => (string)e.Key));
    }
}
