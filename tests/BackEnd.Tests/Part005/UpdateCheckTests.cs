/*
 * Covers the update entry's version-directory condition, the extraction of its command-line
 * switch, and the XML form of update entries. A version condition is "[VersionDirectory]" plus a
 * folder whose subfolder names are versions. Each test instance gets its own temporary folder,
 * which Dispose removes with its contents.
 */
using System.IO;
using System.Xml.Serialization;
using Ql.UpdateServer;
using Raldero.Update;
using UpdateStatus = Ql.UpdateServer.UpdateStatus;
using UpdateTarget = Ql.UpdateServer.UpdateTarget;
using AutoUpdateMode = Ql.UpdateServer.AutoUpdateMode;
using UpdatePriorität = Ql.UpdateServer.UpdatePriorität;

namespace BackEnd.Tests.Part005;

public class UpdateCheckTests : IDisposable
{
    private readonly string Folder = Directory.CreateTempSubdirectory("part005").FullName;

    public void Dispose() => Directory.Delete(Folder, true);

    [Fact]
    public void VersionDirectoryCondition_FindsTheNewestInstalledVersion()
    {
        // As text, "1.2.0" sorts after "1.10.0", so the expected 1.10.0 shows that versions are
        // compared by number; "daten" is no version and does not count.
        foreach (var name in new[] { "1.2.0", "1.10.0", "daten" })
            Directory.CreateDirectory(Path.Combine(Folder, name));
        var condition = "[VersionDirectory]" + Folder;

        Assert.Equal("1.10.0", UpdateEntryViewModel.GetAlternativeVersion(condition));
        Assert.True(UpdateEntryViewModel.CheckAlternativeVersion(condition, "1.10.0"));
        // The shorter form "1.10" does not match the found "1.10.0".
        Assert.False(UpdateEntryViewModel.CheckAlternativeVersion(condition, "1.10"));
    }

    /// <summary>
    /// The result is null when the folder has only non-version subfolders, when it is missing, when
    /// the prefix is unknown even though a version folder exists, and when there is no prefix.
    /// </summary>
    [Theory]
    [InlineData("[VersionDirectory]{0}", "daten")]
    [InlineData("[VersionDirectory]{0}/fehlt", null)]
    [InlineData("[Unbekannt]{0}", "1.0")]
    [InlineData("{0}", "1.0")]
    public void VersionDirectoryCondition_ReportsNoVersion(string condition, string subFolder)
    {
        if (subFolder != null)
            Directory.CreateDirectory(Path.Combine(Folder, subFolder));

        Assert.Null(UpdateEntryViewModel.GetAlternativeVersion(string.Format(condition, Folder)));
    }

    [Theory]
    [InlineData("/quiet /versionCheckPath=[VersionDirectory]C:\\Programme", true, "[VersionDirectory]C:\\Programme", "//quiet ")]
    [InlineData("/quiet /versionCheckPath=[VersionDirectory]C:\\Programme", false, "[VersionDirectory]C:\\Programme", "/quiet /versionCheckPath=[VersionDirectory]C:\\Programme")]
    [InlineData("/quiet", true, null, "/quiet")]
    public void ExtractVersionCheckPath_TakesTheArgumentOutOfTheCommandLine(string commandLine, bool remove, string expected, string rest)
    {
        // The command line is passed by ref. With remove false it is left as it was, and without
        // the switch the result is null.
        Assert.Equal(expected, UpdateEntryViewModel.ExtractVersionCheckPath(ref commandLine, remove));
        Assert.Equal(rest, commandLine);
    }

    [Fact]
    public void UpdateList_ReadsTheServersEntries()
    {
        const string xml = """
            <ArrayOfUpdateEntry>
              <UpdateEntry ID="7" Version="2.1.0" State="Fertig" Mode="Schnell" UpdateMode="Install">
                <Name>Client 2.1</Name><Product>Priletra</Product><Download>https://127.0.0.1/p.msi</Download>
                <Requirement ID="3" /><Size>2048</Size>
              </UpdateEntry>
            </ArrayOfUpdateEntry>
            """;
        var serializer = new XmlSerializer(typeof(UpdateEntry[]), new XmlRootAttribute("ArrayOfUpdateEntry"));

        var entry = ((UpdateEntry[])serializer.Deserialize(new StringReader(xml))).Single();

        // Names in the XML differ from the properties: Name fills Bezeichnung, Download fills URL,
        // Size fills Größe, State fills Status and Mode fills Target. With no priority given,
        // Priorität is Empfohlen.
        Assert.Equal(("Client 2.1", "https://127.0.0.1/p.msi", 2048), (entry.Bezeichnung, entry.URL, entry.Größe.Value));
        Assert.Equal((UpdateStatus.Fertig, UpdateTarget.Schnell, AutoUpdateMode.Install, UpdatePriorität.Empfohlen), (entry.Status, entry.Target, entry.UpdateMode, entry.Priorität));
        Assert.Equal(3, entry.RequiredIDs.Single().ID);
        var writer = new StringWriter();
        serializer.Serialize(writer, new[] { entry });
        // Serializing back writes no Priority, so the default priority is left out of the XML.
        Assert.DoesNotContain("Priority", writer.ToString());
    }

    [Fact]
    public void AddRequirement_KeepsOneEntryPerProduct()
    {
        var entry = new UpdateEntry { ID = 10, Product = "Client" };

        entry.AddRequirement(new UpdateEntry { ID = 3, Product = "Datenbank" });
        entry.AddRequirement(new UpdateEntry { ID = 5, Product = "DATENBANK" });

        // The two product names differ only in case, so the second requirement replaces the first
        // in both Required and RequiredIDs.
        Assert.Equal(5, entry.Required.Single().ID);
        Assert.Equal(5, entry.RequiredIDs.Single().ID);
    }
}
