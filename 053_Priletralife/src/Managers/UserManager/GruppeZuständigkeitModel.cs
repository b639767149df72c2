/*
 * Adds a GruppeId and two ID arrays; both arrays start empty rather than null.
 */
namespace Priletra.life.Managers.UserManager;

class GruppeZuständigkeitModel : BenutzerZuständigkeitModelBase
{
    public int GruppeId { get; set; }

    public int[] PersonIds { get; set; } = [];

    public int[] TeilnahmeIds { get; set; } = [];
}
