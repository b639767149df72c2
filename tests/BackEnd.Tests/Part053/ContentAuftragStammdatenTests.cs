using System.Reflection;
using Priletra.life;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.data.EntityClasses;
using Xunit;
using static BackEnd.Tests.Part053.FinanzenReisekostenTests;

namespace BackEnd.Tests.Part053;

/// <summary>
/// An order's master data: merging the selected attendance-key sums (AwSummeListViewModel's Merge,
/// which StartMerge runs after its question) keeps the first sum and hands it the keys of the
/// others. The view models need the desktop runtime, so they are made with their MVVM base's
/// constructor.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class ContentAuftragStammdatenTests
{
    static Anwesenheitsschluessel Schlüssel(string Symbol) => new()
    {
        Symbol = Symbol, Bezeichnung = Symbol, FarbeHintergrund = "", FarbeVordergrund = "", emawName = "", emawNamePlanung = "", Eigenschaften = ""
    };

    [Fact]
    public async Task Merging_sums_keeps_the_first_sums_keys_and_moves_the_others_keys_to_it()
    {
        using var database = new ConnectionManagerSqlite();
        var kept = new AnwesenheitsschluesselSummen { Bezeichnung = "Krank", Summe = "K", Eigenschaften = "", Anwesenheitsschluessel = [Schlüssel("K")] };
        var merged = new AnwesenheitsschluesselSummen { Bezeichnung = "Kur", Summe = "KU", Eigenschaften = "", Anwesenheitsschluessel = [Schlüssel("KU")] };
        using (var db = ConnectionManager.NewDataContext())
        {
            db.AddRange(kept, merged);
            db.SaveChanges();
        }
        var items = new List<AwSummeViewModel> { ViewModel<AwSummeViewModel>(), ViewModel<AwSummeViewModel>() };
        (items[0].Id, items[1].Id) = (kept.ID, merged.ID);

        var result = await (Task<AwSummeViewModel>)typeof(AwSummeListViewModel).GetMethod("Merge", BindingFlags.NonPublic | BindingFlags.Instance)!
            .Invoke(ViewModel<AwSummeListViewModel>(), [items, items[0]])!;

        Assert.Equal(kept.ID, result.Id);
        using var read = ConnectionManager.NewDataContext();
        Assert.Equal([("K", kept.ID), ("KU", kept.ID)], read.Anwesenheitsschluessel.OrderBy(x => x.Symbol).AsEnumerable().Select(x => (x.Symbol, x.SummenID)));
        Assert.Equal([kept.ID], read.AnwesenheitsschluesselSummen.Select(x => x.ID));
    }
}
