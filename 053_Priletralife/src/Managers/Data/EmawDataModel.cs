/*
 * Init-only data holder: an integer id, an optional TnId, several optional text fields and a
 * CoSachId Guid.
 */
namespace Priletra.life.Managers.Data;

public class EmawDataModel
{
    public int Id { get; init; }
    public int? TnId { get; init; }
    public string? BANummer { get; init; }
    public string? TRF { get; init; }
    public string? MRF { get; init; }
    public string? SendMessageText { get; init; }
    public Guid CoSachId { get; init; }
}
