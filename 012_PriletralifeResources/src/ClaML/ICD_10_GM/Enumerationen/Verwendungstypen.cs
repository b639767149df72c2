/*
 * Gives descriptions for the three usage kinds; their leading symbols match the suffixes added to
 * reference text.
 */
using System.ComponentModel;

namespace Priletra.life.Resources.ClaML.ICD_10_GM.Enumerationen;

    /* L -> Verwendungstyp - deutsche Teilversion */
    public enum Verwendungstypen {
    [Description(description: "* - Sternkode")] aster,
    [Description(description: "† - Kreuzkode")] dagger,
    [Description(description: "! - Ausrufezeichenkode")] optional
}
