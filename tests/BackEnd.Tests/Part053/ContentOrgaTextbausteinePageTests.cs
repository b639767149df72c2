using BackEnd.Tests.Part023;
using Raldero.connect.core.Clients;
using Raldero.connect.core.Clients.Extensions;
using Xunit;
using Data = Priletra.life.data.EntityClasses;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The text module page (Content/Orga/TextbausteinePageViewModel) reads and writes its categories and text modules
/// through QlDataClient, here against stubs/ODataService; the page itself is a WPF view model, so its calls are made
/// here in its order.
/// </summary>
[Collection("connect.core statics")]
public sealed class ContentOrgaTextbausteinePageTests : IClassFixture<ODataServer>, IDisposable
{
    private readonly ODataServer odata;
    private readonly int mandantId;

    public ContentOrgaTextbausteinePageTests(ODataServer odata)
    {
        this.odata = odata;
        Environment.SetEnvironmentVariable("RALDERO_URL_DATA", odata.Url);
        using var db = odata.OpenDatabase();
        var mandant = new Data.Mandanten { Anzeigename = "Bildungswerk Nord" };
        db.Add(mandant);
        db.SaveChanges();
        mandantId = mandant.ID;
    }

    public void Dispose() => Environment.SetEnvironmentVariable("RALDERO_URL_DATA", null);

    private static QlDataClient Client() => new(() => "token-7", "api-1", "tests");

    private static TechDatenType TechDaten() => new() { ErstelltDatum = DateTime.Now, ErstelltUser = "TST" };

    /// <summary>AddCategoryAsync, then AddTextbausteinAsync with its link to the category (SynchronizeCategories).</summary>
    private async Task<(Textbausteinfilter Category, Textbausteine Text)> AddAsync(string category, string title)
    {
        using var client = Client();
        var filter = new Textbausteinfilter { MandantID = mandantId, Bezeichnung = category, Farbe = "#FF000000", TechDaten = TechDaten() };
        client.AddToTextbausteinfilter(filter);
        Assert.True((await client.SaveChangesAsync()).IsSuccess);
        var text = new Textbausteine { Titel = title, TextFormartiert = "<p>Sehr geehrte Frau Berg,</p>", Text = "Sehr geehrte Frau Berg,", Token = "#Anrede", TechDaten = TechDaten() };
        client.AddToTextbausteine(text);
        Assert.True((await client.SaveChangesAsync()).IsSuccess);
        var link = new TextbausteinfilterReg { TextbausteinID = text.ID, TextbausteinfilterID = filter.ID };
        client.AddToTextbausteinfilterReg(link);
        text.TextbausteinfilterReg.Add(link);
        Assert.True((await client.SaveChangesAsync()).IsSuccess);
        return (filter, text);
    }

    [Fact]
    public async Task A_text_module_with_its_category_is_added_changed_and_listed_under_the_category()
    {
        var (category, added) = await AddAsync("Anreden", "Anrede Frau");

        // UpdateTextbausteinAsync: read with its links, change, save
        using (var client = Client())
        {
            var stored = await client.Textbausteine.Expand2(x => x.TextbausteinfilterReg).Where(x => x.ID == added.ID).SingleAsync();
            stored.Titel = "Anrede förmlich";
            stored.TechDaten.GeaendertDatum = DateTime.Now;
            stored.TechDaten.GeaendertUser = "TST";
            client.UpdateObject(stored);
            Assert.True((await client.SaveChangesAsync()).IsSuccess);
        }

        // LoadDataAsync and LoadTextbausteineAsync: the client's categories, then the category's text modules
        using var reader = Client();
        var categories = await reader.Textbausteinfilter.Where(x => (x.MandantID == null || x.MandantID.Value == mandantId) && x.TechDaten.Geloescht == false).ToArrayAsync();
        var texts = await reader.Textbausteine.Expand2(x => x.TextbausteinfilterReg)
            .Where(x => x.TextbausteinfilterReg.Any(f => f.TextbausteinfilterID == category.ID) && x.TechDaten.Geloescht == false)
            .OrderBy(x => x.Titel).ToArrayAsync();

        Assert.Equal("Anreden", Assert.Single(categories).Bezeichnung);
        var text = Assert.Single(texts);
        Assert.Equal(("Anrede förmlich", "#Anrede", "Sehr geehrte Frau Berg,"), (text.Titel, text.Token, text.Text));
        Assert.Equal(category.ID, Assert.Single(text.TextbausteinfilterReg).TextbausteinfilterID);
        using var db = odata.OpenDatabase();
        Assert.Equal(("Anrede förmlich", "SRV"), db.Textbausteine.Where(t => t.ID == added.ID).Select(t => ValueTuple.Create(t.Titel, t.TechDaten.GeaendertUser)).Single());
    }

    [Fact]
    public async Task Deleting_a_text_module_removes_its_category_links()
    {
        var (category, added) = await AddAsync("Grüße", "Gruß");

        // DeleteTextbausteineAsync
        using (var client = Client())
        {
            foreach (var item in await client.Textbausteine.WhereIn(x => x.ID, [added.ID]).ToArrayAsync())
                client.DeleteObject(item);
            Assert.True((await client.SaveChangesAsync()).IsSuccess);
        }

        using var db = odata.OpenDatabase();
        Assert.False(db.Textbausteine.Any(t => t.ID == added.ID));
        Assert.False(db.TextbausteinfilterReg.Any(r => r.TextbausteinfilterID == category.ID));
    }
}
