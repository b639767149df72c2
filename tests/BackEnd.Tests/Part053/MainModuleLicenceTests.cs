using System.Collections;
using System.Reflection;
using System.Resources;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The start sets the Office licences (MainModule.LoadComponentLicenses) from the licence file in
/// the program's resources "Priletra.life.Resources"; the program ships none, and each licence
/// refuses what it is given, so nothing passes the check.
/// </summary>
public class MainModuleLicenceTests
{
    [Fact]
    public void Without_a_licence_file_the_office_licences_are_refused()
    {
        // read as the resource manager does, without the assembly's WPF attributes
        var program = Assembly.Load("Priletra.life");
        var shipped = program.GetManifestResourceNames().Where(n => n == "Priletra.life.Resources.resources")
            .SelectMany(n => new ResourceReader(program.GetManifestResourceStream(n)!).Cast<DictionaryEntry>().Select(e => (string)e.Key).ToArray());
        Assert.DoesNotContain("Aspose_Total", shipped);

        using var anyStream = new MemoryStream([1, 2, 3]);
        Assert.ThrowsAny<Exception>(() => new Aspose.Words.License().SetLicense(anyStream));
        Assert.ThrowsAny<Exception>(() => new Aspose.Cells.License().SetLicense(anyStream));
        Assert.ThrowsAny<Exception>(() => new Aspose.Pdf.License().SetLicense(anyStream));
    }
}
