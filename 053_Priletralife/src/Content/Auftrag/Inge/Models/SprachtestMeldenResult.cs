namespace Priletra.life.Content.Auftrag.InGe.Models;

/// <summary>
/// Outcome of reporting a language test; retry and ignore are decisions left to the user.
/// </summary>
internal enum SprachtestMeldenResult
{
    Success = 0,
    MightRetry = 1,              // ggf. neuer Sprachtest - es ist ein Ergebnis vorhanden, von einem anderen Datum
    MightIgnore = 2,             // ggf. zu vernachlässigende Daten - es wurde gerade dieses Ergebnis schon einmal gemeldet
    Failed = 3,                  // geregelt fehlgeschlagen
    FailedUnexpectedly = 4       // ungeregelt fehlgeschlagen
}
