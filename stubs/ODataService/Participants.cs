// Stand-in (ODataService): the participant sets of the data service that 053's participant page queries
// (Priletra.life.OData.Client.Data.*), computed on each request from the program's database: a section
// (PersonenAbschnitte) is a person's participation in an order (Teilnahmeverlauf), its stages
// (TeilnahmeverlaufsStufen) are the course rows, the order is the section's Abschnitt and the commission record
// of each participation (AuftraegeDaten), the addresses are the participants' own and those of the
// participation's cost bearer, the staff are the participations' carers with their user acronym and service
// address, the measure of an order its order type, the company of an order its location's. The settings are the
// global rows of Config, named "Sektion|Eintrag". Scalar members the database holds no data for (fees, file-number
// states, ...) are not served; navigations it holds nothing for (discharge reasons, services, contact persons, class
// management, an order's own staff) are served and stay empty.
using Microsoft.AspNetCore.OData.Query;
using Microsoft.AspNetCore.OData.Routing.Controllers;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Data = Priletra.life.data.EntityClasses;

namespace ODataService.Participants;

public class Einstellungen { public int ID { get; set; } public string? Sektion { get; set; } public string? Eintrag { get; set; } public string? Wert { get; set; } }

public class TeilnehmerDaten { public int ID { get; set; } public int Status { get; set; } public int TeilnehmersTypID { get; set; } public DateTime? Teilnehmerende { get; set; } }

public class AnredeType { public int ID { get; set; } public string? Name { get; set; } public string? NameKurz { get; set; } }

public class PersonenAbschnitte
{
    public int ID { get; set; }
    public int AbschnittID { get; set; }
    /// <summary>Served as TeilnehmerId: beside TeilnehmerID, a name of its own keeps the service's case-insensitive lookup single.</summary>
    public int TnId { get; set; }
    public int TeilnehmerID { get; set; }
    public int? PersonenStammID { get; set; }
    public int? AuftragsID { get; set; }
    public int? FirmenadressenID { get; set; }
    public int? KontaktpersonenID { get; set; }
    public int? Anrede { get; set; }
    public int emaw_aktiv { get; set; }
    public string? Bezeichnung { get; set; }
    public string? Nachname { get; set; }
    public string? Vorname { get; set; }
    public DateTime? Beginn { get; set; }
    public DateTime? TAEnde { get; set; }
    public DateTime? TASeitTag { get; set; }
    public DateTime? TAAufgehobenTag { get; set; }
    public DateTime? TAInkAbschnittBis { get; set; }
    public TeilnehmerDaten? Teilnehmer { get; set; }
    public Teilnehmerverlauf? Teilnehmerverlauf { get; set; }
    public Abschnitt? Abschnitt { get; set; }
    public AuftraegeDaten? Auftrag { get; set; }
    public AnredeType? AnredeType { get; set; }
    public MitarbeiterDaten? Mitarbeiter { get; set; }
    public FirmenadressenDaten? Firmenadressen { get; set; }
    public Entlassungsgruende? Entlassungsgründe { get; set; }
    public LeistungenDaten? Leistungen { get; set; }
}

public class Entlassungsgruende { public int ID { get; set; } public string? Name { get; set; } }

public class LeistungenDaten { public int ID { get; set; } public int LeistungsartenID { get; set; } }

public class Teilnehmerverlauf
{
    public int ID { get; set; }
    public int AbschnittID { get; set; }
    public DateTime? RealerZeitraumVon { get; set; }
    public DateTime? RealerZeitraumBis { get; set; }
    public Abschnitt? Abschnitt { get; set; }
    public List<Entlassungsplanung> Entlassungsplanungen { get; set; } = [];
}

/// <summary>A participation that follows this one (FolgeVonID), in the order it assigns to.</summary>
public class Entlassungsplanung { public int ID { get; set; } public int ZuweisungsabschnittID { get; set; } }

public class PersonenAbschnitteTeilnehmerverlauf
{
    public int ID { get; set; }
    public int Status { get; set; }
    public int? AuftragsID { get; set; }
    public DateTime? Teilnehmerende { get; set; }
    public DateTime? RealerZeitraumVon { get; set; }
    public Teilnehmerverlauf? Teilnehmerverläufe { get; set; }
    public PersonenAbschnitte? PersonenAbschnitts { get; set; }
}

