/*
 * Ties a resource tree control to scheduler messages on the default messenger. When a
 * LoadResourcesEnded message arrives, it refreshes the control's data first and then expands all
 * tree nodes. Registration happens in the constructor, so the service receives messages from the
 * moment it is created.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Scheduling;

namespace Priletra.life
{
    public class ResourceTreeControllerService : ServiceBase, IResourceTreeControllerService
    {
        public IMessenger DefaultMessenger
        {
            get { return Messenger.Default; }
        }

        public ResourceTreeControllerService()
        {
            Messenger.Default.Register<SchedulerMessage>(this, SchedulerMessageReceived);
        }

        void SchedulerMessageReceived(SchedulerMessage Msg)
        {
            if (Msg.Action == SchedulerMessageAction.LoadResourcesEnded)
            {
                RefreshData();
                ExpandAllNodes();
            }
        }

        /// <summary>
        /// Casts the associated object to ResourceTreeControl and expands nothing when its TreeView
        /// is null.
        /// </summary>
        public void ExpandAllNodes()
        {
            ((ResourceTreeControl)base.AssociatedObject).TreeView?.ExpandAllNodes();
        }

        public void RefreshData()
        {
            ((ResourceTreeControl)base.AssociatedObject).RefreshData();
        }
    }
}
