/*
 * View model holding four mailbox counters: errors, waiting, unsigned and unread. Each setter
 * raises change notifications for every derived property, so the bindings for visibility, icon
 * colour and singular or plural labels all refresh together.
 */
using Raldero.Infrastructure.Extensions;
using System.Windows;
using System.Windows.Media;
using Raldero.Components.UI;
using Priletra.life.Resources;

namespace Priletra.life.Managers.Info;

public class EmawInfo : ViewModelBase
{
    protected override bool ChangeTrackingEnabled => false;

    public int EmawErrorCount
    {
        get => GetValue<int>();
        set => SetValue(value, ValueChanged);
    }

    public int WaitCount
    {
        get => GetValue<int>();
        set => SetValue(value, ValueChanged);
    }

    public int UnsignedCount
    {
        get => GetValue<int>();
        set => SetValue(value, ValueChanged);
    }

    public int TodoCount
    {
        get => GetValue<int>();
        set => SetValue(value, ValueChanged);
    }

    private void ValueChanged()
    {
        // Every derived property must be listed here; a derived property left out of this list
        // would keep a stale value in its binding.
        RaisePropertiesChanged(nameof(HasInfo), nameof(HasNoInfo), nameof(IconBrush), nameof(HasInfoVisibility), nameof(HasNoInfoVisibility), nameof(EmawErrorCountVisibility), nameof(WaitCountVisibility), nameof(UnsignedCountVisibility), nameof(TodoCountVisibility), nameof(EmawErrorCountText), nameof(UnsignedCountText), nameof(WaitCountText), nameof(TodoCountText));
    }

    public bool HasInfo => 
        EmawErrorCount > 0 || 
        WaitCount > 0 || 
        UnsignedCount > 0 || 
        TodoCount > 0;

    public bool HasNoInfo => !HasInfo;

    public Brush IconBrush
    {
        get
        {
            if (EmawErrorCount > 0)
                return App.GetBrush("QlRedLight");
            if (UnsignedCount > 0 || WaitCount > 0 || TodoCount > 0)
                return App.GetBrush("QlYellowLight");
            return Brushes.Transparent;
        }
    }

    public Visibility HasInfoVisibility => HasInfo.ToVisibility();
    /// <summary>
    /// Inverse of HasInfoVisibility, for showing a placeholder when all counts are zero.
    /// </summary>
    public Visibility HasNoInfoVisibility => HasInfo.ToVisibilityReverse();

    public Visibility EmawErrorCountVisibility => (EmawErrorCount > 0).ToVisibility();
    public Visibility WaitCountVisibility => (WaitCount > 0).ToVisibility();
    public Visibility UnsignedCountVisibility => (UnsignedCount > 0).ToVisibility();
    public Visibility TodoCountVisibility => (TodoCount > 0).ToVisibility();

    /// <summary>
    /// Only a count of exactly 1 gets the singular; zero would read plural, but the matching
    /// visibility property hides the label then.
    /// </summary>
    public string EmawErrorCountText => EmawErrorCount == 1 ? "fehlerhafte Nachricht" : "fehlerhafte Nachrichten";
    public string UnsignedCountText => UnsignedCount == 1 ? "nicht signierte LuV" : "nicht signierte LuVen";
    public string WaitCountText => WaitCount == 1 ? "ohne Quittung von der BA" : "ohne Quittungen von der BA";
    public string TodoCountText => TodoCount == 1 ? "ungelesene Nachricht" : "ungelesene Nachrichten";
}
