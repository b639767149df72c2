using System.Text.Json;
using Priletra.Service;
using Priletra.Service.Model;
using Priletra.text.Managers;
using static BackEnd.Tests.Part032.CommunicationService;

namespace BackEnd.Tests.Part043;

/// <summary>
/// Priletra.text sends a text module to the window last in front (OperationManager.SendTextToWindow): the request,
/// addressed to that window's process, goes through 032 (started by the Part032 fixture). Picking the window and the
/// clipboard fallback need Windows.
/// </summary>
[Collection(nameof(Part032.CommunicationService))]
public class TextTransferTests
{
    private const int LifePid = 943001, TextPid = 943002, WordPid = 943003;

    [Fact]
    public async Task TextReachesThePriletraLifeOfTheWindowWithTheKeysItReads()
    {
        using ServiceCom Life = new(), Text = new();
        var LifeCall = await Abonnieren(Life, Herkunft("Priletra.life", LifePid));

        var Antwort = await Text.RequestCommandAsync(
            OperationManager.TextTransferRequest(Herkunft("Priletra.text", TextPid), "Mit freundlichen Grüßen", "<p>Mit <b>freundlichen</b> Grüßen</p>", LifePid));

        Assert.True(Antwort.Success);
        var Empfangen = await Naechstes(LifeCall);
        Assert.Equal(Commands.TextTransfer, Empfangen.Id);
        // as 053's ServiceComManager.HandleTextTransferCommand reads it
        using var Json = JsonDocument.Parse(Empfangen.CommandParameter);
        Assert.Equal("Mit freundlichen Grüßen", Json.RootElement.GetProperty("Text").GetString());
        Assert.Equal("<p>Mit <b>freundlichen</b> Grüßen</p>", Json.RootElement.GetProperty("TextFormatted").GetString());

        await LifeCall.RequestStream.CompleteAsync();
    }

    /// <summary>
    /// A window of a process that runs no Priletra program (Word, say): 032 answers unsuccessful, which sends
    /// Priletra.text to its clipboard paste.
    /// </summary>
    [Fact]
    public async Task TextForAWindowOfNoSubscriberIsAnsweredUnsuccessful()
    {
        using ServiceCom Life = new(), Text = new();
        var LifeCall = await Abonnieren(Life, Herkunft("Priletra.life", LifePid));

        var Antwort = await Text.RequestCommandAsync(
            OperationManager.TextTransferRequest(Herkunft("Priletra.text", TextPid), "Hallo", "<p>Hallo</p>", WordPid));

        Assert.False(Antwort.Success);
        await LifeCall.RequestStream.CompleteAsync();
    }
}
