/*
 * Exposes a Leistung's title and full LBR code; both may be null.
 */
#nullable enable

namespace Priletra.life.Content.Doku.Leistungserfassung.LBR
{
    public interface ILbrListSendViewModel
    {
        string? Leistungstitel { get; }
        string? FullLbrCode { get; }

    }
}