public class PersonenAbschnitteMitglied
{
    public int ID { get; set; }
    public int StammFirmenadressenID { get; set; }
    public int? FirmenadressenID { get; set; }
    public PersonenStammsDE? PersonenStammsDE { get; set; }
}

public class PersonenStammsDE
{
    public int ID { get; set; }
    public PersonenAbschnitte? PersonenAbschnitts { get; set; }
    public List<PersonenStammsDebitorAnschriften> DebitorAnschriftens { get; set; } = [];
}

public class PersonenStammsDebitorAnschriften { public int ID { get; set; } public int PersonenStammsID { get; set; } public Abschnitt? Abschnitte { get; set; } }

public class PersonenAbschnitteAnschriften
{
    public int ID { get; set; }
    public int? TeilnehmerverläufeID { get; set; }
    public DateTime? AufgehobenTag { get; set; }
    public string? OrganisationFunktionSALUT { get; set; }
    public string? PLZ { get; set; }
    public string? Ort { get; set; }
    public string? Telefon { get; set; }
    public string? Fax { get; set; }
    public string? Mobil { get; set; }
    public string? Mail { get; set; }
    public Adressmerkmale? Adressmerkmale { get; set; }
    public PersonenAbschnitte? PersonenAbschnitte { get; set; }
}

public class Adressmerkmale { public int ID { get; set; } public string? Name { get; set; } }

/// <summary>The order a section belongs to (its ID is the order's).</summary>
public class Abschnitt
{
    public int ID { get; set; }
    public int AuftragsID { get; set; }
    public int? EmawGesperrt { get; set; }
    public DateTime? SeitTag { get; set; }
    public DateTime? BisTag { get; set; }
    public DateTime? TAAufgehobenTag { get; set; }
    public AuftraegeDaten? Auftrag { get; set; }
    public MitarbeiterDaten? Mitarbeiter { get; set; }
}

/// <summary>An order as commissioned for one participation (TeilnehmerNe; 0 for the order itself).</summary>
public class AuftraegeDaten
{
    public int ID { get; set; }
    public int TeilnehmerNe { get; set; }
    public int? MaßnahmenID { get; set; }
    public string? Maßnahmenummer { get; set; }
    public string? Ueberschrift { get; set; }
    public DateTime? BisZuDatum { get; set; }
    public DateTime? AbBeginnDatum { get; set; }
    public int MitarbeiterID { get; set; }
    public MitarbeiterDaten? Mitarbeiter { get; set; }
    public PersonenStammsDE? PersonenStammsQDE { get; set; }
    public Massnahmen? Massnahmen { get; set; }
    public FirmenadressenDaten? Firmenadressen { get; set; }
    public Kontaktpersonen? Kontaktpersonen { get; set; }
    public Kontaktanschriften? Kontaktanschriften { get; set; }
    public KlassenManagement? AktiveKlassenManagement { get; set; }
}

public class Massnahmen { public int ID { get; set; } public Massnahmenart? NameMaßnahmenart { get; set; } }

public class Massnahmenart { public int ID { get; set; } public string? Name { get; set; } }

public class Kontaktpersonen { public int ID { get; set; } public FirmenadressenDaten? Firmenadressen { get; set; } }

public class Kontaktanschriften { public int ID { get; set; } public AnredeType? Anrede { get; set; } public Kontaktanschriften? Firmenadresse { get; set; } }

public class KlassenManagement { public int ID { get; set; } }

public class FirmenadressenDaten { public int ID { get; set; } public int AdressenstammID { get; set; } public string? Name { get; set; } public List<Firmenanschrift> Firmenanschrifts { get; set; } = []; }

public class Firmenanschrift { public int ID { get; set; } public string? Name1 { get; set; } public string? Name2 { get; set; } public string? OrganisationKurz { get; set; } public string? PLZ { get; set; } public string? Ort { get; set; } }

/// <summary>A staff member: Anrede and NamensZusatz carry the last and first name that the page shows.</summary>
public class MitarbeiterDaten
{
    public int ID { get; set; }
    public int? AdressenstammID { get; set; }
    public string? KürzelKomputed { get; set; }
    public string? Anrede { get; set; }
    public string? NamensZusatz { get; set; }
    public string? PersID { get; set; }
    public Dienstanschriften? Dienstanschriften { get; set; }
}

public class Dienstanschriften { public int ID { get; set; } public List<Telekommunikation> Telekommunikationencoll { get; set; } = []; }

