using System.Reflection;
using System.Runtime.CompilerServices;
using Priletra.life;
using Priletra.life.Content.Orga;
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

    [Fact]
    public void Saving_a_text_module_keeps_its_stored_audit_times()
    {
        // an offset other than this machine's, as a text module stored from another time zone has
        var offset = TimeSpan.FromHours(TimeZoneInfo.Local.BaseUtcOffset < TimeSpan.FromHours(3) ? 5 : -5);
        var created = new DateTimeOffset(2026, 3, 2, 9, 30, 0, offset);
        var stored = new Raldero.connect.core.Clients.Textbausteine
        {
            Titel = "Gruß", Text = "Hallo", TechDaten = new() { ErstelltDatum = created, ErstelltUser = "TST", GeaendertDatum = created.AddDays(1), GeaendertUser = "TST" }
        };
        // the view model's own constructor and 004's base need WPF, so it is made with its MVVM base's constructor
        var textbaustein = (TextbausteinViewModel)RuntimeHelpers.GetUninitializedObject(typeof(TextbausteinViewModel));
        typeof(DevExpress.Mvvm.ViewModelBase).GetConstructor(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)!.Invoke(textbaustein, null);
        textbaustein.ReadValues(stored);

        // as WriteValues does after its text fields, whose HTML converter needs WPF
        textbaustein.WriteTechDaten(stored.TechDaten, textbaustein.TechDaten);

        Assert.Equal((created, created.AddDays(1)), (stored.TechDaten.ErstelltDatum, stored.TechDaten.GeaendertDatum.Value));
    }
}
