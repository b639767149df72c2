using System.Collections;
using System.Collections.ObjectModel;
using System.Reflection;
using Priletra.life;
using Priletra.life.Content.Personen.Medikation.Controller;
using Priletra.life.Content.Personen.Medikation.ViewModels;
using MedikationViewModel = Priletra.life.Content.Personen.Medikation.ViewModels.MedikationViewModel;
using Priletra.life.data.EntityClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Medication (Medikation): the doctor who prescribed or stopped a medication is chosen as an
/// address of the address book and stored by the address's key; the list and, after a save, the
/// edit dialog name him by that address's company (the controller's load and save both look the
/// names up here; its view models need WPF). The print lists every medication of the person, with
/// its doctor's address where one is chosen.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class MedikationArztTests
{
    [Fact]
    public async Task A_doctors_address_is_named_by_its_company_not_by_a_company_of_the_same_key()
    {
        using var database = new ConnectionManagerSqlite();
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            var praxis = new Kontakte { ID = 5, Anzeigename = " Praxis Dr. Weber " };
            praxis.Adressen.Add(new FirmenAdressen { ID = 7, Anzeigename = "Hauptanschrift", IstHauptanschrift = true });
            db.AddRange(praxis, new Kontakte { ID = 7, Anzeigename = "Tischlerei Holm" });
            db.SaveChanges();
        }

        var names = await (Task<Dictionary<int, string>>)typeof(MedikationenDataController)
            .GetMethod("GetArztNamesAsync", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, [new[] { 7 }])!;

        Assert.Equal("Praxis Dr. Weber", Assert.Single(names, x => x.Key == 7).Value);
    }

    [Fact]
    public async Task The_print_lists_every_medication_with_the_address_of_its_doctor()
    {
        using var database = new ConnectionManagerSqlite();
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            var praxis = new Kontakte { ID = 5, Anzeigename = "Praxis Dr. Weber" };
            praxis.Adressen.Add(new FirmenAdressen { ID = 7, Anzeigename = "Praxis", Anschrift = new() { Ort = "Kiel" }, Kommunikation = new() });
            db.Add(praxis);
            db.SaveChanges();
        }
        MedikationViewModel Medikament(string Name, int? Arzt)
        {
            var med = FinanzenReisekostenTests.ViewModel<MedikationViewModel>();
            (med.Medikament, med.VerordnungArztAdressId) = (Name, Arzt);
            return med;
        }
        var liste = FinanzenReisekostenTests.ViewModel<MedikationenDataViewModel>();
        liste.Items = new ObservableCollection<MedikationViewModel>([Medikament("Ibuprofen", 7), Medikament("Ramipril", 7), Medikament("Vitamin D", null)]);
        var seite = FinanzenReisekostenTests.ViewModel<MedikationenViewModel>();
        seite.Data = liste;

        var rows = ((IEnumerable)(await seite.GetPrintDataAsync())!).Cast<object>().ToArray();

        static object? Read(object? Row, string Path) => Path.Split('.').Aggregate(Row, (o, p) => o?.GetType().GetProperty(p)!.GetValue(o));
        Assert.Equal(["Ibuprofen", "Ramipril", "Vitamin D"], rows.Select(x => Read(x, "Medikament")));
        Assert.Equal(["Kiel", "Kiel", null], rows.Select(x => Read(x, "VerordnungArzt.Adresse.Anschrift.Ort")));
    }
}
