using Priletra.life;
using Priletra.life.Content.Auftrag.Agh;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// AGH billing: "Tn neu berechnen" (AghAbrechnungViewModel.UpdateTn, whose entries need WPF) and
/// the check read a placement's month from its attendance list and measure data through
/// AghAbrechnungHelper.ReadTnWerte; "Tn zur Abrechnung hinzufügen" adds the chosen placements
/// through AghAbrechnungHelper.AddTns. A participant's entry (AghAbrechnungenTnViewModel, whose
/// constructor needs WPF brushes, so it is made with its MVVM base's constructor) is saved through
/// its WriteValues.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class AghAbrechnungTests
{
    static Anwesenheitsschluessel Schlüssel(int ID, string Symbol, bool Urlaub = false, bool Krank = false, bool Unentschuldigt = false) => new()
    {
        ID = ID, Symbol = Symbol, Bezeichnung = Symbol, IstFkUrlaub = Urlaub, IstFkKrank = Krank, IstFkUnentschuldigt = Unentschuldigt,
        FarbeHintergrund = "", FarbeVordergrund = "", emawName = "", emawNamePlanung = "", Eigenschaften = ""
    };

    static AnwesenheitTn Tag(int Tag, int Schlüssel, int? Minuten = null, int Herkunft = 0) => new()
    {
        TeilnahmeverlaufID = 1, Datum = new DateTime(2026, 3, Tag), Herkunft = Herkunft, AnwesenheitsschluesselID = Schlüssel, AwMinuten = Minuten, LetzteAenderung = DateTime.Now
    };

    [Fact]
    public void A_participant_is_recalculated_from_a_months_attendance()
    {
        using var database = new ConnectionManagerSqlite();
        // the acronym the login sets, written into what is saved
        CommonValueTypeBase.UserAcronym = "BH";
        using var db = ConnectionManager.NewDataContext();
        db.AddRange(
            new Teilnahmeverlauf { ID = 1, Zeitraum = new ZeitraumType(new DateTime(2026, 3, 9), null), FoerderZeitraum = new ZeitraumType(), TechDaten = new TechDatenType() },
            new TeilnehmerMaßnahmedaten { TeilnahmeverlaufID = 1, AghWochenstunden = 20, AghBetragMAE = 1.5m, AghFahrkosten = 30m },
            Schlüssel(1, "A"), Schlüssel(2, "U", Urlaub: true), Schlüssel(3, "K", Krank: true), Schlüssel(4, "UE", Unentschuldigt: true),
            // before the participation began: not counted
            Tag(2, 1, 240),
            // 5 hours recorded, then two days without minutes at a fifth of 20 weekly hours; a
            // second entry of a day counts the day once
            Tag(9, 1, 300), Tag(10, 1), Tag(10, 1, Herkunft: 1), Tag(11, 1),
            Tag(12, 2), Tag(13, 3), Tag(16, 4));
        db.SaveChanges();

        var w = AghAbrechnungHelper.ReadTnWerte(db, [1], 2026, 3)[1];

        Assert.Equal((new DateTime(2026, 3, 9), new DateTime(2026, 3, 31), 23), (w.Teilnahmezeitraum.Von!.Value, w.Teilnahmezeitraum.Bis!.Value, w.Kalendertage));
        Assert.Equal((3, 1, 1, 1, 6), (w.Anwesenheitstage, w.Urlaubstage, w.FehltageEntschuldigt, w.FehltageUnentschuldigt, w.Teilnahmetage));
        Assert.Equal((13d, 1.5m, 30m), (w.TnStundenMonatlich, w.MaE!.Value, w.Fahrkosten!.Value));
    }

    [Fact]
    public void Participants_added_from_the_menu_join_the_billing_once_with_their_period_within_its_month()
    {
        using var database = new ConnectionManagerSqlite();
        CommonValueTypeBase.UserAcronym = "BH";
        using var db = ConnectionManager.NewDataContext();
        Teilnahmeverlauf Tv(int ID, DateTime Von, DateTime? Bis) => new() { ID = ID, Zeitraum = new ZeitraumType(Von, Bis), FoerderZeitraum = new ZeitraumType(), TechDaten = new TechDatenType() };
        db.AddRange(Tv(1, new DateTime(2026, 2, 1), null), Tv(2, new DateTime(2026, 3, 9), new DateTime(2026, 3, 20)), Tv(3, new DateTime(2026, 1, 1), new DateTime(2026, 6, 30)));
        db.SaveChanges();
        var abrechnung = new AghAbrechnungen { Jahr = 2026, Monat = 3 };
        abrechnung.Teilnehmer.Add(new AghAbrechnungenTn { TeilnahmeverlaufID = 1, TechDaten = new TechDatenType() });
        abrechnung.Teilnehmer.Add(new AghAbrechnungenTn { LfdNr = 1, TeilnahmeverlaufID = 3, TechDaten = new TechDatenType { Geloescht = true } });
        // 1 is in the billing; 3 was removed from it; 0 is a chosen person without a placement
        var tvIds = new List<int> { 1, 2, 3, 0 };

        AghAbrechnungHelper.AddTns(db, abrechnung, new ZeitraumType(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31)), ref tvIds);

        Assert.Equal([2, 3], tvIds);
        Assert.Equal([(2, 9, 20), (3, 1, 31)], abrechnung.Teilnehmer.Skip(2).Select(t => (t.TeilnahmeverlaufID, t.Teilnahmezeitraum.Von!.Value.Day, t.Teilnahmezeitraum.Bis!.Value.Day)));
    }

    [Fact]
    public void A_payout_confirmation_date_entered_for_a_participant_is_saved()
    {
        var entry = FinanzenReisekostenTests.ViewModel<AghAbrechnungenTnViewModel>();
        entry.AuszahlungBestätigtAm = new DateTime(2026, 4, 2);
        var saved = new AghAbrechnungenTn { TechDaten = new TechDatenType() };

        entry.WriteValues(saved);

        Assert.Equal(new DateTime(2026, 4, 2), saved.AuszahlungBestätigtAm);
    }

    [Fact]
    public void A_billings_stored_total_is_kept_when_it_is_opened()
    {
        using var database = new ConnectionManagerSqlite();
        var auftrag = new Auftraege
        {
            Anzeigename = "AGH", Leistungstitel = "AGH", Eigenschaften = "{\"AghBillingProfiles\":[]}", GesetzlicheGrundlage = "", Leistungsbeschreibung = "", AuftragsNrIntern = "", AuftragsNrDebitor = "",
            Typ = new AuftraegeTypen { Bezeichnung = "AGH", Kuerzel = "AGH", Kurzname = "AGH", KürzelAnzeige = "AGH", Eigenschaften = "", KurznameStartLuV = "", KurznameVerlaufLuV = "", KurznameAbschlussLuV = "", Verfahrenszweig = "", GesetzlicheGrundlage = "" },
            Zeitraum = new ZeitraumType(), Controlling = new ControllingType(), TechDaten = new TechDatenType()
        };
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            db.Add(auftrag);
            db.SaveChanges();
        }

        // the total as entered differs from its parts, and the travel costs were left empty
        var stored = new AghAbrechnungen { AuftragID = auftrag.ID, SummeMAE = 60m, SummeMKP = 30m, SummeGesamt = 100m, Eigenschaften = "", TechDaten = new TechDatenType() };
        // its constructor needs WPF (004's busy indicator), so it is made with its MVVM base's constructor
        var billing = FinanzenReisekostenTests.ViewModel<AghAbrechnungViewModel>();
        billing.OriginalItem = stored;

        billing.ReadValues(stored);

        Assert.Equal(100m, billing.SummeGesamt);
    }
}
