using Microsoft.EntityFrameworkCore;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using VorlagenModus = Priletra.life.Formulare.VorlagenModus;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The order pages' loads (issue 38): the orders list, an order's KURSNET offer, its forms, its
/// course and the form templates, on the SQLite replacement of the program's ConnectionManager.
/// Pages are WPF types and cannot be created here (PresentationFramework is missing), nor can
/// their view models: each test runs the queries as the page's LoadDataAsync runs them and checks
/// what it hands to LoadDataAsyncPartial.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class PagesLoadAuftragTests
{
    internal static Auftraege Auftrag(string Name, int Mandant = 0, bool Archiviert = false, bool Geloescht = false) => new()
    {
        Anzeigename = Name, Leistungstitel = Name, Eigenschaften = "", GesetzlicheGrundlage = "", Leistungsbeschreibung = "", AuftragsNrIntern = "", AuftragsNrDebitor = "",
        MandantenID = Mandant, Zeitraum = new ZeitraumType(), Controlling = new ControllingType(), TechDaten = new TechDatenType { Archiviert = Archiviert, Geloescht = Geloescht }
    };

    internal static QlDataContext Db()
    {
        var db = ConnectionManager.NewDataContext();
        db.UserAcronym = "TST";
        return db;
    }

    // AuftraegePage.LoadDataAsync
    private static Auftraege[] AuftraegeLoad(QlDataContext db, int MandantID, bool Archiv, int? Tn = null) =>
        db.Auftraege.Include(x => x.Debitoren.Where(d => d.TechDaten.Geloescht == false)).ThenInclude(d => d.Debitor)
          .Include(x => x.EmawNummern).Include(x => x.Referenznummern).Include(x => x.Filterfelder)
          .Include(x => x.Typ).Include(x => x.Produkt).Include(x => x.Standort)
          .Where(x => x.MandantenID == MandantID && x.TechDaten.Geloescht == false && x.TechDaten.Archiviert == Archiv)
          .Where(x => Tn == null || db.Teilnahmeverlauf.Any(t => t.AuftragID == x.ID && t.TeilnehmerID == Tn && t.TechDaten.Geloescht == false))
          .OrderBy(x => x.Anzeigename).AsSplitQuery().ToArray();

    [Fact]
    public void The_orders_list_gives_the_clients_live_orders_the_archive_its_archived_ones_and_a_participants_list_theirs()
    {
        using var database = new ConnectionManagerSqlite();
        using (var db = Db())
        {
            var b = Auftrag("B");
            db.AddRange(Auftrag("A"), b, Auftrag("Archiv", Archiviert: true), Auftrag("Gelöscht", Geloescht: true), Auftrag("Fremd", Mandant: 7));
            db.SaveChanges();
            db.Add(new Teilnahmeverlauf { TeilnehmerID = 5, AuftragID = b.ID, Zeitraum = new ZeitraumType(), FoerderZeitraum = new ZeitraumType(), TechDaten = new TechDatenType() });
            db.SaveChanges();
        }

        using var context = Db();
        Assert.Equal(["A", "B"], AuftraegeLoad(context, 0, Archiv: false).Select(x => x.Anzeigename));
        Assert.Equal(["Archiv"], AuftraegeLoad(context, 0, Archiv: true).Select(x => x.Anzeigename));
        Assert.Equal(["B"], AuftraegeLoad(context, 0, Archiv: false, Tn: 5).Select(x => x.Anzeigename));
    }

    [Fact]
    public void The_KURSNET_page_gives_the_orders_current_offer_its_dates_in_order_the_clients_sites_and_the_orders_responsibilities()
    {
        using var database = new ConnectionManagerSqlite();
        int auftragId;
        using (var db = Db())
        {
            var auftrag = Auftrag("Kurs");
            var alt = new AuftraegeKursNet { Auftrag = auftrag, Version = 1, Kurstitel = "Alt", TechDaten = new TechDatenType { Archiviert = true } };
            var aktuell = new AuftraegeKursNet { Auftrag = auftrag, Version = 2, Kurstitel = "Aktuell", TechDaten = new TechDatenType() };
            db.AddRange(alt, aktuell,
                new AuftraegeKursNetVeranstaltungen { AuftragKursNet = aktuell, Kommentar = "Herbst", Zeitraum = new ZeitraumType(new DateTime(2026, 9, 1), null), TechDaten = new TechDatenType() },
                new AuftraegeKursNetVeranstaltungen { AuftragKursNet = aktuell, Kommentar = "Frühjahr", Zeitraum = new ZeitraumType(new DateTime(2026, 3, 1), null), TechDaten = new TechDatenType() },
                new AuftraegeKursNetVeranstaltungen { AuftragKursNet = aktuell, Kommentar = "Gelöscht", Zeitraum = new ZeitraumType(new DateTime(2026, 1, 1), null), TechDaten = new TechDatenType { Geloescht = true } },
                new FirmenAdressen { FirmaId = 0, Anzeigename = "Zentrale", Anschrift = new AdressenType(), TechDaten = new TechDatenType() },
                new FirmenAdressen { FirmaId = 0, Anzeigename = "Außenstelle", Anschrift = new AdressenType(), TechDaten = new TechDatenType() },
                new FirmenAdressen { FirmaId = 3, Anzeigename = "Fremd", Anschrift = new AdressenType(), TechDaten = new TechDatenType() },
                new AuftraegeZustaendigkeiten { Auftrag = auftrag, Bezeichnung = "Leitung", TechDaten = new TechDatenType() },
                new AuftraegeZustaendigkeiten { Auftrag = auftrag, Bezeichnung = "Beratung", TechDaten = new TechDatenType() });
            db.SaveChanges();
            auftragId = auftrag.ID;
        }

        // auftraegekursnetpage LoadDataAsync: steps 2 (sites), 3 (responsibilities), 4 (offer), 1 (dates)
        using var context = Db();
        var Auftrag_ = context.Auftraege.Include(x => x.Typ).Single(x => x.ID == auftragId);
        var Orte = context.FirmenAdressen.Where(x => x.FirmaId == Auftrag_.MandantenID && x.TechDaten.Geloescht == false).OrderBy(x => x.Anzeigename).ToArray();
        var Zuständigkeiten = context.AuftraegeZustaendigkeiten.Include(x => x.Mitarbeiter).Where(x => x.AuftragID == auftragId && x.TechDaten.Geloescht == false).ToArray();
        var Kurs = context.AuftraegeKursNet.Where(x => x.AuftragID == auftragId && x.TechDaten.Geloescht == false && x.TechDaten.Archiviert == false).OrderByDescending(x => x.Version).First();
        var Termine = context.AuftraegeKursNetVeranstaltungen.Include(x => x.Veranstaltungsort).Include(x => x.Ansprechpartner).ThenInclude(x => x.Mitarbeiter)
                             .Where(x => x.AuftragKursNetID == Kurs.ID && x.TechDaten.Geloescht == false && x.TechDaten.Archiviert == false).OrderBy(x => x.Zeitraum.Von).ToArray();

        Assert.Equal(["Außenstelle", "Zentrale"], ((IEnumerable<FirmenAdressen>)Orte).Select(x => x.Anzeigename));
        Assert.Equal(2, ((IEnumerable<ZustaendigkeitenBase>)Zuständigkeiten).Count());
        Assert.Equal("Aktuell", Kurs.Kurstitel);
        Assert.Equal(["Frühjahr", "Herbst"], ((IEnumerable<AuftraegeKursNetVeranstaltungen>)Termine).Select(x => x.Kommentar));
    }

    [Fact]
    public void The_forms_page_gives_an_AGH_orders_open_requests_then_its_forms_newest_first_with_their_template()
    {
        using var database = new ConnectionManagerSqlite();
        int auftragId;
        using (var db = Db())
        {
            var auftrag = Auftrag("AGH");
            var vorlage = new Formularvorlagen { Bezeichnung = "Maßnahmebericht", Versionsnummer = "2", Modus = 1, Gültigkeitszeitraum = new ZeitraumType(), TechDaten = new TechDatenType() };
            db.AddRange(auftrag, vorlage);
            db.SaveChanges();
            auftragId = auftrag.ID;
            var beantwortet = new Formulare { AuftragID = auftrag.ID, Formularvorlage = vorlage, Bezeichnung = "Zwischenbericht", Referenzzeitraum = new ZeitraumType(), TechDaten = new TechDatenType() };
            db.AddRange(beantwortet,
                new Formulare { AuftragID = auftrag.ID, Bezeichnung = "Ablage", Referenzzeitraum = new ZeitraumType(), TechDaten = new TechDatenType() },
                new Formulare { AuftragID = auftrag.ID, Bezeichnung = "Gelöscht", Referenzzeitraum = new ZeitraumType(), TechDaten = new TechDatenType { Geloescht = true } },
                new AghBerichte { AuftragID = auftrag.ID, Berichttyp = 1, Anforderung = new Ereignis(), Bericht = new Ereignis(), Erledigung = new Ereignis(), TechDaten = new TechDatenType() },
                new AghBerichte { AuftragID = auftrag.ID, Berichttyp = 0, Formular = beantwortet, Anforderung = new Ereignis(), Bericht = new Ereignis(), Erledigung = new Ereignis(), TechDaten = new TechDatenType() });
            db.SaveChanges();
            // saving stamps the creation date; the forms' own dates go in afterwards
            foreach (var formular in db.Formulare.Local)
                formular.TechDaten.ErstelltDatum = formular.Bezeichnung == "Ablage" ? new DateTime(2026, 5, 1) : new DateTime(2026, 2, 1);
            db.SaveChanges();
        }

        // AuftragFormularePage.LoadDataAsync: the requests without a form, then the forms (entries built on them)
        using var context = Db();
        var Anforderungen = context.AghBerichte.Where(x => x.AuftragID == auftragId && x.FormularID == null && x.TechDaten.Geloescht == false).OrderByDescending(x => x.TerminBis).ToArray();
        var Formulare = context.Formulare.Include(x => x.Formularvorlage).Include(x => x.AghBerichte)
                               .Where(x => x.AuftragID == auftragId && x.TechDaten.Geloescht == false).OrderByDescending(x => x.TechDaten.ErstelltDatum).ToArray();

        Assert.Equal(1, Assert.Single(Anforderungen).Berichttyp);
        Assert.Equal(["Ablage", "Zwischenbericht"], Formulare.Select(x => x.Bezeichnung));
        Assert.Equal((null, "Maßnahmebericht"), (Formulare[0].Formularvorlage?.Bezeichnung, Formulare[1].Formularvorlage.Bezeichnung));
        Assert.Equal(0, Assert.Single(Formulare[1].AghBerichte).Berichttyp);
    }

    [Fact]
    public void The_course_page_of_an_order_gives_its_courses_the_first_as_header_with_its_participants_and_sections_in_order()
    {
        using var database = new ConnectionManagerSqlite();
        int auftragId;
        using (var db = Db())
        {
            var auftrag = Auftrag("Kursbuch");
            var kurs = new Unterrichte { Auftrag = auftrag, Bezeichnung = "Auftragskursdaten", Zeitraum = new ZeitraumType(), TechDaten = new TechDatenType() };
            var person = new Mitglieder { Name = new NameType { Vorname = "Erika", Nachname = "Muster" }, TechDaten = new TechDatenType() };
            var tv = new Teilnahmeverlauf { Teilnehmer = person, Auftrag = auftrag, Zeitraum = new ZeitraumType(new DateTime(2026, 1, 5), null), FoerderZeitraum = new ZeitraumType(), TechDaten = new TechDatenType() };
            db.AddRange(kurs, new Unterrichte { Auftrag = auftrag, Bezeichnung = "Zweiter", Zeitraum = new ZeitraumType(), TechDaten = new TechDatenType() },
                new UnterrichteTnReg { Unterricht = kurs, Teilnahmeverlauf = tv, AbweichenderZeitraum = new ZeitraumType(), TechDaten = new TechDatenType() },
                new UnterrichteTnReg { Unterricht = kurs, Teilnahmeverlauf = tv, AbweichenderZeitraum = new ZeitraumType(), TechDaten = new TechDatenType { Geloescht = true } },
                new UnterrichteInhalte { Unterricht = kurs, Thema = "Bruchrechnung", Reihenfolge = 2, Zeitraum = new RelativerZeitraumType(), TechDaten = new TechDatenType() },
                new UnterrichteInhalte { Unterricht = kurs, Thema = "Grundrechenarten", Reihenfolge = 1, Zeitraum = new RelativerZeitraumType(), TechDaten = new TechDatenType() });
            db.SaveChanges();
            auftragId = auftrag.ID;
        }

        // KurseUnterrichtePage.LoadDataAsync on an order page: 4 (order courses), 1 (header), 2 (registrations), 3 (sections)
        using var context = Db();
        var Kurse = context.Unterrichte.Where(x => x.AuftragID == auftragId && x.TechDaten.Geloescht == false).OrderBy(x => x.ID).ToArray();
        var Kurs = Kurse.First();
        var Registrierungen = context.UnterrichteTnReg.Where(x => x.UnterrichtID == Kurs.ID && x.TechDaten.Geloescht == false).ToArray();
        int[] TvIDs = Registrierungen.Select(x => x.TeilnahmeverlaufID).ToArray();
        var Verläufe = context.Teilnahmeverlauf.AsNoTracking().Where(x => TvIDs.Contains(x.ID))
                              .Select(x => new { x.ID, x.Teilnehmer.Name, x.Zeitraum, x.AuftragID, Auftragname = x.Auftrag.Anzeigename }).ToDictionary(x => x.ID);
        var Inhalte = context.UnterrichteInhalte.Where(x => x.UnterrichtID == Kurs.ID && x.TechDaten.Geloescht == false).OrderBy(x => x.Reihenfolge).ToArray();

        Assert.Equal(["Auftragskursdaten", "Zweiter"], Kurse.Select(x => x.Bezeichnung));
        var verlauf = Verläufe[Assert.Single(Registrierungen).TeilnahmeverlaufID];
        Assert.Equal(("Erika Muster", "Kursbuch", new DateTime(2026, 1, 5)), (verlauf.Name.ToString(NameType.NameFormat.VornameNachname), verlauf.Auftragname, verlauf.Zeitraum.Von!.Value));
        Assert.Equal(["Grundrechenarten", "Bruchrechnung"], Inhalte.Select(x => x.Thema));
    }

    [Fact]
    public void The_template_page_gives_the_templates_of_the_allowed_modes_of_the_client_and_the_internal_ones()
    {
        using var database = new ConnectionManagerSqlite();
        using (var db = Db())
        {
            Formularvorlagen Vorlage(string Name, VorlagenModus Modus, int? Mandant = 0, bool Intern = false, bool Geloescht = false) => new()
            {
                Bezeichnung = Name, Modus = (int)Modus, MandantID = Mandant, IstIntern = Intern, Versionsnummer = "1", Gültigkeitszeitraum = new ZeitraumType(), TechDaten = new TechDatenType { Geloescht = Geloescht }
            };
            db.AddRange(Vorlage("Zeugnis", VorlagenModus.Tn), Vorlage("Anmeldung", VorlagenModus.Tv, Mandant: null, Intern: true), Vorlage("Maßnahme", VorlagenModus.Auftrag),
                Vorlage("Fremd", VorlagenModus.Tn, Mandant: 4), Vorlage("Global ohne intern", VorlagenModus.Tn, Mandant: null), Vorlage("Gelöscht", VorlagenModus.Tn, Geloescht: true));
            db.SaveChanges();
        }

        // FormularVorlagenPage.LoadDataAsync with the participant modes as argument
        using var context = Db();
        int[] Modi = new[] { VorlagenModus.Tn, VorlagenModus.Tv }.Select(m => (int)m).ToArray();
        var Vorlagen = context.Formularvorlagen.Where(x => Modi.Contains(x.Modus) && x.TechDaten.Geloescht == false && (x.MandantID == 0 || x.IstIntern && x.MandantID == null))
                              .OrderBy(x => x.Bezeichnung).ToArray();

        Assert.Equal(["Anmeldung", "Zeugnis"], Vorlagen.Select(x => x.Bezeichnung));
    }
}
