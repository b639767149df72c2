/*
 * Date navigator held in year view, where each button is a month, so it works as a month picker
 * inside a popup editor. Clicking a month writes its date to the owning editor and closes the
 * popup. On each Loaded it collapses the calendar's header grid when no explicit rows or columns
 * are set.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.DateNavigator;
using DevExpress.Xpf.Editors.DateNavigator.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Editors
{
  public class MonthDateNavigator : DateNavigator
  {
    public MonthDateNavigator()
    {
      Loaded += MonthDateNavigator_LayoutUpdated;
      CalendarView = DateNavigatorCalendarView.Year;
      ShowTodayButton = false;
    }

    /// <summary>
    /// Replaces any requested view with Year before the base sees it, so the base only ever
    /// switches to the year view.
    /// </summary>
    protected override void CalendarViewChanged(DateNavigatorCalendarView oldState, DateNavigatorCalendarView newState)
    {
      if (newState != DateNavigatorCalendarView.Year)
      {
        newState = DateNavigatorCalendarView.Year;
      }
      base.CalendarViewChanged(oldState, newState);
    }

    /// <summary>
    /// Base handling runs first. The owner editor is read from the OwnerEdit attached property; it
    /// is null when the navigator is not hosted in an editor popup, and then nothing is written or
    /// closed.
    /// </summary>
    protected override void OnCalendarButtonClick(object sender, DateNavigatorCalendarButtonClickEventArgs e)
    {
      base.OnCalendarButtonClick(sender, e);
      PopupBaseEdit ownerEdit = (PopupBaseEdit)GetValue(BaseEdit.OwnerEditProperty);
      if (ownerEdit != null)
      {
        ownerEdit.EditValue = e.ButtonDate;
      }
      if (CalendarView == DateNavigatorCalendarView.Year && ownerEdit != null)
      {
        ownerEdit.ClosePopup();
      }
    }

    private void MonthDateNavigator_LayoutUpdated(object? sender, RoutedEventArgs e)
    {
      HideCalendarTopic();
    }

    /// <summary>
    /// Acts only when ColumnCount and RowCount are both zero. It then collapses the child named
    /// Grid1, if one exists, in every DateNavigatorCalendar in the visual tree.
    /// </summary>
    public void HideCalendarTopic()
    {
      if (ColumnCount == 0 && RowCount == 0)
      {
        DevExpress.Xpf.Core.Native.LayoutHelper.ForEachElement(this, e =>
        {
          if (e is DateNavigatorCalendar)
          {
            Grid topicGrid = (Grid)DevExpress.Xpf.Core.Native.LayoutHelper.FindElementByName(e, "Grid1");
            if (topicGrid != null)
            {
              topicGrid.Visibility = System.Windows.Visibility.Collapsed;
            }
          }
        });
      }
    }
  }
}
