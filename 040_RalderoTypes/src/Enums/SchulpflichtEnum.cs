/*
 * School obligation kinds 0 to 2; each member carries identical German text in both Description
 * and Display2, so either lookup gives the same label.
 */
using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum SchulpflichtEnum
    {
        [Description("Nicht schulpflichtig")]
        [Display2("Nicht schulpflichtig")]
        keine = 0,
        [Description("Berufsschulpflichtig")]
        [Display2("Berufsschulpflichtig")]
        Berufsschulpflichtig = 1,
        [Description("Vollzeitschulpflichtig")]
        [Display2("Vollzeitschulpflichtig")]
        Vollzeitschulpflichtig = 2
    }
}
