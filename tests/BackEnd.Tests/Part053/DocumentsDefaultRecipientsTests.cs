/*
 * Seeds a client, a cost-bearer contact with three addresses, a guardian contact, a participant
 * with one live and one deleted address, a contract that has the cost bearer as debtor, and a
 * participation that points at that debtor row. It also seeds participant infos whose SorgerechtID
 * names the guardian. Seeding runs in one context and the load in a second context on the same
 * connection, so DefaultRecipients reads saved rows rather than tracked objects. The test then
 * checks the order, source group, name and chosen address of every recipient, and the ids the
 * entries refer to.
 */
using Priletra.life.Documents;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Tokens;
using BackEnd.Tests.Part050;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The document creator's recipients page: a letter for a participation offers the participant's
/// own addresses (deleted ones left out), the cost bearer of the participation, the guardian of
/// the participant and the client, each under its source. The view model needs WPF, so its
/// recipient step (PrepareDefaultRecipientsAsync) is taken with the reference's values.
/// </summary>
public class DocumentsDefaultRecipientsTests
{
    /// <summary>
    /// Builds a company address whose display name and Ort are both the given place; it is a main
    /// address unless Haupt is false and is deleted only when Geloescht is set.
    /// </summary>
    private static FirmenAdressen Firmenadresse(string Ort, bool Haupt = true, bool Geloescht = false) =>
        new() { Anzeigename = Ort, IstHauptanschrift = Haupt, Anschrift = new AdressenType { Plz = "24103", Ort = Ort }, TechDaten = new TechDatenType { Geloescht = Geloescht } };

    [Fact]
    public async Task A_letter_for_a_participant_with_a_cost_bearer_and_a_guardian_offers_those_recipients()
    {
        // Both contexts are opened on this one connection, so the rows the seed context saves are
        // visible to the context that loads.
        using var connection = QlDataContextTests.OpenDatabase();
        int tnv, auftragId, mandantId, jobcenterId, jugendamtId;
        using (var seed = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "ABC" })
        {
            var mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" };
            mandant.Adressen.Add(Firmenadresse("Hamburg"));
            var jobcenter = new Kontakte { Anzeigename = "Jobcenter Kiel", Mandant = mandant };
            // the correspondence address is the one a letter goes to, the deleted one never
            jobcenter.Adressen.AddRange([Firmenadresse("Kiel Hauptsitz"), new FirmenAdressen { Anzeigename = "Kiel Postfach", IstKorrespondenzanschrift = true, Anschrift = new AdressenType { Plz = "24100", Ort = "Kiel" }, TechDaten = new TechDatenType() },
                Firmenadresse("Kiel alt", Haupt: false, Geloescht: true)]);
            var jugendamt = new Kontakte { Anzeigename = "Jugendamt Kiel", Mandant = mandant };
            jugendamt.Adressen.Add(Firmenadresse("Kiel Rathaus"));
            var tn = new Teilnehmer { Mandant = mandant, Name = new NameType { Vorname = "Anna", Nachname = "Berg" } };
            tn.Adressen = [new PersonenAdressen { Anzeigename = "Wohnung", IstHauptanschrift = true, Anschrift = new AdressenType { Plz = "24105", Ort = "Kiel" }, TechDaten = new TechDatenType() },
                new PersonenAdressen { Anzeigename = "Alte Wohnung", Anschrift = new AdressenType { Plz = "24106", Ort = "Kiel" }, TechDaten = new TechDatenType { Geloescht = true } }];
            var auftrag = new Auftraege { Anzeigename = "BvB 2026", Leistungstitel = "BvB", Eigenschaften = "", GesetzlicheGrundlage = "", Leistungsbeschreibung = "", AuftragsNrIntern = "", AuftragsNrDebitor = "", Mandant = mandant };
            var debitor = new AuftraegeDebitoren { Auftrag = auftrag, Debitor = jobcenter, TechDaten = new TechDatenType() };
            seed.AddRange(mandant, jobcenter, jugendamt, tn, auftrag, debitor);
            seed.SaveChanges();
            // Created after the first SaveChanges because it needs the participant, contract and
            // debtor ids, which exist only once those rows are saved.
            var teilnahme = new Teilnahmeverlauf { TeilnehmerID = tn.ID, AuftragID = auftrag.ID, DebitorID = debitor.ID, Eigenschaften = "", Bemerkungen = "", Zeitraum = new(null, null), FoerderZeitraum = new(null, null) };
            // SorgerechtID takes the guardian contact's id, which is likewise known only after the
            // first save.
            seed.AddRange(teilnahme, new TeilnehmerInfos { TeilnehmerID = tn.ID, SorgerechtID = jugendamt.ID });
            seed.SaveChanges();
            (tnv, auftragId, mandantId, jobcenterId, jugendamtId) = (teilnahme.ID, auftrag.ID, mandant.ID, jobcenter.ID, jugendamt.ID);
        }

        using var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection));
        // Only the participation, contract and client ids are passed; the other three are null.
        // Traced: "Alte Wohnung" is deleted and left out. The cost bearer, found through the
        // participation's debtor row, gets "Kiel Postfach" over the main address "Kiel Hauptsitz".
        // The contract's debtors list that contact again under its own address name.
        var recipients = await new DefaultRecipients(db).LoadAsync(tnv, null, null, auftragId, null, mandantId);

        Assert.Equal(
            [("Stammdaten", "Wohnung", "Wohnung"), ("Herkunft: Maßnahme / Auftrag", "Kostenträger", "Kiel Postfach"),
             ("Herkunft: Weitere Informationen", "Sorgerecht", "Kiel Rathaus"), ("Herkunft: Debitoren / Bedarfsträger", "Kiel Postfach", "Kiel Postfach"),
             ("Herkunft: Mandant", "Hamburg", "Hamburg")],
            recipients.Select(x => (x.SourceGroup, x.Name, x.Address.Anzeigename)));
        // The cost-bearer entry refers to the contact itself, not to the debtor row, and is typed
        // as a contact reference.
        Assert.Equal((jobcenterId, ReferenceType.Kontakt), (recipients[1].PrimaryId, recipients[1].RecipientReferenceType));
        // The guardian entry carries the id of the contact that SorgerechtID named.
        Assert.Equal(jugendamtId, recipients[2].PrimaryId);
    }
}
