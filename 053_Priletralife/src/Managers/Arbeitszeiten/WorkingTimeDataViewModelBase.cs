/*
 * Gives WorkingTimeViewModel one type that can hold whichever data view model fits the navigation
 * source. The generic subclass fixes the entity type and stores the loaded item.
 */
using Priletra.life.data.EntityClasses;
using System;

namespace Priletra.life.Managers.Arbeitszeiten
{
    public abstract class WorkingTimeDataViewModelBase : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Compared with the navigation's SourceType to decide whether the current data view model
        /// can be reused.
        /// </summary>
        internal abstract Type EntityType { get; }
        internal abstract System.Threading.Tasks.Task LoadDataAsync(int Id);
        internal abstract bool SaveData(int Id);
        internal abstract void RejectChanges(ArbeitszeitActionEventArgs Args);

        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }
    }

    public abstract class WorkingTimeDataViewModelBase<TSourceEntityType> : WorkingTimeDataViewModelBase
        where TSourceEntityType : CommonEntityBase
    {
        /// <summary>
        /// Fixed for each closed generic type, for example typeof(Auftraege) for the order view
        /// model.
        /// </summary>
        internal override Type EntityType { get; } = typeof(TSourceEntityType);

        public TSourceEntityType SourceItem
        {
            get { return GetValue<TSourceEntityType>(nameof(SourceItem)); }
            set { SetValue(value, nameof(SourceItem)); }
        }
        public Priletra.life.data.TrackableCollection<Priletra.life.data.EntityClasses.Arbeitszeiten> Items
        {
            get { return GetValue<Priletra.life.data.TrackableCollection<Priletra.life.data.EntityClasses.Arbeitszeiten>>(nameof(Items)); }
            set { SetValue(value, nameof(Items)); }
        }
    }
}
