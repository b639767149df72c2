using System.Text;
using Raldero.Components.Dialogs.FileDialog.Models;

namespace BackEnd.Tests.Part004;

// The file dialog's folder lists its sub-folders, then the files of the asked extensions; a shortcut (.lnk)
// stands for the folder or file it points at, read from the shortcut file itself.
public sealed class FileDialogTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("filedialog").FullName;

    public void Dispose() => Directory.Delete(root, true);

    // a shortcut as Windows writes one for a local target: header, an item id list, link info with the local base path
    private static void WriteShortcut(string lnkPath, string target)
    {
        byte[] basePath = Encoding.Latin1.GetBytes(target + "\0"), suffix = [0];
        const int infoHeader = 0x1C;
        using var w = new BinaryWriter(File.Create(lnkPath));
        w.Write(0x4C); w.Write(new byte[16]); w.Write(0x1 | 0x2); w.Write(new byte[0x4C - 24]);
        w.Write((ushort)4); w.Write(new byte[4]);
        w.Write(infoHeader + basePath.Length + suffix.Length); w.Write(infoHeader); w.Write(0x1);
        w.Write(0); w.Write(infoHeader); w.Write(0); w.Write(infoHeader + basePath.Length);
        w.Write(basePath); w.Write(suffix);
    }

    [Fact]
    public void Lists_subfolders_then_files_of_the_extension_following_shortcuts()
    {
        var elsewhere = Directory.CreateTempSubdirectory("filedialog-target").FullName;
        try
        {
            Directory.CreateDirectory(Path.Combine(root, "Briefe"));
            File.WriteAllText(Path.Combine(root, "b.pdf"), "");
            File.WriteAllText(Path.Combine(root, "a.docx"), "");
            File.WriteAllText(Path.Combine(elsewhere, "Vertrag.pdf"), "");
            WriteShortcut(Path.Combine(root, "Ablage.lnk"), elsewhere);
            WriteShortcut(Path.Combine(root, "Vertrag.lnk"), Path.Combine(elsewhere, "Vertrag.pdf"));

            var items = new Folder(root).GetItems(".pdf").ToList();

            Assert.Equal([(Path.GetFileName(elsewhere), true), ("Briefe", true), ("b.pdf", false), ("Vertrag.pdf", false)],
                items.Select(i => (i.Name, i.IsFolder)));
            Assert.Equal(Path.Combine(elsewhere, "Vertrag.pdf"), items[3].Path);
            Assert.Equal(5, new Folder(root).GetItems().Count());
        }
        finally
        {
            Directory.Delete(elsewhere, true);
        }
    }

    [Fact]
    public void A_file_named_lnk_that_is_no_shortcut_stays_itself()
    {
        var fake = Path.Combine(root, "kaputt.lnk");
        File.WriteAllText(fake, "kein Verweis");

        Assert.Equal(fake, LinkConverter.GetLnkTarget(fake));
        Assert.Empty(new Folder(root).GetItems(".pdf"));
        Assert.Equal(fake, Assert.Single(new Folder(root).GetItems(".lnk")).Path);
    }
}
