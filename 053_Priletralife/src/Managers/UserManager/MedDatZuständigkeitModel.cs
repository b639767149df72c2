/*
 * Extends the shared Zuständigkeit base fields with an integer PersonId, which is 0 until set.
 */
namespace Priletra.life.Managers.UserManager;

class MedDatZuständigkeitModel : BenutzerZuständigkeitModelBase
{
    public int PersonId { get; set; }
}