/// <summary>A number of a service address: type 99 the phone, 97 the mail address.</summary>
public class Telekommunikation { public int ID { get; set; } public int SystemTelekomTypID { get; set; } public string? Telcomnummer { get; set; } }

/// <summary>The sets, built from one read of the database.</summary>
public class ParticipantSets
{
    public List<Einstellungen> Einstellungen { get; } = [];
    public List<PersonenAbschnitte> Abschnitte { get; } = [];
    public List<PersonenAbschnitteTeilnehmerverlauf> Stufen { get; } = [];
    public List<PersonenAbschnitteMitglied> Mitglieder { get; } = [];
    public List<PersonenStammsDebitorAnschriften> Debitoren { get; } = [];
    public List<PersonenAbschnitteAnschriften> Anschriften { get; } = [];
    public List<AuftraegeDaten> Auftraege { get; } = [];
    public List<MitarbeiterDaten> Mitarbeiter { get; } = [];

    public ParticipantSets(QlDataContext db)
    {
        Einstellungen.AddRange(db.Config.Where(c => c.MandantID == null && c.UserID == null).AsEnumerable()
            .Select(c => new Einstellungen { ID = c.ID, Sektion = c.Name.Split('|')[0], Eintrag = c.Name.Split('|').Last(), Wert = c.Value }));
        var users = db.User.Where(u => u.Person != null).Select(u => new { u.Person!.ID, u.Kürzel }).AsEnumerable().ToLookup(u => u.ID, u => u.Kürzel);
        var staff = db.Set<Data.Mitarbeiter>().Include(m => m.Adressen).AsEnumerable().ToDictionary(m => m.ID, m =>
        {
            var address = m.Adressen.Where(a => !a.TechDaten.Geloescht).OrderByDescending(a => a.IstHauptanschrift).FirstOrDefault();
            return new MitarbeiterDaten
            {
                ID = m.ID, AdressenstammID = m.ID, KürzelKomputed = users[m.ID].FirstOrDefault(), Anrede = m.Name?.Nachname, NamensZusatz = m.Name?.Vorname, PersID = m.ID.ToString(),
                Dienstanschriften = address is null ? null : new Dienstanschriften
                {
                    ID = address.ID,
                    Telekommunikationencoll = [new() { ID = 99, SystemTelekomTypID = 99, Telcomnummer = address.Kommunikation?.Telefon1 }, new() { ID = 97, SystemTelekomTypID = 97, Telcomnummer = address.Kommunikation?.EMail1 }]
                }
            };
        });
        Mitarbeiter.AddRange(staff.Values);
        var firms = db.Set<Data.FirmenBase>().Include(f => f.Adressen).AsEnumerable().ToDictionary(f => f.ID, f => new FirmenadressenDaten
        {
            ID = f.ID, AdressenstammID = f.ID, Name = f.Anzeigename,
            Firmenanschrifts = [.. f.Adressen.Where(a => !a.TechDaten.Geloescht).Select(a => new Firmenanschrift
                { ID = a.ID, Name1 = a.Firmenname?.Name1, Name2 = a.Firmenname?.Name2, OrganisationKurz = a.Anzeigename, PLZ = a.Anschrift?.Plz, Ort = a.Anschrift?.Ort })]
        });
        var orders = db.Auftraege.Include(a => a.EmawDaten).Include(a => a.Typ).Include(a => a.Standort).AsEnumerable().ToDictionary(a => a.ID, a => new Abschnitt
        {
            ID = a.ID, AuftragsID = a.ID, SeitTag = a.Zeitraum?.Von, BisTag = a.Zeitraum?.Bis,
            TAAufgehobenTag = a.TechDaten?.Geloescht == true ? a.TechDaten.GeloeschtDatum ?? DateTime.MinValue : null,
            EmawGesperrt = a.EmawDaten is null ? null : a.EmawDaten.EmawAktiv ? 0 : 1,
            Auftrag = Commission(a, null, null)
        });
        var registrations = db.Teilnahmeverlauf.Include(t => t.Teilnehmer).ThenInclude(p => p.Adressen).Include(t => t.Qualifizierungsstufen).AsEnumerable().ToArray();
        var debtors = db.Set<Data.AuftraegeDebitoren>().Include(d => d.Debitor).ThenInclude(k => k!.Adressen).AsEnumerable().ToDictionary(d => d.ID);
        var sections = new Dictionary<int, PersonenStammsDE>();
        foreach (var tv in registrations)
        {
            var person = tv.Teilnehmer;
            var order = tv.AuftragID is int o ? orders.GetValueOrDefault(o) : null;
            var course = new Teilnehmerverlauf
            {
                ID = tv.ID, AbschnittID = tv.AuftragID ?? 0, RealerZeitraumVon = tv.Zeitraum?.Von, RealerZeitraumBis = tv.Zeitraum?.Bis, Abschnitt = order,
                Entlassungsplanungen = [.. registrations.Where(f => f.FolgeVonID == tv.ID).Select(f => new Entlassungsplanung { ID = f.ID, ZuweisungsabschnittID = f.AuftragID ?? 0 })]
            };
            var section = new PersonenAbschnitte
            {
                ID = tv.ID, AbschnittID = tv.AuftragID ?? 0, TnId = tv.TeilnehmerID ?? 0, TeilnehmerID = tv.TeilnehmerID ?? 0, PersonenStammID = tv.TeilnehmerID,
                AuftragsID = tv.AuftragID, FirmenadressenID = tv.FirmaID, KontaktpersonenID = tv.BetreuungKontaktAnsprechpartnerID,
                Anrede = string.IsNullOrEmpty(person?.Name?.Anrede) ? null : tv.ID,
                AnredeType = string.IsNullOrEmpty(person?.Name?.Anrede) ? null : new AnredeType { ID = tv.ID, Name = person.Name.Anrede, NameKurz = person.Name.Anrede },
                emaw_aktiv = tv.EmawAktiv ? 1 : 0, Bezeichnung = order?.Auftrag?.Ueberschrift, Nachname = person?.Name?.Nachname, Vorname = person?.Name?.Vorname,
                Beginn = tv.Zeitraum?.Von, TASeitTag = tv.Zeitraum?.Von, TAEnde = tv.Zeitraum?.Bis, TAInkAbschnittBis = tv.Zeitraum?.Bis,
                TAAufgehobenTag = tv.TechDaten?.Geloescht == true ? tv.TechDaten.GeloeschtDatum ?? DateTime.MinValue : null,
                Teilnehmer = new TeilnehmerDaten { ID = tv.ID, Status = tv.Status, TeilnehmersTypID = person is Data.Teilnehmer ? 1 : 0, Teilnehmerende = tv.Zeitraum?.Bis },
                Teilnehmerverlauf = course, Abschnitt = order,
                Mitarbeiter = tv.BetreuerID is int b ? staff.GetValueOrDefault(b) : null,
                Firmenadressen = tv.FirmaID is int f ? firms.GetValueOrDefault(f) : null
            };
            var debtor = tv.DebitorID is int d ? debtors.GetValueOrDefault(d) : null;
            var stammdaten = sections[tv.ID] = new PersonenStammsDE { ID = tv.ID, PersonenAbschnitts = section };
            if (debtor is not null)
            {
                var entry = new PersonenStammsDebitorAnschriften { ID = debtor.ID, PersonenStammsID = section.TeilnehmerID, Abschnitte = order };
                stammdaten.DebitorAnschriftens.Add(entry);
                Debitoren.Add(entry);
                // the cost bearer's addresses belong to the participation
                Anschriften.AddRange(debtor.Debitor?.Adressen.Where(a => !a.TechDaten.Geloescht).Select(a => Address(a, section, tv.ID, debtor.Debitor.Anzeigename)) ?? []);
            }
            section.Auftrag = Commission(tv.Auftrag, tv, stammdaten);
            if (tv.Auftrag is not null)
                Auftraege.Add(section.Auftrag);
            Abschnitte.Add(section);
            Stufen.AddRange(tv.Qualifizierungsstufen.Select(s => new PersonenAbschnitteTeilnehmerverlauf
            {
                ID = s.ID, Status = s.Status, AuftragsID = tv.AuftragID, Teilnehmerende = s.RealerZeitraum?.Bis, RealerZeitraumVon = s.RealerZeitraum?.Von,
                Teilnehmerverläufe = course, PersonenAbschnitts = section
            }));
        }
        // a person's own addresses, with the person's first section
        foreach (var first in registrations.Where(t => t.Teilnehmer is not null).GroupBy(t => t.TeilnehmerID).Select(g => g.First()))
            Anschriften.AddRange(first.Teilnehmer.Adressen.Where(a => !a.TechDaten.Geloescht).Select(a => Address(a, sections[first.ID].PersonenAbschnitts!, null, null)));
        foreach (var m in db.Set<Data.Mitgliedschaften>().AsEnumerable())
            Mitglieder.AddRange(registrations.Where(t => t.TeilnehmerID == m.MitgliedPersonID).Select(t => new PersonenAbschnitteMitglied
                { ID = m.ID, StammFirmenadressenID = m.MitgliedPersonID ?? 0, FirmenadressenID = m.MandantKontaktID, PersonenStammsDE = sections[t.ID] }));

        AuftraegeDaten? Commission(Data.Auftraege? a, Data.Teilnahmeverlauf? tv, PersonenStammsDE? stammdaten) => a is null ? null : new AuftraegeDaten
        {
            ID = a.ID, TeilnehmerNe = tv?.ID ?? 0, MaßnahmenID = a.TypID, Maßnahmenummer = a.AuftragsNrIntern, Ueberschrift = a.Anzeigename,
            AbBeginnDatum = a.Zeitraum?.Von, BisZuDatum = a.Zeitraum?.Bis,
            MitarbeiterID = tv?.BetreuerID ?? 0, Mitarbeiter = tv?.BetreuerID is int b ? staff.GetValueOrDefault(b) : null, PersonenStammsQDE = stammdaten,
            Massnahmen = a.Typ is null ? null : new Massnahmen { ID = a.Typ.ID, NameMaßnahmenart = new Massnahmenart { ID = a.Typ.ID, Name = a.Typ.Bezeichnung } },
            Firmenadressen = a.Standort is null ? null : firms.GetValueOrDefault(a.Standort.FirmaId)
        };
    }

