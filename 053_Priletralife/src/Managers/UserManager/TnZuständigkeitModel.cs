/*
 * Extends the shared Zuständigkeit base fields with an integer TeilnahmeverlaufId, 0 until set.
 */
namespace Priletra.life.Managers.UserManager;

class TnZuständigkeitModel : BenutzerZuständigkeitModelBase
{
    public int TeilnahmeverlaufId { get; set; }
}
