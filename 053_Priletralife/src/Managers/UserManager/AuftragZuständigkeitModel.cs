/*
 * Extends the shared Zuständigkeit base fields with an integer AuftragId, which is 0 until set.
 */
namespace Priletra.life.Managers.UserManager;

class AuftragZuständigkeitModel : BenutzerZuständigkeitModelBase
{
    public int AuftragId { get; set; }
}
