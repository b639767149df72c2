using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Text module tokens for a participant: the groups token asks the program (TokenManager) for the
/// participation's groups, as the main window wires the tokenizer.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class ContentOrgaTextbausteinTests
{
    [Fact]
    public void The_groups_token_of_a_participant_in_no_group_is_filled_empty()
    {
        using var database = new ConnectionManagerSqlite();
        var teilnahme = new Teilnahmeverlauf
        {
            Teilnehmer = new Teilnehmer { Mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" }, Name = new NameType { Vorname = "Anna", Nachname = "Berg" } },
            Eigenschaften = "", Bemerkungen = "", Zeitraum = new(new DateTime(2026, 1, 1), null), FoerderZeitraum = new(null, null)
        };
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            db.Add(teilnahme);
            db.SaveChanges();
        }
        Tokenizer.RequestTokenData = TokenManager.TokenDataRequested;

        var gruppen = new TeilnahmeToken(new Tokenizer(PersonId: teilnahme.Teilnehmer.ID, TeilnahmeId: teilnahme.ID), teilnahme).Gruppen;

        Assert.Empty(gruppen);
    }
}
