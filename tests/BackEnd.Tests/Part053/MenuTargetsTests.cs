using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;
using Priletra.life.Content.Doku;
using Xunit;
using Strings = Priletra.life.Resources.Strings;

namespace BackEnd.Tests.Part053;

/// <summary>
/// What menu items open and pass, where the pages need WPF: read from the program's metadata and IL.
/// 036's PageManager creates a page with Activator.CreateInstance(type, parameters), and a menu item's
/// parameter reaches its handler only through an AddMenuItem overload that takes one.
/// </summary>
public class MenuTargetsTests
{
    private static readonly PEReader Pe = new(File.OpenRead(typeof(Strings).Assembly.Location));
    private static readonly MetadataReader Md = Pe.GetMetadataReader();

    [Fact]
    public void The_Leistungen_menu_items_open_the_page_whose_constructor_takes_their_mode_and_its_view_model_loads_it()
    {
        // NavigateToPage<X> in the three commands of MainCommands is a call of a method specification
        var opened = Il("MainCommands", "MassnahmeleistungenCommandExecuted", "AuftragleistungenOverviewCommandExecuted", "FilterleistungenCommandExecuted")
            .SelectMany(il => Tokens(il, 0x2B, 0x28)).Select(t => Md.GetMethodSpecification((MethodSpecificationHandle)MetadataTokens.EntityHandle(t)))
            .Select(s => Md.GetBlobReader(s.Signature)).Select(b => { b.ReadSignatureHeader(); b.ReadCompressedInteger(); b.ReadSignatureTypeCode(); return (TypeDefinitionHandle)b.ReadTypeHandle(); })
            .ToArray();
        bool TakesMode(MethodDefinition ctor)
        {
            var b = Md.GetBlobReader(ctor.Signature);
            b.ReadSignatureHeader();
            return b.ReadCompressedInteger() == 1 && b.ReadSignatureTypeCode() == SignatureTypeCode.Void && b.ReadSignatureTypeCode() == SignatureTypeCode.TypeHandle
                && b.ReadTypeHandle() is { Kind: HandleKind.TypeDefinition } t && Name((TypeDefinitionHandle)t) == typeof(LeistungenPageMode).FullName;
        }

        Assert.Equal(3, opened.Length);
        Assert.All(opened, page => Assert.Equal("Priletra.life.Content.Doku.Leistungserfassung.LeistungenPage", Name(page)));
        Assert.Contains(Md.GetTypeDefinition(opened[0]).GetMethods().Select(Md.GetMethodDefinition), m => Md.GetString(m.Name) == ".ctor" && TakesMode(m));
        // the modes the menu passes (Massnahme, AuftragOverview, Filter) and the page reads (Tnk, Global) are the
        // ones its view model loads in ResolveTnAbrechnungModus (SingleTn, Project, FilteredTn)
        Assert.Equal([LeistungenPageMode.SingleTn, LeistungenPageMode.Project, LeistungenPageMode.FilteredTn],
            [LeistungenPageMode.Massnahme, LeistungenPageMode.AuftragOverview, LeistungenPageMode.Filter]);
        Assert.Equal([LeistungenPageMode.SingleTn, LeistungenPageMode.FilteredTn], [LeistungenPageMode.Tnk, LeistungenPageMode.Global]);
    }

    [Fact]
    public void The_order_pages_Integrationskursdaten_item_passes_BAMFCONFIG_as_its_parameter()
    {
        var h = MetadataTokens.UserStringHandle(1);
        while (Md.GetUserString(h) != "BAMFCONFIG")
            h = Md.GetNextHandle(h);
        var ldstr = new byte[] { 0x72 }.Concat(BitConverter.GetBytes(0x70000000 | MetadataTokens.GetHeapOffset(h))).ToArray();
        var il = Il("AuftraegeBearbeitenPage", "ActivateActionMenu").Single(b => b.AsSpan().IndexOf(ldstr) >= 0);
        var at = il.AsSpan().IndexOf(ldstr);
        // the next call is AddMenuItem, a member of 036's BasePageCore: its second parameter takes the string
        var call = Tokens(il[at..], 0x0A, 0x28, 0x6F).First();
        var b = Md.GetBlobReader(Md.GetMemberReference((MemberReferenceHandle)MetadataTokens.EntityHandle(call)).Signature);
        b.ReadSignatureHeader();
        b.ReadCompressedInteger();
        b.ReadSignatureTypeCode(); b.ReadTypeHandle();  // returns ActionMenuItem
        b.ReadSignatureTypeCode(); b.ReadTypeHandle();  // ICommand Command

        Assert.Equal(SignatureTypeCode.Object, b.ReadSignatureTypeCode());
    }

    private static string Name(TypeDefinitionHandle t) => Md.GetString(Md.GetTypeDefinition(t).Namespace) + "." + Md.GetString(Md.GetTypeDefinition(t).Name);

    private static IEnumerable<byte[]> Il(string type, params string[] methods) => Md.MethodDefinitions.Select(Md.GetMethodDefinition)
        .Where(m => m.RelativeVirtualAddress != 0 && methods.Contains(Md.GetString(m.Name)) && Md.GetString(Md.GetTypeDefinition(m.GetDeclaringType()).Name) == type).Select(m => Pe.GetMethodBody(m.RelativeVirtualAddress).GetILBytes()!);

    /// <summary>The tokens of one table (its high byte) that follow one of the opcodes in a method's IL, in order.</summary>
    private static IEnumerable<int> Tokens(byte[] il, byte table, params byte[] opcodes)
    {
        for (int i = 0; i + 4 < il.Length; i++)
            if (opcodes.Contains(il[i]) && il[i + 4] == table)
                yield return BitConverter.ToInt32(il, i + 1);
    }
}
