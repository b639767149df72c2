namespace Priletra.life.Types;

/// <summary>
/// What an invoice was made from (Rechnungen.Quelle, with the source's id in QuelleId).
/// </summary>
public enum QuelleArten
{
    Vorgang = 0
}
