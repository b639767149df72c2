/*
 * Copies a lesson's teaching units, its basis, its calculated flag and its time range for
 * printing. The range is rebuilt as a ZeitraumType from its bounds before it is wrapped in
 * ZeitraumTypePrintModel.
 */
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Doku.Unterrichte;

public class UnterrichtszeitTypePrintModel
{
    public UnterrichtszeitTypePrintModel(UnterrichtszeitTypeViewModel item)
    {
        Ue = item.Ue;
        Zeitraum = new ZeitraumTypePrintModel(new ZeitraumType(item.Zeitraum.Von, item.Zeitraum.Bis));
        IstBerechnet = item.IstBerechnet;
        UeBasis = item.UeBasis;
    }

    public double? Ue { get; set; }
    public ZeitraumTypePrintModel? Zeitraum { get; set; }
    public bool? IstBerechnet { get; set; }
    public double? UeBasis { get; set; }
}
