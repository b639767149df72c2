/*
 * Holds the inputs for applying one key across a set of dates. These include mode, override and
 * weekend/holiday check flags and optional minute and text values. Bindings are notified of
 * changes through INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace Priletra.life.Aw;

public interface IAwBlockValues : INotifyPropertyChanged
{
    bool PlanMode { get; set; }
    bool OverrideKeys { get; set; }
    bool CheckWeekends { get; set; }
    bool CheckHolidays { get; set; }
    bool IsParentKeyID { get; set; }
    int KeyID { get; set; }
    IEnumerable<DateTime> Dates { get; }
    int? AWMinuten { get; set; }
    int? FehlMinuten { get; set; }
    int? PlanMinuten { get; set; }
    string? Bemerkungen { get; set; }
    string? Sachverhaltensaufklaerung { get; set; }
}
