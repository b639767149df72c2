using Raldero.Components.BaseClasses;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    /// <summary>
    /// Base class for representing a single data point in a database persistence context of <typeparamref name="T"/>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class SingleDbDataItemViewModel<T> : SingleDataItemViewModel<T>
        where T : CommonEntityBase
    {
        /// <summary>
        /// Indicates if <typeparamref name="T"/> is ISupportTechDaten.
        /// </summary>
        public abstract bool SupportsTechDaten { get; }

        #region Constructor(s)
        protected SingleDbDataItemViewModel() : base() { }

        protected SingleDbDataItemViewModel(T DbItem) : base(DbItem) { }
        #endregion

        /// <summary> The entity the values were read from. </summary>
        public T Model => OriginalItem;

        /// <summary> Writes the values into Item (into a new entity when none is given) and returns it. </summary>
        public T To(T Item = null)
        {
            Item ??= System.Activator.CreateInstance<T>();
            WriteValues(Item);
            return Item;
        }

        /// <summary>
        /// Copies the audit fields from SourceItem to TargetItem; throws when the type has no audit
        /// data.
        /// </summary>
        public virtual void WriteTechDaten(TechDatenType TargetItem, TechDatenType SourceItem)
        {
            if (!SupportsTechDaten)
                throw new System.InvalidOperationException("This object doesn't support TechDaten.");

            // Use difference check to avoid useless ObservablePropertyChange calls.
            if (SourceItem != null)
            {
                if (!Equals(TargetItem.ErstelltDatum, SourceItem.ErstelltDatum)) TargetItem.ErstelltDatum = SourceItem.ErstelltDatum;
                if (!Equals(TargetItem.ErstelltUser, SourceItem.ErstelltUser)) TargetItem.ErstelltUser = SourceItem.ErstelltUser;
                if (!Equals(TargetItem.Archiviert, SourceItem.Archiviert)) TargetItem.Archiviert = SourceItem.Archiviert;
                if (!Equals(TargetItem.ArchiviertUser, SourceItem.ArchiviertUser)) TargetItem.ArchiviertUser = SourceItem.ArchiviertUser;
                if (!Equals(TargetItem.ArchiviertDatum, SourceItem.ArchiviertDatum)) TargetItem.ArchiviertDatum = SourceItem.ArchiviertDatum;
                if (!Equals(TargetItem.Geloescht, SourceItem.Geloescht)) TargetItem.Geloescht = SourceItem.Geloescht;
                if (!Equals(TargetItem.GeloeschtUser, SourceItem.GeloeschtUser)) TargetItem.GeloeschtUser = SourceItem.GeloeschtUser;
                if (!Equals(TargetItem.GeloeschtDatum, SourceItem.GeloeschtDatum)) TargetItem.GeloeschtDatum = SourceItem.GeloeschtDatum;
                if (!Equals(TargetItem.GeaendertUser, SourceItem.GeaendertUser)) TargetItem.GeaendertUser = SourceItem.GeaendertUser;
                if (!Equals(TargetItem.GeaendertDatum, SourceItem.GeaendertDatum)) TargetItem.GeaendertDatum = SourceItem.GeaendertDatum;
                // The V5 fields are copied together with the audit fields, so both stay in step.
                if (!Equals(TargetItem.V5ID, SourceItem.V5ID)) TargetItem.V5ID = SourceItem.V5ID;
                if (!Equals(TargetItem.V5DbName, SourceItem.V5DbName)) TargetItem.V5DbName = SourceItem.V5DbName;
            }
        }
    }
}
