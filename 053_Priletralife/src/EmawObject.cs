/*
 * Defines the shared base for every node in the EMAW tree: abstract display values, a date range,
 * a deletion flag and the events under the node. It provides defaults of 0 for ChildCount and ""
 * for GroupChildCount, and a plain ShowItems flag that EmawGroup overrides.
 */
using System;
using System.Collections.Generic;
using Raldero.Components.UI;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    public abstract class EmawObject : ViewModelBase
    {
        public abstract int Status { get; }
        public abstract string Bezeichnung { get; }
        public abstract string EreignisDatum { get; }
        public abstract string Massnahme { get; }
        public abstract string TnCoSachID { get; }
        public abstract bool GeloeschtTnOderAuftrag { get; }

        public abstract DateTime NewestDate { get; }
        public abstract DateTime OldestDate { get; }

        public abstract IEnumerable<EmawEreignis> GetEreignisse();

        public virtual int ChildCount
        {
            get { return 0; }
        }

        public virtual string GroupChildCount
        {
            get { return ""; }
        }

        public virtual bool ShowItems { get; set; }

        private EmawObject _Group;

        /// <summary>
        /// Group is the parent node, which EmawGroup.ShowItems reads to combine visibility. Setting
        /// it does not add the node to the parent's SubItems, so both must be kept in step by
        /// whoever builds the tree.
        /// </summary>
        public EmawObject Group
        {
            get { return _Group; }
            set
            {
                _Group = value;
                Changed();
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
