/*
 * Feeds the reporting data providers from two sources: a PersonenToken loaded from an SQLite
 * database, and a Teilnehmer built in memory with two addresses. Tables are looked up by name: a
 * root table by its alias or entity name, and related tables as Entity.Navigation. Rows are joined
 * to their child rows through a named relation.
 */
using evrilix.Reporting.DataProviders;
using BackEnd.Tests.Part050;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Reporting.DataProviders.TokenDataProvider;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;

namespace BackEnd.Tests.Part006;

/// <summary>
/// Shares the "tokenizer statics" collection because it sets the static Tokenizer.NewDataContext.
/// </summary>
[Collection("tokenizer statics")]
public class DataProviderTests
{
    private static Teilnehmer Person() => new()
    {
        Name = new NameType { Vorname = "Anna", Nachname = "Berg" },
        Adressen = [new PersonenAdressen { IstHauptanschrift = true }, new PersonenAdressen { IstKorrespondenzanschrift = true }],
    };

    [Fact]
    public async Task TokenDataProviderMapsATokenTreeToTables()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        int id;
        using (var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "ABC" })
        {
            var person = new Teilnehmer { Mandant = new Mandanten { Anzeigename = "Nord" }, Name = new NameType { Vorname = "Anna", Nachname = "Berg" } };
            db.Add(person);
            db.SaveChanges();
            id = person.ID;
        }
        // The token opens its own context through this static factory, so the factory must point
        // at the same connection before LoadData runs.
        Tokenizer.NewDataContext = () => new QlDataContext(QlDataContextTests.SqliteOptions(connection));
        var token = new PersonenToken(new Tokenizer());
        await token.LoadData(id);

        IDataProvider provider = new TokenDataProvider(token);

        // Column names are the token's property paths. NachnameVorname joins to "Berg, Anna", and
        // the HA.PlzOrt column exists even though no address was saved.
        var table = provider.GetTable("Sd");
        var columns = table.Rows.Single().Columns.ToDictionary(c => c.ColumnName, c => c.Content);
        Assert.Equal("Anna", columns["Name.Vorname"]);
        Assert.Equal("Berg, Anna", columns["Name.NachnameVorname"]);
        Assert.Contains("HA.PlzOrt", columns.Keys);
    }

    [Fact]
    public void EntityDataProviderFindsTheRootTableUnderItsAlias()
    {
        // The root entity Teilnehmer is registered under the alias Person, and the one object
        // gives one row.
        IDataProvider provider = new EntityDataProvider(Person(), new EntityDataProvider.NavigationProperties("Teilnehmer", "Person"));

        Assert.Equal(1, provider.GetTable("Person").Count);
    }

    [Fact]
    public void EntityDataProviderMapsNavigationsToRelatedTables()
    {
        var person = Person();
        // Depth 1 reaches the Adressen navigation, which gives the tables Teilnehmer and
        // Teilnehmer.Adressen.
        var navigation = EntityDataProvider.NavigationProperties.GetAllProperties("Teilnehmer", person, 1);
        IDataProvider provider = new EntityDataProvider(person, navigation);

        Assert.Equal(1, provider.GetTable("Teilnehmer").Count);
        Assert.Equal(2, provider.GetTable("Teilnehmer.Adressen").Count);
        // The relation is looked up by its full name, and the one person's child rows through it
        // are the two addresses.
        var relation = provider.GetRelation("Teilnehmer_PK_Teilnehmer_Teilnehmer_Adressen_FK_PK_Teilnehmer_Adressen");
        Assert.Equal("Teilnehmer.Adressen", relation.ChildTableName);
        var row = provider.GetTable("Teilnehmer").Rows.Single();
        Assert.Equal(2, row.GetChildTable(relation).Rows.Count());
    }

    [Fact]
    public void SynchronousLoadKeepsTheRowsOfATable()
    {
        var person = Person();
        IDataProvider provider = new EntityDataProvider(person, EntityDataProvider.NavigationProperties.GetAllProperties("Teilnehmer", person, 1));
        var table = provider.GetTable("Teilnehmer.Adressen");

        ((ISupportTableOptions)table).SetOption(TableOption.SynchronousLoad, true);

        // With SynchronousLoad set on the table, both addresses are read as rows.
        Assert.Equal(2, table.Rows.Count());
    }
}
