/*
 * Drives the token registry through the service client. A token registered by one origin is read,
 * updated, listed and unregistered, seen from another origin under one Windows user SID. A second
 * test shows that an update without an id fails, and that a token already expired when registered
 * can't be read or listed.
 */
using Google.Protobuf.WellKnownTypes;
using Priletra.Service;
using Priletra.Service.Model;
using BackEnd.Tests.Part032;
using static BackEnd.Tests.Part032.CommunicationService;

namespace BackEnd.Tests.Part044;

/// <summary>
/// Sharing the CommunicationService collection keeps these tests from running in parallel with the
/// other tests in it.
/// </summary>
[Collection(nameof(CommunicationService))]
public class TokenRegistryTests
{
    /// <summary>
    /// The two origins get distinct process ids; a token id starts with the registering origin's
    /// pid and a colon.
    /// </summary>
    private const int LifePid = 944001, TextPid = 944002;

    private static TokenInfoRequest Anfrage(RequestOrigin Origin, TokenInfo Token) => new() { Origin = Origin, Token = Token };

    [Fact]
    public async Task TokenRegistryRoundTrip()
    {
        using var Com = new ServiceCom();
        // A SID unique to this run keeps the listings from seeing tokens left by other tests.
        var Sid = "S-1-5-21-" + Guid.NewGuid();
        var Life = Herkunft("Priletra.life", LifePid);
        var Text = Herkunft("Priletra.text", TextPid);
        var Gueltig = Timestamp.FromDateTime(DateTime.UtcNow.AddHours(1));

        var Registriert = await Com.Client.RegisterTokenAsync(Anfrage(Life, new TokenInfo { Origin = Life, Name = "db1", Token = "access-1", ValidTo = Gueltig, WindowsUserSID = Sid }));
        Assert.True(Registriert.Success);
        Assert.StartsWith(LifePid + ":", Registriert.TokenId);

        var Gelesen = await Com.Client.RequestTokenAsync(new TokenRequest { Origin = Text, TokenId = Registriert.TokenId });
        Assert.True(Gelesen.Success);
        Assert.Equal("access-1", Gelesen.Token.Token);

        var Aktualisiert = await Com.Client.UpdateTokenAsync(Anfrage(Life, new TokenInfo { Id = Registriert.TokenId, Name = "db1", Token = "access-2", ValidTo = Gueltig, WindowsUserSID = Sid }));
        Assert.True(Aktualisiert.Success);
        Gelesen = await Com.Client.RequestTokenAsync(new TokenRequest { Origin = Text, TokenId = Registriert.TokenId });
        Assert.Equal("access-2", Gelesen.Token.Token);
        // The token still reports Life as its origin, even though the update's TokenInfo names no
        // origin.
        Assert.Equal(Life, Gelesen.Token.Origin);

        // When the owning origin lists tokens, the token appears only with IncludeOwn. Another
        // origin sees it without IncludeOwn, and a different SID sees nothing.
        Assert.Single((await Com.Client.RequestTokensAsync(new TokenListRequest { Origin = Life, IncludeOwn = true, WindowsUserSID = Sid })).Tokens);
        Assert.Empty((await Com.Client.RequestTokensAsync(new TokenListRequest { Origin = Life, IncludeOwn = false, WindowsUserSID = Sid })).Tokens);
        Assert.Single((await Com.Client.RequestTokensAsync(new TokenListRequest { Origin = Text, IncludeOwn = false, WindowsUserSID = Sid })).Tokens);
        Assert.Empty((await Com.Client.RequestTokensAsync(new TokenListRequest { Origin = Text, IncludeOwn = true, WindowsUserSID = Sid + "-other" })).Tokens);

        var Abgemeldet = await Com.Client.UnregisterTokenAsync(Anfrage(Life, new TokenInfo { Id = Registriert.TokenId, WindowsUserSID = Sid }));
        // Unregistering returns the same id, and after it a read fails and returns no token.
        Assert.Equal(Registriert.TokenId, Abgemeldet.TokenId);
        Gelesen = await Com.Client.RequestTokenAsync(new TokenRequest { Origin = Text, TokenId = Registriert.TokenId });
        Assert.False(Gelesen.Success);
        Assert.Null(Gelesen.Token);
    }

    [Fact]
    public async Task UpdateWithoutIdFailsAndExpiredTokenIsGone()
    {
        using var Com = new ServiceCom();
        var Sid = "S-1-5-21-" + Guid.NewGuid();
        var Life = Herkunft("Priletra.life", LifePid);

        var Ohne = await Com.Client.UpdateTokenAsync(Anfrage(Life, new TokenInfo { Token = "x", ValidTo = Timestamp.FromDateTime(DateTime.UtcNow.AddHours(1)), WindowsUserSID = Sid }));
        Assert.False(Ohne.Success);

        // ValidTo lies a minute in the past, so the token is expired from the start.
        var Abgelaufen = await Com.Client.RegisterTokenAsync(Anfrage(Life, new TokenInfo { Origin = Life, Token = "old", ValidTo = Timestamp.FromDateTime(DateTime.UtcNow.AddMinutes(-1)), WindowsUserSID = Sid }));
        Assert.False((await Com.Client.RequestTokenAsync(new TokenRequest { Origin = Life, TokenId = Abgelaufen.TokenId })).Success);
        Assert.Empty((await Com.Client.RequestTokensAsync(new TokenListRequest { Origin = Life, IncludeOwn = true, WindowsUserSID = Sid })).Tokens);
    }
}
