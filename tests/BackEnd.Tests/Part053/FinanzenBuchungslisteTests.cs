using System.Reflection;
using Priletra.life;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Booking lists: BuchungslistenFactory.CalculateDo counts the participants of a factor's interval
/// into one entry (Sammeln) and compares it with the saved list (CheckPosten). The formulas'
/// environments read the logged-in client's reference number kinds through MainModule, and the
/// list's Refresh the WPF dispatcher, so the entries are built here as CalculateDo builds them
/// and the saved list is filled as SaveDo leaves it.
/// </summary>
public class FinanzenBuchungslisteTests
{
    static readonly DateTime Fällig = new(2026, 1, 31);

    // what CalculateDo makes of a participant of the factor's January
    static BuchungslistPosten Teilnehmer() => new() { kfID = 5, LeistungsartID = 2, Leistungsart = "Lehrgang", SH = "S", Debitor = 10001, Datum = Fällig, Anzahl = 1, Betrag = 250m, Bezeichnung = "Lehrgang Januar" };

    static List<BuchungslistPosten> Berechnen(int Teilnehmerzahl)
    {
        var posten = new List<BuchungslistPosten>();
        for (int i = 0; i < Teilnehmerzahl; i++)
            BuchungslistenFactory.Sammeln(posten, Teilnehmer());
        return posten;
    }

    static T Get<T>(object Target, string Field) => (T)Target.GetType().GetField(Field, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(Target)!;

    static List<BuchungslistPosten> Abgleichen(BuchungslistenFactory Factory, List<BuchungslistPosten> Berechnet)
    {
        var liste = Get<Buchungsliste>(Factory, "Liste");
        var toDelete = liste.FlatListe.ToList();
        var check = typeof(BuchungslistenFactory).GetMethod("CheckPosten", BindingFlags.NonPublic | BindingFlags.Instance)!;
        var result = Berechnet.SelectMany(p => (IEnumerable<BuchungslistPosten>)check.Invoke(Factory, [p, toDelete, null])!).ToList();
        // saved entries nothing matched would be cancelled
        return [.. result, .. toDelete];
    }

    [Fact]
    public void A_list_of_two_participants_recalculated_twice_without_changes_changes_nothing()
    {
        var factory = new BuchungslistenFactory(null!, 1);
        var liste = new Buchungsliste { Until = Fällig };
        typeof(BuchungslistenFactory).GetField("Liste", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(factory, liste);

        var erste = Berechnen(2);
        Assert.Equal([2m], erste.Select(y => y.Anzahl));
        // saved as SaveDo numbers and keeps it
        (erste[0].ID, erste[0].LfNr, erste[0].liste) = (1, 1, liste);
        Get<List<BuchungslistPosten>>(liste, "_Liste").Add(erste[0]);

        Assert.Empty(Abgleichen(factory, Berechnen(2)));
        Assert.Empty(Abgleichen(factory, Berechnen(2)));
        // one participant fewer corrects the saved entry in place
        var korrektur = Assert.Single(Abgleichen(factory, Berechnen(1)));
        Assert.Equal((1, true, 1m), (korrektur.ID, korrektur.IstKorrektur, korrektur.Anzahl));
    }
}
