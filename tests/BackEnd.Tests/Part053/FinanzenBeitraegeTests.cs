using System.Runtime.CompilerServices;
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Club fees: the fee run of the fees page (BeiträgeViewModel.BeiträgeBerechnen, which the page
/// runs on its context; the page itself needs WPF) bills each active membership per its own
/// interval, the fee type's amount being per its time unit and prorated per its share unit.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class FinanzenBeitraegeTests
{
    static readonly ZeitraumType Jahr = new(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31));

    static Beiträge Art(int ID, decimal Betrag, ZeitraumEinheiten Intervall, int? Gruppe = null) => new()
    {
        ID = ID, Bezeichnung = $"Beitrag {ID}", Betrag = Betrag, Intervall = (int)Intervall, AnteilIntervall = (int)ZeitraumEinheiten.Monate,
        BedingungGruppeID = Gruppe, VereinsdatenID = 1, Gültigkeitszeitraum = new ZeitraumType(), TechDaten = new TechDatenType()
    };

    static Mitgliedschaften Mitglied(int ID, DateTime Eintritt, ZeitraumEinheiten Beitragsintervall, bool IstAktiv = true) => new()
    {
        ID = ID, MitgliedPersonID = 100 + ID, MandantKontaktID = 1, IstAktiv = IstAktiv, Beitragsintervall = (int)Beitragsintervall,
        Zeitraum = new ZeitraumType(Eintritt, null), TechDaten = new TechDatenType()
    };

    [Fact]
    public void Two_members_are_billed_over_a_year_per_their_interval_and_group()
    {
        using var database = new ConnectionManagerSqlite();
        // the acronym the login sets, written into what is saved
        CommonValueTypeBase.UserAcronym = "BH";
        Beiträge Monatlich = Art(1, 10m, ZeitraumEinheiten.Monate), Jährlich = Art(2, 60m, ZeitraumEinheiten.Jahr, Gruppe: 7);
        using (var db = ConnectionManager.NewDataContext())
        {
            db.AddRange(Monatlich, Jährlich,
                Mitglied(1, Jahr.Von!.Value, ZeitraumEinheiten.Monate),
                // joins in the middle of the second quarter: its first quarter is billed for two months
                Mitglied(2, new DateTime(2026, 5, 15), ZeitraumEinheiten.Quartal),
                Mitglied(3, Jahr.Von.Value, ZeitraumEinheiten.Monate, IstAktiv: false),
                new TeilnehmerfilterReg { KategorieID = 7, PersonID = 101, Zeitraum = new ZeitraumType() });
            db.SaveChanges();
        }
        var vm = (BeiträgeViewModel)RuntimeHelpers.GetUninitializedObject(typeof(BeiträgeViewModel));
        (vm.Abrechnungszeitraum, vm.CalcBeitragsarten) = (Jahr, [Monatlich, Jährlich]);

        using (var db = ConnectionManager.NewDataContext())
            Assert.All(vm.BeiträgeBerechnen(db).Values, y => Assert.Equal(BeiträgeViewModel.Änderungsarten.Neu, y));

        using var check = ConnectionManager.NewDataContext();
        var fees = check.Mitgliedsbeiträge.AsEnumerable().GroupBy(y => (y.MitgliedschaftID, y.BeitragsartID)).OrderBy(y => y.Key)
            .Select(g => (g.Key.MitgliedschaftID, g.Key.BeitragsartID, g.Count(), g.Sum(y => y.Betrag)));
        // the yearly fee of the member in the group is billed monthly as that member pays
        Assert.Equal([(1, 1, 12, 120m), (1, 2, 12, 60m), (2, 1, 3, 80m)], fees);
    }
}
