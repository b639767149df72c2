/*
 * Two delete modes numbered from 1, so the default 0 names neither.
 */
using System.ComponentModel;

namespace Priletra.life.Managers.Data
{
    public enum DeleteModes
    {
        [Description("Stammdaten")]
        Stammdaten = 1,

        [Description("Dokumentationsdaten")]
        Dokumentationsdaten = 2,
    }

}
