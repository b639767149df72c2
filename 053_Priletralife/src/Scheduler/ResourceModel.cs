/*
 * Wraps a SchedulerResources entity as a bindable calendar resource. ResourceID, Caption and Color
 * read and write the entity directly, and Color is converted for the dark theme when it is read.
 * Setting IsVisible broadcasts SchedulerMessage notices through the default DevExpress messenger
 * so that listeners can react.
 */
using DevExpress.Mvvm;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.Scheduling.UI;
using Raldero.Components.Dialogs;
using Raldero.Components.Media;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using System.Windows.Threading;


namespace Priletra.life.Scheduler
{
    public class ResourceModel : ViewModelBase
    {
        /// <summary>
        /// Set in both constructors and never replaced; the second constructor reads item.UniqueID,
        /// so a null item throws there.
        /// </summary>
        private readonly SchedulerResources DbItem;

        public SchedulerData Data { get; set; }
        public string Group { get; set; } = "Kalender";

        public ResourceModel()
        {
            DbItem = new SchedulerResources();
        }

        public ResourceModel(SchedulerResources item)
        {
            DbItem = item;
            // ID is copied once, so later changes to the entity's UniqueID are not reflected here.
            ID = item.UniqueID;
        }

        public int ID { get; set; }
        public string ResourceID
        {
            get
            {
                return DbItem?.ResourceID;
            }
            set
            {
                DbItem.ResourceID = value;
            }
        }

        public string Caption
        {
            get
            {
                return DbItem?.ResourceName;
            }
            set
            {
                DbItem.ResourceName = value;
            }
        }

        /// <summary>
        /// In the dark theme the getter returns a themed ARGB value, while the setter stores the
        /// raw value, so reading back after a write can return a different number.
        /// </summary>
        public int? Color
        {
            get
            {
                if (DbItem?.Color != null && App.IsInDarkTheme())
                {
                    return ColorHelper.GetThemedColor(System.Drawing.Color.FromArgb(DbItem.Color.Value), true).ToArgb();
                }
                else
                {
                    return DbItem?.Color;
                }
            }
            set
            {
                DbItem.Color = value;
            }
        }

        readonly IMessenger Messenger = DevExpress.Mvvm.Messenger.Default;

        /// <summary>
        /// Goes through the IsVisible setter, so both messages are sent.
        /// </summary>
        internal void MakeVisible()
        {
            IsVisible = true;
        }

        bool _IsVisible;

        public bool IsVisible
        {
            get
            {
                return _IsVisible;
            }
            set
            {
                // Messages go out on every assignment, even when the value is unchanged: true
                // sends LoadAppointments and then VisibleResourcesChanged, false sends only
                // VisibleResourcesChanged. Dispatcher.CurrentDispatcher belongs to the calling
                // thread, so Invoke runs the sends on that thread.
                _IsVisible = value;
                if (_IsVisible)
                {
                    Dispatcher.CurrentDispatcher.Invoke(
                        () => Messenger.Send(new SchedulerMessage(SchedulerMessageAction.LoadAppointments, this))
                    );
                }
                Dispatcher.CurrentDispatcher.Invoke(
                        () => Messenger.Send(new SchedulerMessage(SchedulerMessageAction.VisibleResourcesChanged, this))
                    );
            }
        }

        protected override bool ChangeTrackingEnabled { get { return false; } }
    }
}
