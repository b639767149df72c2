/*
 * Aktiv (0) or Inaktiv (1) status, each with a Description equal to its name.
 */
using System.ComponentModel;
namespace Priletra.life
{
    public enum PersonenInfosKindStatus
    {
        [Description("Aktiv")]
        Aktiv,
        [Description("Inaktiv")]
        Inaktiv
    }
}
