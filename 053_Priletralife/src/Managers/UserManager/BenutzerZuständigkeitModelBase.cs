/*
 * Abstract base that holds the identifier fields inherited by every Zuständigkeit model derived
 * from it.
 */
namespace Priletra.life.Managers.UserManager;

abstract class BenutzerZuständigkeitModelBase
{
    public int Id { get; set; }

    public int ZuständigkeitId { get; set; }

    /// <summary>
    /// Nullable, unlike Id and ZuständigkeitId, so null here means no value was given.
    /// </summary>
    public int? InternArt { get; set; }

    public int? AuftragstypId { get; set; }
}
