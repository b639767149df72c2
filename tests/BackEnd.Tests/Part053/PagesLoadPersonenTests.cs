using Microsoft.EntityFrameworkCore;
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using evrilix.Reporting.DataProviders;
using Raldero.Types.Enums;
using Xunit;
using static BackEnd.Tests.Part053.PagesLoadAuftragTests;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The person pages' loads (issue 38): members list, age statistics, DOSB census, entry and exit
/// lists and the person's information sheets, on the SQLite replacement of the program's
/// ConnectionManager. Pages are WPF types and cannot be created here: each test runs the queries as
/// the page's LoadDataAsync runs them (the participant filter's IDs given as the filter would give
/// them) and builds what it hands on where that type runs here.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class PagesLoadPersonenTests
{
    private static Mitglieder Mitglied(string Vorname, string Nachname, DateTime? Geburtsdatum = null, Geschlecht? Geschlecht = null, int Mandant = 0, bool Geloescht = false) => new()
    {
        Name = new NameType { Vorname = Vorname, Nachname = Nachname }, Geburtsdatum = Geburtsdatum, Geschlecht = (int?)Geschlecht, MandantID = Mandant, TechDaten = new TechDatenType { Geloescht = Geloescht }
    };

    private static Teilnahmeverlauf Verlauf(PersonenBase Person, Auftraege Auftrag, DateTime? Von, DateTime? Bis = null) => new()
    {
        Teilnehmer = Person, Auftrag = Auftrag, Zeitraum = new ZeitraumType(Von, Bis), FoerderZeitraum = new ZeitraumType(Von, Bis), TechDaten = new TechDatenType()
    };

    [Fact]
    public void The_members_list_gives_the_clients_members_of_an_order_with_their_correspondence_address_and_leaves_the_excluded_out()
    {
        using var database = new ConnectionManagerSqlite();
        int auftragId, anna;
        using (var db = Db())
        {
            var auftrag = Auftrag("Schwimmkurs");
            Mitglieder a = Mitglied("Anna", "Alt"), b = Mitglied("Bernd", "Berg"), c = Mitglied("Carla", "Chor");
            db.AddRange(Verlauf(a, auftrag, null), Verlauf(b, auftrag, null), Verlauf(c, auftrag, null), Verlauf(Mitglied("Fremd", "Mandant", Mandant: 3), auftrag, null),
                new PersonenAdressen { Person = a, Anzeigename = "", IstHauptanschrift = true, Anschrift = new AdressenType { Straße = "Hauptweg", HausNr = "1", Plz = "10115", Ort = "Berlin" }, TechDaten = new TechDatenType() },
                new PersonenAdressen { Person = a, Anzeigename = "", IstKorrespondenzanschrift = true, Anschrift = new AdressenType { Straße = "Postweg", HausNr = "2", Plz = "20095", Ort = "Hamburg" }, TechDaten = new TechDatenType() });
            db.SaveChanges();
            (auftragId, anna) = (auftrag.ID, a.ID);
            int[] except = [c.ID];

            // MitgliederPage.LoadDataAsync for one order, the third member excluded
            var Mitglieder = db.Mitglieder.AsNoTracking().Where(m => m.MandantID == 0 && m.TechDaten.Geloescht == false && !except.Contains(m.ID));
            var Rows = db.Teilnahmeverlauf.AsNoTracking().Where(t => t.TechDaten.Geloescht == false && Mitglieder.Any(m => m.ID == t.TeilnehmerID) && t.AuftragID == auftragId)
                         .Select(t => new { t.TeilnehmerID, t.ID, t.AuftragID, t.Auftrag.Anzeigename }).ToArray();
            int[] PersonIDs = Rows.Select(r => r.TeilnehmerID!.Value).ToArray();
            var Personen = db.Mitglieder.AsNoTracking().Where(m => PersonIDs.Contains(m.ID)).Select(m => new { m.ID, m.Name }).ToDictionary(m => m.ID);
            var Adressen = db.PersonenAdressen.AsNoTracking().Where(a => PersonIDs.Contains(a.PersonID) && a.TechDaten.Geloescht == false)
                             .OrderByDescending(a => a.IstKorrespondenzanschrift).ThenByDescending(a => a.IstHauptanschrift).ToArray()
                             .GroupBy(a => a.PersonID).ToDictionary(g => g.Key, g => g.First().Anschrift);

            Assert.Equal(["Alt", "Berg"], Rows.Select(r => Personen[r.TeilnehmerID!.Value].Name.Nachname).Order());
            Assert.All(Rows, r => Assert.Equal("Schwimmkurs", r.Anzeigename));
            Assert.Equal(("Postweg", "2", "Hamburg"), (Adressen[anna].Straße, Adressen[anna].HausNr, Adressen[anna].Ort));
        }
    }

    [Fact]
    public void The_age_statistics_count_the_filtered_persons_once_over_the_span_of_their_registrations()
    {
        using var database = new ConnectionManagerSqlite();
        int[] TnIDs, TvIDs;
        using (var db = Db())
        {
            var auftrag = Auftrag("Kurs");
            Mitglieder a = Mitglied("Anna", "Alt", new DateTime(2000, 5, 1), Geschlecht.Weiblich), b = Mitglied("Bernd", "Berg", null, Geschlecht.Männlich);
            var tvs = new[] { Verlauf(a, auftrag, new DateTime(2026, 1, 1), new DateTime(2026, 3, 31)), Verlauf(a, auftrag, new DateTime(2026, 6, 1), new DateTime(2026, 8, 31)), Verlauf(b, auftrag, new DateTime(2026, 2, 1)) };
            db.AddRange(tvs);
            db.SaveChanges();
            (TnIDs, TvIDs) = (new[] { a.ID, b.ID }, tvs.Select(t => t.ID).ToArray());
        }

        // AltersStatistikPage.LoadDataAsync
        using var context = Db();
        var Zeiträume = context.Teilnahmeverlauf.AsNoTracking().Where(t => TvIDs.Contains(t.ID) && t.TeilnehmerID != null)
                               .Select(t => new { TnID = t.TeilnehmerID!.Value, t.Zeitraum }).ToArray().ToLookup(t => t.TnID, t => t.Zeitraum);
        var Personen = context.PersonenBase.AsNoTracking().Where(p => TnIDs.Contains(p.ID) && p.TechDaten.Geloescht == false)
                              .Select(p => new { p.ID, p.Name, p.Geburtsdatum, p.Geschlecht }).ToArray()
                              .Select(p => new AltersStatistikViewModel.LoadPerson
                              {
                                  Name = p.Name, Geburtstag = p.Geburtsdatum, Geschlecht = p.Geschlecht,
                                  Zeitraum = Zeiträume[p.ID].Any()
                                      ? new ZeitraumType(Zeiträume[p.ID].Any(z => z?.Von == null) ? null : Zeiträume[p.ID].Min(z => z.Von),
                                                         Zeiträume[p.ID].Any(z => z?.Bis == null) ? null : Zeiträume[p.ID].Max(z => z.Bis))
                                      : new ZeitraumType()
                              }).OrderBy(p => p.Name.Nachname).ToArray();

        Assert.Equal([("Anna Alt", new DateTime(2026, 1, 1), (DateTime?)new DateTime(2026, 8, 31)), ("Bernd Berg", new DateTime(2026, 2, 1), null)],
            Personen.Select(p => (p.ResolvedName, p.Zeitraum.Von!.Value, p.Zeitraum.Bis)));
        Assert.Equal([(int?)Geschlecht.Weiblich, (int?)Geschlecht.Männlich], Personen.Select(p => p.Geschlecht));
    }

    [Fact]
    public void The_DOSB_census_counts_the_clients_members_on_the_key_date_by_birth_year_gender_and_activity()
    {
        using var database = new ConnectionManagerSqlite();
        var Stichtag = new DateTime(2026, 1, 1);
        using (var db = Db())
        {
            Mitgliedschaften Mitgliedschaft(Mitglieder Person, bool Aktiv, DateTime Von, DateTime? Bis = null) => new()
            {
                MitgliedPerson = Person, MandantKontaktID = 0, IstAktiv = Aktiv, Zeitraum = new ZeitraumType(Von, Bis), Beitragsmerkmal = "", TechDaten = new TechDatenType()
            };
            Mitglieder anna = Mitglied("Anna", "Alt", new DateTime(1990, 3, 1), Geschlecht.Weiblich), bernd = Mitglied("Bernd", "Berg", new DateTime(1990, 7, 1), Geschlecht.Männlich);
            db.AddRange(Mitgliedschaft(anna, true, new DateTime(2020, 1, 1)), Mitgliedschaft(anna, false, new DateTime(2018, 1, 1)),
                Mitgliedschaft(bernd, false, new DateTime(2021, 1, 1)), Mitgliedschaft(Mitglied("Claus", "Chor", new DateTime(1990, 1, 1), Geschlecht.Männlich), true, new DateTime(2026, 2, 1)));
            db.SaveChanges();
        }

        // DosbPage.LoadDataAsync: one membership a person on the key date, the active one first
        using var context = Db();
        var Mitglieder = context.Mitgliedschaften.AsNoTracking()
            .Where(m => m.MandantKontaktID == 0 && m.TechDaten.Geloescht == false && m.MitgliedPersonID != null && m.MitgliedPerson.TechDaten.Geloescht == false &&
                        (m.Zeitraum.Von == null || m.Zeitraum.Von <= Stichtag) && (m.Zeitraum.Bis == null || m.Zeitraum.Bis >= Stichtag))
            .Select(m => new { PersonID = m.MitgliedPersonID!.Value, m.IstAktiv, m.MitgliedPerson.Geburtsdatum, m.MitgliedPerson.Geschlecht }).ToArray()
            .GroupBy(m => m.PersonID).Select(g => g.OrderByDescending(m => m.IstAktiv).First()).ToArray();
        var Zeile = Assert.Single(Mitglieder.GroupBy(m => m.Geburtsdatum?.Year));

        Assert.Equal(1990, Zeile.Key);
        Assert.Equal((0, 1, 1, 0), (Zeile.Count(m => m.Geschlecht == (int)Geschlecht.Männlich && m.IstAktiv), Zeile.Count(m => m.Geschlecht == (int)Geschlecht.Männlich && !m.IstAktiv),
                                    Zeile.Count(m => m.Geschlecht == (int)Geschlecht.Weiblich && m.IstAktiv), Zeile.Count(m => m.Geschlecht == (int)Geschlecht.Weiblich && !m.IstAktiv)));
    }

    [Theory]
    [InlineData(true, new[] { "Alt", "Berg" })]
    [InlineData(false, new[] { "Chor" })]
    public void The_entry_and_exit_lists_give_the_filtered_registrations_beginning_or_ending_in_the_month(bool Einstieg, string[] Namen)
    {
        using var database = new ConnectionManagerSqlite();
        int[] TvIDs;
        using (var db = Db())
        {
            var auftrag = Auftrag("BvB");
            Mitglieder a = Mitglied("Anna", "Alt"), b = Mitglied("Bernd", "Berg"), c = Mitglied("Carla", "Chor");
            var tvs = new[] { Verlauf(a, auftrag, new DateTime(2026, 3, 2)), Verlauf(b, auftrag, new DateTime(2026, 3, 31), new DateTime(2026, 9, 1)),
                              Verlauf(c, auftrag, new DateTime(2025, 9, 1), new DateTime(2026, 3, 15)), Verlauf(Mitglied("Dora", "Dach"), auftrag, new DateTime(2026, 4, 1)) };
            db.AddRange(tvs);
            db.Add(new Referenznummern { Person = a, Wert = "4711", Art = new Referenznummerarten { EnumID = (int)RefNrArten.KundenNr, Bezeichnung = "Kundennummer", Kurzname = "KdNr" }, TechDaten = new TechDatenType() });
            db.SaveChanges();
            TvIDs = tvs.Select(t => t.ID).ToArray();
        }

        // MaßnahmeEinstiegAusstiegPage.LoadDataAsync for March 2026 (the page mode given as Einstieg: the page type cannot load here)
        using var context = Db();
        DateTime Von = new(2026, 3, 1), Bis = Von.AddMonths(1);
        var Verläufe = context.Teilnahmeverlauf.AsNoTracking().Where(t => TvIDs.Contains(t.ID) && t.TechDaten.Geloescht == false && t.TeilnehmerID != null)
            .Select(t => new
            {
                PersonID = t.TeilnehmerID!.Value, t.Teilnehmer.Name, Maßnahme = t.Auftrag.Anzeigename, t.FoerderZeitraum,
                Datum = Einstieg ? t.Zeitraum.Von : t.Zeitraum.Bis,
                SvNummer = t.Teilnehmer.Infos.SVNr, Reha = context.TeilnehmerInfos.Any(i => i.TeilnehmerID == t.TeilnehmerID && i.RehaFall == true)
            }).Where(t => t.Datum >= Von && t.Datum < Bis).OrderBy(t => t.Datum).ToArray();
        int[] PersonIDs = Verläufe.Select(t => t.PersonID).Distinct().ToArray();
        var Nummern = context.Referenznummern.AsNoTracking().Where(r => r.PersonID != null && PersonIDs.Contains(r.PersonID.Value) && r.TechDaten.Geloescht == false)
                             .Select(r => new { PersonID = r.PersonID!.Value, r.Art.EnumID, r.Wert }).ToArray().ToLookup(r => r.PersonID);
        var Entries = Verläufe.Select(t => new MaEinAusteigType
        {
            PersonID = t.PersonID, TnName = t.Name, Maßnahme = t.Maßnahme, FörderZeitraum = t.FoerderZeitraum, EinAusstiegsDatum = t.Datum!.Value, SvNummer = t.SvNummer, Reha = t.Reha,
            RefNrList = Nummern[t.PersonID].GroupBy(r => r.EnumID).Select(r => new WritableTuple<int, string>(r.Key, r.First().Wert)).ToList(),
            CurrentRefNrArt = RefNrArten.KundenNr
        }).ToArray();

        Assert.Equal(Namen, Entries.Select(e => e.TnName.Nachname));
        Assert.All(Entries, e => Assert.Equal("BvB", e.Maßnahme));
        Assert.Equal(Einstieg ? "4711" : null, Entries[0].Nr);
    }

    [Fact]
    public void The_medication_sheet_gives_the_persons_medications_in_prescription_order()
    {
        using var database = new ConnectionManagerSqlite();
        const int PersonID = 5;
        using (var db = Db())
        {
            MedDatMedikation Medikation(string Name, DateTime Verordnet, int Person = PersonID, bool Geloescht = false) => new()
            {
                Medikament = Name, VerordnetAm = Verordnet, MedDatTeilnehmerID = Person, TechDaten = new TechDatenType { Geloescht = Geloescht }
            };
            db.AddRange(Medikation("Ibuprofen", new DateTime(2026, 2, 1)), Medikation("Insulin", new DateTime(2025, 6, 1)),
                Medikation("Abgesetzt", new DateTime(2026, 1, 1), Geloescht: true), Medikation("Andere Person", new DateTime(2026, 1, 1), Person: 6));
            db.SaveChanges();
        }

        // InfoPage.LoadDataAsync with the title "Medikationsblatt"
        using var context = Db();
        var Medikationen = context.MedDatMedikation.AsNoTracking().Where(m => m.MedDatTeilnehmerID == PersonID && m.TechDaten.Geloescht == false).OrderBy(m => m.VerordnetAm).ToArray();

        Assert.Equal(["Insulin", "Ibuprofen"], ((IEnumerable<MedDatMedikation>)Medikationen).Select(m => m.Medikament));
    }

    [Fact]
    public void The_personnel_sheet_gets_the_participants_infos_under_the_names_it_reads()
    {
        using var database = new ConnectionManagerSqlite();
        int PersonID;
        using (var db = Db())
        {
            var mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" };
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
            db.AddRange(mandant, tn);
            db.SaveChanges();
            PersonID = tn.ID;
        }

        // InfoPage.LoadDataAsync with the title "Personalbogen", then the report data that its Print hands on
        using var context = Db();
        var Person = PersonViewModel.LoadInfoSheet(context, PersonID);
        var Navigation = new EntityDataProvider.NavigationProperties("Personalbogen");
        foreach (var Name in new[] { "Betreuer", "BezugsPerson", "Amtsgericht", "Sorgerecht" })
            Navigation.Add(Name).Add("Name");
        Navigation.Add("Wohnbereich").Add("Einrichtung").Add("Name");
        var Kostentraeger = Navigation.Add("Kostenträger");
        Kostentraeger.Add("Krankenkasse").Add("Name");
        Kostentraeger.Add("Werkstatt").Add("Name");
        var Row = ((IDataProvider)new EntityDataProvider(Person, Navigation)).GetTable("Personalbogen").Rows.Single()
            .Columns.ToDictionary(c => c.ColumnName, c => c.Content);

        Assert.Equal(["Vogt", "Mutter", "Amtsgericht Kiel", "Jugendamt", "Haus am See", "12", "AOK", "LWV"],
            new[] { "Betreuer_Name_Nachname", "BezugsPerson_Name_Nachname", "Amtsgericht_Name_Nachname", "Sorgerecht_Name_Nachname",
                "Wohnbereich_Einrichtung_Name_Nachname", "Wohnbereich_Zimmer", "Kostenträger_Krankenkasse_Name_Nachname", "Kostenträger_Werkstatt_Name_Nachname" }
            .Select(c => Row[c]));
    }
}
