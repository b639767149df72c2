/*
 * Exercises the connector end to end against the process the shared fixture starts: login, groups,
 * receivers, a mailing, its report, and receiver deletion. Each test gets a client through
 * LoginAsync, and groups send the token of the client that made them. Refreshing the connector's
 * token therefore breaks a group only until its client fetches the new token. All tests share one
 * collection because the API URL is static.
 */
using System.Net;
using Priletra.cleverReach.Model;
using static BackEnd.Tests.Part046.CleverReachServiceFixture;

namespace BackEnd.Tests.Part046;

[Collection("CleverReach")]
public class CleverReachTests
{
    /// <summary>
    /// The connector must be logged in before GetClientAsync, since without a token that call
    /// throws. Passing in a connector lets a test refresh its token later.
    /// </summary>
    private static async Task<Client> LoginAsync(Connector connector = null)
    {
        connector ??= new Connector();
        await connector.LoginAsync(AccountId, Login, Password);
        return await connector.GetClientAsync();
    }

    [Fact]
    public async Task Syncs_receivers_of_a_group_and_reads_the_report()
    {
        var client = await LoginAsync();
        Assert.Equal(AccountId, client.id);
        var group = await client.AddGroupAsync("Newsletter");
        Assert.Contains(await client.GetGroupListAsync(), g => g.id == group.id && g.name == "Newsletter");

        var activated = new DateTime(2025, 3, 1, 8, 30, 0);
        // The first address has spaces and capitals, and the listing below expects it trimmed and
        // lower-cased. Only that receiver gets an activation time.
        var added = (await group.AddReceiverRangeAsync(new[]
        {
            Receiver.Create(" Anna@Example.org ", "Priletra.life", activated: activated),
            Receiver.Create("bert@example.org", "Priletra.life"),
        })).ToArray();
        Assert.Equal(new[] { "insert", "insert" }, added.Select(a => a.Status));
        var list = (await group.GetReceiverListAsync()).ToArray();
        Assert.Equal(new[] { "anna@example.org", "bert@example.org" }, list.Select(r => r.email));
        Assert.Equal(activated, list[0].activated);
        Assert.Null(list[1].activated);

        await client.AddMailingAsync("März", "Priletra", "info@example.org", "Neuigkeiten", "<p>Hallo</p>", null, new[] { group.id });
        // The group holds two receivers but only one is activated, so the report is expected to
        // count 1 and list only that address as sent.
        var report = Assert.Single(await client.GetReportListAsync(50, groupID: group.id));
        Assert.Equal(1, report.reciver_count);
        Assert.Equal("anna@example.org", Assert.Single(await report.GetReceiversAsync(ReportReceiverState.sent, 50)).email);

        await group.DeleteRangeReceiverAsync(new[] { added[1].ID.Value });
        Assert.Equal("anna@example.org", Assert.Single(await group.GetReceiverListAsync()).email);
    }

    [Fact]
    public async Task Calls_without_a_token_fail_before_any_request()
    {
        var ex = await Assert.ThrowsAsync<Exception>(() => new Connector().GetClientAsync());
        Assert.Equal("No Token", ex.Message);
    }

    [Theory]
    [InlineData("falsch", 1, HttpStatusCode.Unauthorized)]
    [InlineData(Password, 1, HttpStatusCode.NotFound)]
    public async Task Error_answers_throw(string password, int groupId, HttpStatusCode status)
    {
        var connector = new Connector();
        var ex = await Assert.ThrowsAsync<HttpRequestException>(async () =>
        {
            await connector.LoginAsync(AccountId, Login, password);
            await (await connector.GetClientAsync()).GetGroupByIDAsync(groupId);
        });
        Assert.Equal(status, ex.StatusCode);
    }

    [Fact]
    public async Task Refresh_replaces_the_token_and_the_client_fetches_a_new_one()
    {
        var connector = new Connector();
        var client = await LoginAsync(connector);
        var group = await client.AddGroupAsync("Alt");
        await connector.RefreshTokenAsync();

        // The group still sends the client's old token, which the service now refuses.
        var ex = await Assert.ThrowsAsync<HttpRequestException>(() => group.GetReceiverListAsync());
        Assert.Equal(HttpStatusCode.Unauthorized, ex.StatusCode);
        // After the refresh, the next client call fetches the new token, and the same group object
        // then succeeds, because it sends its client's current token.
        Assert.Contains(await client.GetGroupListAsync(), g => g.id == group.id);
        Assert.Empty(await group.GetReceiverListAsync());
        Assert.Equal(AccountId, (await connector.GetClientAsync()).id);
    }

    [Fact]
    public async Task Added_receivers_get_an_id_only_when_accepted()
    {
        var group = await (await LoginAsync()).AddGroupAsync("Import");
        var first = Assert.Single(await group.AddReceiverRangeAsync(new[] { Receiver.Create("carl@example.org") }));
        var range = new[] { Receiver.Create("kein-at-zeichen"), Receiver.Create("CARL@example.org ") };

        // The first entry has no @ and is rejected. The second differs from the existing receiver
        // only in case and a trailing space, so it counts as an update and gets that receiver's ID
        // written back into the passed object.
        var results = (await group.AddReceiverRangeAsync(range)).ToArray();

        Assert.Equal(new[] { "invalid email", "update" }, results.Select(r => r.Status));
        Assert.Null(range[0].id);
        Assert.Same(range[0], results[0].Receiver);
        Assert.Equal(first.ID, range[1].id);
    }

    [Theory]
    [InlineData(GroupSort.CreatedASC, false)]
    [InlineData(GroupSort.CreatedDESC, true)]
    [InlineData(GroupSort.ChangedASC, false)]
    [InlineData(GroupSort.ChangedDESC, true)]
    public async Task Group_list_comes_in_the_asked_order(GroupSort sort, bool descending)
    {
        var client = await LoginAsync();
        await client.AddGroupAsync("A");
        await client.AddGroupAsync("B");

        var groups = (await client.GetGroupListAsync(sort)).ToArray();

        // Choosing the key relies on both Created values ordering before the Changed values in
        // GroupSort. Ties are broken by id in the same direction.
        Func<Group, DateTime?> key = sort <= GroupSort.CreatedDESC ? g => g.stamp : g => g.last_changed;
        var expected = descending ? groups.OrderByDescending(key).ThenByDescending(g => g.id) : groups.OrderBy(key).ThenBy(g => g.id);
        Assert.Equal(expected.Select(g => g.id), groups.Select(g => g.id));
    }
}