    private static PersonenAbschnitteAnschriften Address(Data.AdressenBase a, PersonenAbschnitte section, int? tv, string? organisation) => new()
    {
        ID = a.ID, TeilnehmerverläufeID = tv, OrganisationFunktionSALUT = organisation, PLZ = a.Anschrift?.Plz, Ort = a.Anschrift?.Ort,
        Telefon = a.Kommunikation?.Telefon1, Fax = a.Kommunikation?.Telefax, Mobil = a.Kommunikation?.Mobil1, Mail = a.Kommunikation?.EMail1,
        Adressmerkmale = new Adressmerkmale { ID = a.ID, Name = a.Anzeigename }, PersonenAbschnitte = section
    };
}

/// <summary>One set: the query options of the request, applied to the set built from the database.</summary>
public abstract class ParticipantSetController<T>(QlDataContext db, Func<ParticipantSets, List<T>> set) : ODataController
{
    [EnableQuery(MaxExpansionDepth = 0, MaxNodeCount = 10000)]
    public IQueryable<T> Get() => set(new ParticipantSets(db)).AsQueryable();
}

public class EinstellungensController(QlDataContext db) : ParticipantSetController<Einstellungen>(db, s => s.Einstellungen);
public class PersonenAbschnittsSetController(QlDataContext db) : ParticipantSetController<PersonenAbschnitte>(db, s => s.Abschnitte);
public class PersonenAbschnitteTeilnehmerverlaufsetsController(QlDataContext db) : ParticipantSetController<PersonenAbschnitteTeilnehmerverlauf>(db, s => s.Stufen);
public class PersonenAbschnittsTeilnehmerverlaufsetsController(QlDataContext db) : ParticipantSetController<PersonenAbschnitteTeilnehmerverlauf>(db, s => s.Stufen);
public class PersonenAbschnittsMitgliedsetsController(QlDataContext db) : ParticipantSetController<PersonenAbschnitteMitglied>(db, s => s.Mitglieder);
public class PersonenStammsDebitorAnschriftensController(QlDataContext db) : ParticipantSetController<PersonenStammsDebitorAnschriften>(db, s => s.Debitoren);
public class PersonenAbschnitteAnschriftenSetController(QlDataContext db) : ParticipantSetController<PersonenAbschnitteAnschriften>(db, s => s.Anschriften);
public class AuftraegesSetController(QlDataContext db) : ParticipantSetController<AuftraegeDaten>(db, s => s.Auftraege);
public class MitarbeitersSetController(QlDataContext db) : ParticipantSetController<MitarbeiterDaten>(db, s => s.Mitarbeiter);
