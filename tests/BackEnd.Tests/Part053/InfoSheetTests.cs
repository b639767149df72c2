/*
 * Seeds a participant with a health insurer in the person infos, and six contacts plus a room
 * number in the participant infos. A second context loads the participant through
 * PersonViewModel.LoadInfoSheet. The test builds the same navigation tree the page's Print passes
 * on and reads the single row that EntityDataProvider produces for it. Each column name is its
 * navigation path joined with underscores, ending in the contact name's Nachname.
 */
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using evrilix.Reporting.DataProviders;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The information sheets of InfoPage: the person as PersonViewModel.LoadInfoSheet loads it (the page's LoadDataAsync),
/// then the report data that its Print hands on, on the SQLite replacement of the program's ConnectionManager.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class InfoSheetTests
{
    [Fact]
    public void The_personnel_sheet_gets_the_participants_infos_under_the_names_it_reads()
    {
        using var database = new ConnectionManagerSqlite();
        int PersonID;
        using (var db = ConnectionManager.NewDataContext())
        {
            var mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" };
            // Makes a contact of the same client whose display name and surname are both the given
            // text; the sheet reads the surname.
            Kontakte Kontakt(string Nachname) => new() { Anzeigename = Nachname, Name = new NameType { Nachname = Nachname }, Mandant = mandant };
            var tn = new Teilnehmer
            {
                Mandant = mandant, Name = new NameType { Vorname = "Anna", Nachname = "Berg" },
                Infos = new PersonenInfos { Krankenkasse = Kontakt("AOK"), TechDaten = new TechDatenType() },
                Zusatzinfos = new TeilnehmerInfos
                {
                    ZivilrechtlicherBetreuer = Kontakt("Vogt"), Bezugsperson = Kontakt("Mutter"), Amtsgericht = Kontakt("Amtsgericht Kiel"),
                    Sorgerecht = Kontakt("Jugendamt"), KostenträgerWerkstatt = Kontakt("LWV"), Unterbringungseinrichtung = Kontakt("Haus am See"),
                    UnterbringungZimmer = "12", TechDaten = new TechDatenType()
                }
            };
            db.UserAcronym = "TST";
            db.AddRange(mandant, tn);
            db.SaveChanges();
            // The id is assigned on save and handed to a second context, so the sheet is built
            // from saved rows.
            PersonID = tn.ID;
        }

        // InfoPage.LoadDataAsync with the title "Personalbogen", then the report data that its Print hands on
        using var context = ConnectionManager.NewDataContext();
        var Person = PersonViewModel.LoadInfoSheet(context, PersonID);
        // The root takes the name that GetTable later asks for.
        var Navigation = new EntityDataProvider.NavigationProperties("Personalbogen");
        foreach (var Name in new[] { "Betreuer", "BezugsPerson", "Amtsgericht", "Sorgerecht" })
            Navigation.Add(Name).Add("Name");
        Navigation.Add("Wohnbereich").Add("Einrichtung").Add("Name");
        // Kept in a variable so that both Krankenkasse and Werkstatt hang off the one Kostenträger
        // node.
        var Kostentraeger = Navigation.Add("Kostenträger");
        Kostentraeger.Add("Krankenkasse").Add("Name");
        Kostentraeger.Add("Werkstatt").Add("Name");
        // One person gives exactly one row, which is then keyed by column name.
        var Row = ((IDataProvider)new EntityDataProvider(Person, Navigation)).GetTable("Personalbogen").Rows.Single()
            .Columns.ToDictionary(c => c.ColumnName, c => c.Content);

        // The sheet's names differ from the entity's: Betreuer is ZivilrechtlicherBetreuer,
        // Wohnbereich is the Unterbringungseinrichtung and the room, Kostenträger_Krankenkasse is
        // the person infos' insurer and Kostenträger_Werkstatt is KostenträgerWerkstatt.
        Assert.Equal(["Vogt", "Mutter", "Amtsgericht Kiel", "Jugendamt", "Haus am See", "12", "AOK", "LWV"],
            new[] { "Betreuer_Name_Nachname", "BezugsPerson_Name_Nachname", "Amtsgericht_Name_Nachname", "Sorgerecht_Name_Nachname",
                "Wohnbereich_Einrichtung_Name_Nachname", "Wohnbereich_Zimmer", "Kostenträger_Krankenkasse_Name_Nachname", "Kostenträger_Werkstatt_Name_Nachname" }
            .Select(c => Row[c]));
    }
}
