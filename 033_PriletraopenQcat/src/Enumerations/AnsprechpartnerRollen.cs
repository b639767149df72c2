/*
 * Defines contact person roles as fixed codes 1 to 8, each with a German display label in a
 * Description attribute. There is no zero member, so default(AnsprechpartnerRollen) matches no
 * named role.
 */
using System.ComponentModel;

namespace Priletra.openQcat.Enumerations
{
    public enum AnsprechpartnerRollen
    {
        [Description("Ansprechpartner")]
        Ansprechpartner = 1,
        [Description("Gesamtansprechpartner")]
        Gesamtansprechpartner = 2,
        [Description("Leiter des Betriebs")]
        Leiter = 3,
        [Description("Studienberatung")]
        Studienberatung = 4,
        [Description("Träger")]
        Träger = 5,
        [Description("Sonstige")]
        Sonstige = 6,
        [Description("Referent")]
        Referent = 7,
        [Description("Teilnehmender Einzelkunde")]
        TeilnehmenderEinzelkunde = 8
    }
}
