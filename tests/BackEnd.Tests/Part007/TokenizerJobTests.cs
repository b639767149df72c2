/*
 * Tests how the tokenizer replaces placeholders in a text, mostly with values read from a SQLite
 * database that the test itself fills in. The tokenizer reads its data context factory, its
 * version, its upgrade dictionary and its characteristics cache from statics, so these tests share
 * that state and run one at a time. Each database test first fills its connection, then points
 * Tokenizer.NewDataContext at that same connection, and only then builds a tokenizer. The tests
 * for grouping, additional tokens and characteristics set no factory of their own.
 */
using System.Reflection;
using Microsoft.Data.Sqlite;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Tokens;
using BackEnd.Tests.Part050;

namespace BackEnd.Tests.Part007;

/// <summary>
/// The tokenizer keeps its data context factory and its upgrade dictionary in statics, so these
/// tests run one after another and set the upgrade fallback before the first text is replaced.
/// </summary>
[CollectionDefinition("tokenizer statics", DisableParallelization = true)]
public class TokenizerStatics
{
    /// <summary>
    /// The static constructor runs once, on the first access to the class, so the compatibility
    /// entry goes into the shared dictionary only once however many tests call Init.
    /// </summary>
    static TokenizerStatics()
    {
        Tokenizer.AppVersion = new Version(8, 0);
        // The pattern is a regular expression with an escaped dot, so only "#Person." followed by
        // more text is rewritten to "#Sd.".
        Raldero.Types.StaticData.TokenDictionary.Add(new TokenCompatibilityEntry(@"#Person\.", "#Sd."));
    }

    /// <summary>
    /// The body is empty on purpose: calling it is enough to make the static constructor run before
    /// the test body.
    /// </summary>
    internal static void Init() { }
}

[Collection("tokenizer statics")]
public class TokenizerJobTests
{
    /// <summary>
    /// Each test calls Init first, so the upgrade entry is in place before any text is replaced.
    /// </summary>
    public TokenizerJobTests() => TokenizerStatics.Init();

