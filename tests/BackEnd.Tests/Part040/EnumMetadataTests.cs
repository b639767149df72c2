/*
 * Checks the metadata that enum members carry in attributes, and the helpers built on it. Two
 * private readers look up an enum member's field by its name and return its attributes, reading
 * them the same way the application does. The tests compare labels, icons, exclusion marks, exam
 * names and repeat flags. Others check the exam code lookup and its regular expression, how a
 * token compatibility list narrows to the renames valid for one app version, and how the paid
 * libraries are split into condition groups and written out as SQL text.
 */
using System.Reflection;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Raldero.Types.Tokens;

namespace BackEnd.Tests.Part040;

public class EnumMetadataTests
{
    // Read the way Raldero.Infrastructure.EnumHelper (used by Priletra.life) reads enum attributes.
    private static T[] GetAttributes<T>(Enum value) where T : Attribute
    {
        // For an undefined value, such as a cast number, ToString gives its digits, so no field
        // has that name and GetField returns null.
        var field = value.GetType().GetField(value.ToString());
        // A missing field yields an empty array rather than null, so callers can apply Single or
        // NotEmpty directly.
        return field == null ? Array.Empty<T>() : field.GetCustomAttributes<T>(false).ToArray();
    }

    // Read the way Raldero.Components.Icon.GetEnumIcon reads the icon of an enum value.
    private static EnumIconAttribute GetEnumIcon(Enum value)
    {
        var field = value.GetType().GetField(value.ToString());
        // Attribute.GetCustomAttribute returns null when the member carries no icon attribute.
        return field == null ? null : (EnumIconAttribute)Attribute.GetCustomAttribute(field, typeof(EnumIconAttribute));
    }

    [Fact]
    public void Job_EnumMetadata_ExamNames_TokenRenames_PaidLibraries()
    {
        // Labels per order type, icons and exclusion marks of enum members.
        var label = GetAttributes<DisplayAuftragstypAttribute>(Vermittlungsarten.NichtVermittelt)
            .SingleOrDefault(x => x.Auftragstyp == Auftragstyp.BvB);
        // A member may carry several order-type labels; the filter picks the one for BvB, and a
        // missing one leaves label null so the name check fails.
        Assert.Equal("Eingliederung in Ausbildung wird weiter angestrebt", label?.Name);
        Assert.Equal("Gebucht", GetAttributes<Display2Attribute>(ResourceAssignmentState.Booked).Single().Name);
        var icon = GetEnumIcon(ResourceAssignmentState.Booked);
        Assert.Equal(("button-ok-small", "QlGreenDark"), (icon.TemplateRessourceKey, icon.IconBrushRessourceKey));
        Assert.Equal("EmawLogo", GetEnumIcon(ZertifikatVerwendungszweck.EMAW).TemplateRessourceKey);
        Assert.NotEmpty(GetAttributes<EnumExcludeAttribute>(Eintragstypen.DokuLog));

        // Exam name and repeat detection.
        Assert.Equal("Wiederholung der Abschlussprüfung", PrüfungTypAttribute.GetPrüfungName(Prüfungsarten.AbschlussprüfungWdh, null));
        Assert.True(WiederholungAttribute.IstPrüfungWiederholung(Prüfungsarten.AbschlussprüfungWdh));

        // Token renames valid for an old app version.
        var dict = new TokenCompatibilityDictionary
        {
            new TokenCompatibilityEntry(new Version(7, 0, 0), new Version(7, 9, 0), "Tn.Alt", "Tn.Neu"),
            new TokenCompatibilityEntry(new Version(8, 0, 0), "Tn.Neu", "Tn.Neuer"),
        };
        // 7.5.0 lies within 7.0.0 to 7.9.0, so only the first rename is kept; the second one
        // applies only from 8.0.0 on.
        Assert.Equal(new Dictionary<string, string> { ["Tn.Alt"] = "Tn.Neu" }, dict.ToDictionary(new Version(7, 5, 0)));

        // SQL conditions of the paid libraries: members sharing a condition are grouped into one SELECT.
        Assert.Contains("SELECT Groesse, MetaID FROM BezIDs WHERE KategorieArt IN (8,12) AND BezID IN (SELECT Teams.ID FROM QBASE.Teams WHERE Teams.TechDatenGeloescht = 0)",
            PayAttribute.LibSQLConditions);
    }

