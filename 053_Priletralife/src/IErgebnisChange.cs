/*
 * Lets a part report pending changes and write them into a given Massnahmeergebnisse entity.
 */
using Priletra.life.data.EntityClasses;
namespace Priletra.life
{
    public interface IErgebnisChange
  {
    bool HasChanges();

    void SetChanges(
      Massnahmeergebnisse Ergebnis);
  }
}