    /// <summary>
    /// Saves one person with its client and returns the ID that SaveChanges gave it, for the
    /// tokenizer's primary key.
    /// </summary>
    private static int SeedPerson(SqliteConnection connection)
    {
        using var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "ABC" };
        var mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" };
        var person = new Teilnehmer { Mandant = mandant, Name = new NameType { Anrede = "Frau", Vorname = "Anna", Nachname = "Berg" } };
        db.Add(person);
        db.SaveChanges();
        return person.ID;
    }

    [Fact]
    public async Task ReplaceTokensFillsPersonPlaceholdersFromTheDatabase()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        int id = SeedPerson(connection);
        // Set after seeding: every context the tokenizer creates opens on the same connection and
        // sees the saved rows.
        Tokenizer.NewDataContext = () => new QlDataContext(QlDataContextTests.SqliteOptions(connection));

        var tokenizer = new Tokenizer(id, ReferenceType.Person);
        // The assertion shows that "#Sd.Name" alone gives first and last name, "Anna Berg",
        // without the salutation.
        var text = await tokenizer.ReplaceTokens("Liebe #Sd.Name.Vorname #Sd.Name.Nachname, (#Sd.Name)");

        Assert.Equal("Liebe Anna Berg, (Anna Berg)", text);
    }

    [Fact]
    public async Task OldTokenNamesAreUpgradedThroughTheCompatibilityDictionary()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        int id = SeedPerson(connection);
        Tokenizer.NewDataContext = () => new QlDataContext(QlDataContextTests.SqliteOptions(connection));

        // Through the entry added at 541, "#Person.Name.Nachname" becomes "#Sd.Name.Nachname" and
        // resolves to "Berg".
        var text = await new Tokenizer(id, ReferenceType.Person).ReplaceTokens("#Person.Name.Nachname");

        Assert.Equal("Berg", text);
    }

    [Fact]
    public void SectionTokenFindsTheSectionsOfItsOrder()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        int auftragId;
        using (var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "ABC" })
        {
            var auftrag = new Auftraege { Anzeigename = "BvB 2026", Leistungstitel = "BvB", Eigenschaften = "", GesetzlicheGrundlage = "", Leistungsbeschreibung = "", AuftragsNrIntern = "", AuftragsNrDebitor = "", Mandant = new Mandanten { Anzeigename = "Nord" } };
            auftrag.Stufen.Add(new AuftraegeStufen { Kuerzel = "S1", Bezeichnung = "Stufe 1", Eigenschaften = "", TechDaten = new TechDatenType(), Zeitraum = new ZeitraumType() });
            db.Add(auftrag);
            db.SaveChanges();
            auftragId = auftrag.ID;
        }
        Tokenizer.NewDataContext = () => new QlDataContext(QlDataContextTests.SqliteOptions(connection));

        // The token takes the order ID as its key; GetValue then looks up a section by its code,
        // here "S1".
        var token = new AbschnittToken(new Tokenizer()) { PrimaryKey = auftragId };

        Assert.NotNull(token.GetValue("S1"));
    }

    [Fact]
    public void DetermineTokensGroupsMatchesByRootToken()
    {
        // Only the grouping is checked, so no data context is needed; the unknown root
        // "#Unbekannt" belongs to no token.
        var tokens = new Tokenizer().DetermineTokens("#Sd.Name und #Sd.Name.Vorname, #Datum; #Unbekannt.X");

        var sd = Assert.Single(tokens, t => t is PersonenToken);
        Assert.Equal(["#Sd.Name", "#Sd.Name.Vorname"], sd.TokenMatches.Select(m => m.Match.Value));
        Assert.DoesNotContain(tokens, t => t.TokenMatches.Any(m => m.Match.Value.StartsWith("#Unbekannt")));
    }

    [Fact]
    public async Task AdditionalTokensAreReplacedWithoutDatabase()
    {
        // An additional token is keyed by its name without "#" and needs no database.
        var tokenizer = new Tokenizer(new Dictionary<string, TokenBase> { ["Betreff"] = Tokenizer.CreateToken("Einladung") });

        Assert.Equal("Betreff: Einladung", await tokenizer.ReplaceTokens("Betreff: #Betreff"));
    }

    [Fact]
    public async Task AnAdditionalTokenKeyThatPrefixesARootTokenLeavesTheRootTokenResolved()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        int id = SeedPerson(connection);
        Tokenizer.NewDataContext = () => new QlDataContext(QlDataContextTests.SqliteOptions(connection));

        // "S" is a prefix of "Sd"; the expected text shows "#S" replaced while "#Sd.Name.Nachname"
        // still resolves.
        var additional = new Dictionary<string, TokenBase> { ["S"] = Tokenizer.CreateToken("Seite 1") };
        var text = await new Tokenizer(id, ReferenceType.Person).ReplaceTokens("#S: #Sd.Name.Nachname", additional);

        Assert.Equal("Seite 1: Berg", text);
    }

    [Fact]
    public void DisplayTokenCatalogueListsRootTokensWithTheirProperties()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        Tokenizer.NewDataContext = () => new QlDataContext(QlDataContextTests.SqliteOptions(connection));
        var catalogue = new Tokenizer().DetermineAvailableDisplayTokens(false, false, false);

        Assert.Contains("#Sd", catalogue.Keys);
        Assert.Contains("#Sd.Name.Vorname", catalogue.Keys);
    }

    [Fact]
    public void ANegativeDecimalCharacteristicKeepsItsValue()
    {
        // The cache is static and shared with the other tests, so it is saved here and restored in
        // finally.
        var cache = Tokenizer.MerkmaleCache;
        // The default value is the string "-2.5"; with the decimal data type it must come back as
        // the double -2.5.
        Tokenizer.MerkmaleCache = [new Filterfelder { ID = 1, Feldname = "Rabatt", Bezeichnung = "Rabatt", Datentyp = (int)Raldero.Types.Enums.FilterfeldDatentyp.Dezimale_Zahl, DatentypIsLink = false, Standardwert = "-2.5", IstPersonenfilter = true }];
        try
        {
            var merkmal = new MerkmalToken<PersonenTokenBase>(new Tokenizer(), ReferenceType.Person).GetTokenProperty("Rabatt");

            Assert.Equal(-2.5, Assert.IsType<ZahlToken<double>>(merkmal.GetValue()).Number);
        }
        finally
        {
            Tokenizer.MerkmaleCache = cache;
        }
    }

    [Fact]
    public void ExportTokenDocsDescribesTheTokenTypes()
    {
        var doc = Tokenizer.ExportTokenDocs(typeof(Tokenizer).Assembly);

        Assert.Contains("Personenstammdaten", doc);
    }
}
