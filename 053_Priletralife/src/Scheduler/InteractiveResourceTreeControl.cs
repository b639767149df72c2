/*
 * Subclasses the DevExpress ResourceTreeControl without adding any members.
 */
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.Utils;

namespace Priletra.life.Scheduler;

public class InteractiveResourceTreeControl : ResourceTreeControl
{
}
