/*
 * Wraps an Outlook calendar folder for display, exposing its path and name, both null while no
 * folder is set, with change tracking turned off.
 */
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.Scheduling.CalendarImport;
using DevExpress.Xpf.Scheduling.CalendarImport.Outlook;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Outlook;
using Raldero.Components.UI;

namespace Priletra.life.Scheduler;

public class OutlookCalendarModel : ViewModelBase
{
  public DevExpress.XtraScheduler.Outlook.OutlookCalendarFolder Calendar { get; set; }

  public string Path => this.Calendar?.Path;

  public string DisplayName => this.Calendar?.Name;

  protected override bool ChangeTrackingEnabled => false;
}