    [Theory]
    [InlineData(FristDokumentEingangsarten.Schriftlich, "schriftlich")]
    [InlineData(FristDokumentEingangsarten.Persönlich, "persönlich")]
    public void FristDokumentEingangsart_ReadsBackAsTheKindThatWasStored(FristDokumentEingangsarten art, string name)
    {
        // The round trip through int shows that a stored number maps back to the same member and
        // its label.
        var stored = (int)art;
        Assert.Equal(name, GetAttributes<Display2Attribute>((FristDokumentEingangsarten)stored).Single().Name);
    }

    [Theory]
    [InlineData(Prüfungsarten.Abschlussprüfung, null, "Primäre Abschlussprüfung")]
    [InlineData(Prüfungsarten.Sonstige, "Nachprüfung Physik", "Nachprüfung Physik")]
    [InlineData(Prüfungsarten.Sonstige, "  ", "sonstige Prüfung")]
    [InlineData(Prüfungsarten.IntkDTZ, "Zusatz", "Deutschtest")]
    public void GetPrüfungName_PrefersSpecificEntryAndUsesFreeTextOnlyForSonstige(Prüfungsarten art, string? sonstige, string expected)
    {
        // The cases give a fixed name for ordinary kinds, the free text only for Sonstige, a
        // default name when that text is blank, and the free text ignored for other kinds.
        Assert.Equal(expected, PrüfungTypAttribute.GetPrüfungName(art, sonstige));
    }

    [Theory]
    [InlineData("ap", "Abschlussprüfung - intelligent", 2)]
    [InlineData("wZP", "Wiederholung der Zwischenprüfung", 1)]
    [InlineData("XYZ", null, 0)]
    public void GetPrüfungTypAttribute_FindsCodeIgnoringCase(string code, string? name, int arten)
    {
        // The code lookup ignores case: "ap" finds the entry with two exam kinds, "wZP" finds one
        // with one kind, and an unknown code gives null, which is counted as zero kinds.
        var attribute = PrüfungTypAttribute.GetPrüfungTypAttribute(code);
        Assert.Equal(name, attribute?.Name);
        Assert.Equal(arten, attribute?.Arten.Length ?? 0);
    }

    [Theory]
    [InlineData("pAP; Nachprüfung", "pAP", "Nachprüfung")]
    [InlineData("wgAP2", "wgAP2", "")]
    [InlineData("Probe", "Probe", "")]
    [InlineData("AP3", null, null)]
    [InlineData("xZP", null, null)]
    public void PrüfungRegEx_SplitsCodeAndFreeText(string input, string? art, string? sonstige)
    {
        // The named groups Art and SonstigeArt hold the code and the text after the semicolon; a
        // code alone leaves SonstigeArt empty, and inputs such as "AP3" or "xZP" do not match at
        // all.
        var match = PrüfungTypAttribute.PrüfungRegEx.Match(input);
        Assert.Equal(art, match.Success ? match.Groups["Art"].Value : null);
        Assert.Equal(sonstige, match.Success ? match.Groups["SonstigeArt"].Value : null);
    }

    [Theory]
    [InlineData(Prüfungsarten.ZwischenprüfungWdh, true)]
    [InlineData(Prüfungsarten.Zwischenprüfung, false)]
    [InlineData(Prüfungsarten.ZP1Nachholung, true)]
    [InlineData((Prüfungsarten)999, null)]
    public void IstPrüfungWiederholung_ReadsAttribute(Prüfungsarten art, bool? expected)
    {
        // The result is a nullable bool, so an undefined value such as 999 carries no attribute
        // and yields null rather than false.
        Assert.Equal(expected, WiederholungAttribute.IstPrüfungWiederholung(art));
    }

