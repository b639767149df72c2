/*
 * Checks the loads of the participant pages on the SQLite store built by the shared Database
 * helper. Each test seeds rows, opens a fresh context with Db and calls a static load; for the
 * goals page it calls an instance method on an object built without its constructor. The overview
 * load reports through the worker, and the tests compare those reports, in order, alongside the
 * returned data. Deleted rows are marked in the helper's second step and are expected to be left
 * out.
 */
using System.Runtime.CompilerServices;
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Ziele;
using Xunit;
using static BackEnd.Tests.Part053.PageLoadsAdministrationTests;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The loads of the participant pages (master data overview, sick notes, progress observation, goals and
/// competences) on the SQLite replacement of 050, as the pages' LoadDataAsync call them, with what they report in the
/// order the pages' LoadDataAsyncPartial reads it. The pages and their row view models need WPF.
/// </summary>
public class PageLoadsParticipantTests
{
    private const int Tv = 7, OtherTv = 8;

    /// <summary>
    /// Person ID 5 is the one the overview load asks for. Each call builds a new unsaved instance.
    /// </summary>
    private static Teilnehmer Anna() => new() { ID = 5, Name = new NameType { Vorname = "Anna", Nachname = "Berg" } };

    [Fact]
    public void Overview_reports_the_person_then_each_list_by_its_property_then_the_registration()
    {
        PersonenAdressen old = null;
        // A later-deleted address, a second participation without an order, and a nationality with
        // its country cover what the overview filters out and what it includes.
        using var connection = Database(db =>
        {
            var anna = Anna();
            old = Adresse("alt", Person: anna);
            db.AddRange(anna, old,
                Adresse("Hafenstraße 1", true, Person: anna),
                new Staatsangehörigkeiten { Person = anna, Land = new Laender { Kurzname = "Polen", Code3 = "POL" } },
                new Teilnahmeverlauf { ID = Tv, Teilnehmer = anna, Auftrag = Auftrag("BvB") },
                new Teilnahmeverlauf { ID = OtherTv, Teilnehmer = anna });
        }, db => old.TechDaten.Geloescht = true);
        using var db = Db(connection);
        var (worker, reports) = Worker();

        // Asks for person 5, with participation Tv as the current registration.
        var person = PersonViewModel.Load(db, worker, 5, Tv);

        // The first report is the loaded person object itself, sent before any list.
        Assert.Same(person, reports[0].Data);
        // Step 1 reports name each list property as it loads, in this fixed order, including lists
        // that have no rows here.
        Assert.Equal(["Adressen", "Standorte", "Referenznummern", "Bankverbindungen", "Staatsangehörigkeiten", "Sprachkenntnisse", "Berufsdaten", "Schuldaten", "Registrierungen"],
            reports.Where(x => x.Percentage == 1).Select(x => (string)x.Data));
        // Only the live address is loaded.
        Assert.Equal("Hafenstraße 1", Assert.Single(person.Adressen).Anzeigename);
        Assert.Equal("POL", Assert.Single(person.Staatsangehörigkeiten).Land.Code3);
        // Both participations count as registrations, including the one without an order.
        Assert.Equal(2, person.Registrierungen.Count);
        var (step, registration) = reports.Last();
        // The final report, at step 2, is participation Tv with its order loaded.
        Assert.Equal((2, "BvB"), (step, ((Teilnahmeverlauf)registration).Auftrag.Anzeigename));
    }

    [Fact]
    public void Overview_of_a_person_that_is_not_there_reports_nothing()
    {
        using var connection = Database(_ => { });
        using var db = Db(connection);
        var (worker, reports) = Worker();

        // A missing person yields null and no report at all, not even the first one.
        Assert.Null(PersonViewModel.Load(db, worker, 5, null));
        Assert.Empty(reports);
    }

    [Fact]
    public void Sick_notes_of_the_registrations_come_newest_first_without_deleted_ones()
    {
        AnwesenheitAUB deleted = null;
        using var connection = Database(db =>
        {
            deleted = new AnwesenheitAUB { TeilnahmeverlaufID = Tv, Datum = new DateTime(2026, 3, 1) };
            // Besides the deleted note, Tv has notes of 5 January and 2 February, and another
            // participation has one of 10 February.
            db.AddRange(deleted,
                new AnwesenheitAUB { TeilnahmeverlaufID = Tv, Datum = new DateTime(2026, 1, 5), Zeitraum = new ZeitraumType(new DateTime(2026, 1, 5), new DateTime(2026, 1, 9)) },
                new AnwesenheitAUB { TeilnahmeverlaufID = Tv, Datum = new DateTime(2026, 2, 2), Zeitraum = new ZeitraumType(new DateTime(2026, 2, 2), new DateTime(2026, 2, 3)) },
                new AnwesenheitAUB { TeilnahmeverlaufID = OtherTv, Datum = new DateTime(2026, 2, 10) });
        }, db => deleted.TechDaten.Geloescht = true);
        using var db = Db(connection);

        var bescheinigungen = AuBescheinigungenPageViewModel.LoadBescheinigungen(db, [Tv]);

        // Notes come newest first by Datum. The deleted note of 1 March and the other
        // participation's note are left out.
        Assert.Equal([new DateTime(2026, 2, 2), new DateTime(2026, 1, 5)], bescheinigungen.Select(x => x.Datum.Value));
    }

    [Fact]
    public void A_sick_note_has_a_file_only_by_a_live_document_in_the_clients_AU_library()
    {
        // Builds a library of a given kind and client; every scan below gets its own path into its
        // library.
        static Dokumentkategorien Library(int Art, int Client) => new() { Bezeichnung = "AU", KategorieArt = Art, MandantenId = Client };
        static Dokumente Scan(Dokumentkategorien Library, long AuID, bool Deleted = false) => new()
        {
            Bezeichnung = "au.pdf", LinkID = AuID, TechDaten = new TechDatenType { Geloescht = Deleted },
            Pfad = new DokumentPfade { Bezeichnung = "AU", L = 1, R = 2, Dokumentkategorien = Library, TechDaten = new TechDatenType() }
        };
        using var connection = Database(db =>
        {
            var au = Library((int)Raldero.Types.Enums.InterneBibliotheksarten.AUBescheinigungen, 3);
            // Scan 11 is live in the client's AUBescheinigungen library and 12 is deleted there.
            // Scan 13 sits in a library of the AUBescheinigung kind, and 14 in another client's
            // library.
            db.AddRange(Scan(au, 11), Scan(au, 12, Deleted: true),
                Scan(Library((int)Raldero.Types.Enums.InterneBibliotheksarten.AUBescheinigung, 3), 13),
                Scan(Library((int)Raldero.Types.Enums.InterneBibliotheksarten.AUBescheinigungen, 4), 14));
        });
        using var db = Db(connection);

        // Of the asked IDs, 15 has no document at all, so only 11 counts as having a file.
        Assert.Equal(11L, Assert.Single(AuBescheinigungenPageViewModel.LoadScans(db, [11, 12, 13, 14, 15], 3)));
    }

    [Fact]
    public void Progress_observation_takes_the_filtered_measures_participations_by_name_with_hours_and_sections()
    {
        using var connection = Database(db =>
        {
            // Orders 40 and 41 get fixed IDs so that the filter below can name 40.
            var bvb = Auftrag("BvB", 40);
            var gs = new AuftraegeStufen { Auftrag = bvb, Bezeichnung = "Grundstufe", Kuerzel = "GS" };
            var zora = new Teilnehmer { ID = 6, Name = new NameType { Vorname = "Zora", Nachname = "Adler" } };
            // Tv's plan gives 2 units on Monday and 1.5 on Wednesday. Two lessons of 2 units each
            // were held, on 2 February and on 1 April.
            db.AddRange(bvb, gs, zora,
                new Teilnahmeverlauf { ID = Tv, Teilnehmer = Anna(), Auftrag = bvb, Bemerkungen = "Praktikum",
                    Qualifizierungsstufen = [new TeilnahmeverlaufsStufen { Auftragsstufe = gs, IstAktuell = true, RealerZeitraum = new ZeitraumType(new DateTime(2026, 1, 5), null) }] },
                new Teilnahmeverlauf { ID = OtherTv, Teilnehmer = zora, Auftrag = bvb },
                new Teilnahmeverlauf { ID = 9, Teilnehmer = zora, Auftrag = Auftrag("abH", 41) },
                new Unterrichtsplanung { TeilnahmeverlaufID = Tv, Zeitraum = new ZeitraumType(new DateTime(2026, 1, 1), null), Mo = new UnterrichtszeitType { UE = 2 }, Mi = new UnterrichtszeitType { UE = 1.5 } },
                new Unterrichtsdurchführung { TeilnahmeverlaufID = Tv, UE = new UnterrichtszeitType { UE = 2, Zeitraum = new ZeitraumType(new DateTime(2026, 2, 2, 8, 0, 0), new DateTime(2026, 2, 2, 9, 30, 0)) } },
                new Unterrichtsdurchführung { TeilnahmeverlaufID = Tv, UE = new UnterrichtszeitType { UE = 2, Zeitraum = new ZeitraumType(new DateTime(2026, 4, 1, 8, 0, 0), new DateTime(2026, 4, 1, 9, 30, 0)) } });
        });
        using var db = Db(connection);

        // Participation 9 belongs to order 41 and drops out. The other two are ordered by
        // participant name, which puts OtherTv first.
        var teilnahmen = VerlaufsbeobachtungPageViewModel.LoadTeilnahmen(db, [Tv, OtherTv, 9], [40]);
        var stunden = VerlaufsbeobachtungPageViewModel.LoadStunden(db, [Tv], new DateTime(2026, 3, 1));

        Assert.Equal([OtherTv, Tv], teilnahmen.Select(x => x.ID));
        // Expects 3.5 planned units, from the plan's 2 + 1.5, and 2.0 held units from the 2
        // February lesson; the 1 April lesson lies after the given 1 March.
        Assert.Equal((3.5, 2.0), stunden[Tv]);
        // teilnahmen[1] is Tv. Its stage is found by the short code "gs" although it is stored as
        // "GS", and the phase starts on the stage's real start, 5 January.
        Assert.Equal(new DateTime(2026, 1, 5), VerlaufsbeobachtungPageViewModel.Phase(teilnahmen[1], "gs").Von);
        // A short code that matches no stage gives null.
        Assert.Null(VerlaufsbeobachtungPageViewModel.Phase(teilnahmen[1], "FÖ"));
    }

    [Fact]
    public void Goals_page_loads_the_participations_agreements_and_the_competences_they_are_built_from()
    {
        Zielvereinbarungen deleted = null;
        using var connection = Database(db =>
        {
            deleted = new Zielvereinbarungen { TeilnahmeverlaufID = Tv, LuVTyp = 3 };
            db.AddRange(deleted,
                new Zielvereinbarungen { TeilnahmeverlaufID = Tv, LuVTyp = 1 },
                new Zielvereinbarungen { TeilnahmeverlaufID = Tv, LuVTyp = 2 },
                new Zielvereinbarungen { TeilnahmeverlaufID = OtherTv, LuVTyp = 1 },
                new Kompetenzen { Bezeichnung = "Sozialkompetenz", EnumID = 1, Art = (int)Raldero.Types.Enums.Kompetenzart.Basiskompetenz },
                new Kompetenzen { Bezeichnung = "Lernkompetenz", EnumID = 2, Art = (int)Raldero.Types.Enums.Kompetenzart.Basiskompetenz });
        }, db => deleted.TechDaten.Geloescht = true);
        using var db = Db(connection);
        // GetUninitializedObject creates the page view model without running any constructor,
        // which is enough for LoadKompetenzen to be called on it.
        var page = (ZieleKompetenzenPageViewModel)RuntimeHelpers.GetUninitializedObject(typeof(ZieleKompetenzenPageViewModel));

        // Only Tv's live agreements, types 1 and 2, are expected. The deleted type 3 and the other
        // participation's agreement are not.
        var vereinbarungen = ZieleKompetenzenPageViewModel.LoadZielvereinbarungen(db, Tv);
        var kompetenzen = page.LoadKompetenzen(0, db);

        Assert.Equal([1, 2], vereinbarungen.Select(x => x.LuVTyp));
        // The two stored competences come first, followed by three entries named Alternative 1 to
        // 3 that were never seeded.
        Assert.Equal(["Sozialkompetenz", "Lernkompetenz", "Alternative 1", "Alternative 2", "Alternative 3"], kompetenzen.Select(x => x.Bezeichnung));
    }
}
