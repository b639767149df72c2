/*
 * Statistik page view: Chart fixed at 0 and Values following as 1, each with a Display Name and a
 * small document icon.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;
namespace Priletra.life
{
    public enum StatistikPageViewTypes
    {
        [Display(Name = "Diagramm")]
        [EnumIcon("document-chart-small")]
        Chart = 0,
        [Display(Name = "Wertenachweis")]
        [EnumIcon("document-spreadsheet-small")]
        Values
    }
}
