/*
 * Bundles an array of TnvIds, an optional contact id and a DevExpress scheduler time interval into
 * one set of load criteria.
 */
using DevExpress.XtraScheduler;


namespace Priletra.life.Content.Doku.Praktika.Models;

public class OverviewLoadParameter
{
    public int[] TnvIds { get; set; }

    public int? ContactId { get; set; }

    public TimeInterval Period { get; set; }
}
