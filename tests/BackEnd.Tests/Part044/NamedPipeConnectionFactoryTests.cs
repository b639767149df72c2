using System.IO.Pipes;
using Priletra.Service;
using BackEnd.Tests.Part032;

namespace BackEnd.Tests.Part044;

[Collection(nameof(CommunicationService))]
public class NamedPipeConnectionFactoryTests
{
    /// <summary>
    /// The HTTP handler asks the factory again for a connection once the previous one is gone.
    /// </summary>
    [Fact]
    public async Task ConnectsAgainAfterThePreviousConnectionWasClosed()
    {
        using var Factory = new NamedPipeConnectionFactory();
        var Erste = await Factory.ConnectAsync(null!);
        await Erste.DisposeAsync();

        await using var Zweite = await Factory.ConnectAsync(null!);
        Assert.True(((NamedPipeClientStream)Zweite).IsConnected);
    }
}
