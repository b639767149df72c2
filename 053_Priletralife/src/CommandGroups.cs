/*
 * Names groups of commands, numbered by position from All at 0 to MandantChanged at 7.
 */
using System.ComponentModel.DataAnnotations;
namespace Priletra.life
{
  public enum CommandGroups
  {
    All,
    IsLoggedIn,
    TnChange,
    TnvChange,
    AuftragChange,
    PermissionSimulation,
    DocumentCache,
    MandantChanged
  }
}
