/*
 * Abstract base for lesson template view models that holds a title, a period, a teacher name or
 * ID, and remarks, while each subclass supplies the teacher and details text.
 */
using Raldero.Components.UI;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life;

public abstract class TnUnterrichtVorlageViewModelBase : ViewModelBase
{
    public string Bezeichnung { get; set; }
    public ZeitraumType Zeitraum { get; set; }
    public NameType? LehrkraftName { get; set; }
    public int? LehrkraftID { get; set; }
    /// <summary>
    /// True only when the instance is the planned-lesson template subclass.
    /// </summary>
    public bool IsGeplanterUnterrichtVorlage => this is TnGeplanterUnterrichtVorlageViewModel;
    public string Bemerkungen { get; set; }
    public abstract string Lehrkraft { get; }
    public abstract string Details { get; }
    
    protected override bool ChangeTrackingEnabled => false;
}