    [Theory]
    [InlineData("6.9.9", 0)]
    [InlineData("7.0.0", 1)]
    [InlineData("7.9.0", 1)]
    [InlineData("8.0.0", 1)]
    public void TokenCompatibilityDictionary_KeepsEntriesWhoseInclusiveRangeHoldsVersion(string version, int count)
    {
        // Both dated entries map "A", so each version keeps at most one key. 6.9.9 comes before
        // both entries, 7.0.0 and 7.9.0 fall on the inclusive bounds of the first, and 8.0.0 falls
        // in the open-ended second. The empty entry adds nothing in any of these cases.
        var dict = new TokenCompatibilityDictionary
        {
            new TokenCompatibilityEntry(new Version(7, 0, 0), new Version(7, 9, 0), "A", "B"),
            new TokenCompatibilityEntry(new Version(8, 0, 0), "A", "C"),
            new TokenCompatibilityEntry(),
        };
        Assert.Equal(count, dict.ToDictionary(Version.Parse(version)).Count);
    }

    [Fact]
    public void TokenCompatibilityDictionary_TwoValidEntriesForOneExpressionThrow()
    {
        // The entry without versions counts as valid at 7.1.0, and so does the one starting at
        // 7.0.0, so two renames for "A" meet and ToDictionary throws rather than picking one.
        var dict = new TokenCompatibilityDictionary { new("A", "B"), new(new Version(7, 0, 0), "A", "C") };
        Assert.Throws<ArgumentException>(() => dict.ToDictionary(new Version(7, 1, 0)));
    }

    [Fact]
    public void PayAttribute_SplitsPaidLibrariesByConditionTable()
    {
        int[] paid = PayAttribute.Libraries.ToArray();
        Assert.Contains((int)InterneBibliotheksarten.None, PayAttribute.RestLibs);
        Assert.Contains((int)InterneBibliotheksarten.Teilnehmer, PayAttribute.BezLibs);
        Assert.Contains((int)InterneBibliotheksarten.AUBescheinigungen, PayAttribute.LinkArtLibs);
        Assert.Contains((int)InterneBibliotheksarten.Rechnungen, PayAttribute.RestLibs);
        Assert.DoesNotContain((int)InterneBibliotheksarten.Emaw, paid);
        // Sorting both sides shows that the three condition groups together hold exactly the paid
        // libraries.
        Assert.Equal(paid.OrderBy(x => x), PayAttribute.BezLibs.Concat(PayAttribute.LinkArtLibs).Concat(PayAttribute.RestLibs).OrderBy(x => x));
    }

    [Fact]
    public void PayAttribute_SqlConditions_UnpaidOnlyInAllConditions()
    {
        string paid = PayAttribute.LibSQLConditions, all = PayAttribute.AllLibSQLConditions;
        Assert.StartsWith("(SELECT Groesse, MetaID FROM RestIDs WHERE KategorieArt IN (0,7,", paid);
        // Line endings are turned into line feeds, so the multi-line SQL fragment matches whatever
        // line endings the source uses.
        Assert.Contains(" UNION\n            SELECT Groesse, MetaID FROM LinkArts WHERE KategorieArt = 13 AND LinkArt IN", paid.Replace("\r\n", "\n"));
        Assert.Contains("SELECT Groesse, MetaID FROM RestIDs WHERE KategorieArt = 22 AND LinkID IN", paid);
        // Kind 9 appears only in the list that covers all libraries, as the check below shows.
        Assert.DoesNotContain(",9,", paid);
        // Kinds 3 and 9 appear here but not in the paid list's prefix, and the whole union stays
        // wrapped in one pair of parentheses.
        Assert.StartsWith("(SELECT Groesse, MetaID FROM RestIDs WHERE KategorieArt IN (0,3,7,9,", all);
        Assert.EndsWith(")", all);
    }
}
