/*
 * Wraps one AccessRights row as a bindable share entry. ReadValues copies the row's id, person,
 * period and technical data into properties, and WriteValues sets them back onto an entity. The
 * entity passed to the constructor is kept as OriginalItem, which the edit view model inserts for
 * new shares.
 */
using System;

using Raldero.Components.BaseClasses;
using Raldero.Infrastructure.Messages;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Orga.Scheduling
{
    public class SharePermissionEntryViewModel : SingleDbDataItemViewModel<AccessRights>
	{
		public override bool SupportsTechDaten => true;

        #region [ Ctor ]
        public SharePermissionEntryViewModel()
        {
            // An entry built without an entity still gets a TechDaten object, so it can be flagged
            // as deleted.
            TechDaten = new TechDatenType();
        }

        public SharePermissionEntryViewModel(AccessRights Item): this()
		{
            base.OriginalItem = Item;
			ReadValues(Item);
		}

		public override void ReadValues(AccessRights Item)
		{
            // A null entity leaves the constructor defaults in place.
            if (Item == null)
            {
                return;
            }

            ID = Item.ID;
            MitarbeiterId = Item.PersonID;
            // Holds a new ZeitraumType built from the entity's period rather than the entity's own
            // instance.
            Zeitraum = new ZeitraumType(Item.Zeitraum);

            // Takes the entity's TechDaten, replacing the default from the parameterless
            // constructor.
            TechDaten = Item.TechDaten;
        }

		public override void WriteValues(AccessRights Item)
		{
            // Each field is assigned only when Object.Equals finds a difference; e.g.
            // MitarbeiterId 7 against PersonID 7 leaves PersonID untouched.
            if (!Object.Equals(Item.ID, this.ID))
            {
                Item.ID = this.ID;
            }

            if (!Object.Equals(Item.PersonID, this.MitarbeiterId))
            {
                Item.PersonID = this.MitarbeiterId;
            }

            if (!Object.Equals(Item.Zeitraum, this.Zeitraum))
            {
                // A null entry period falls back to the entity's current period.
                Item.Zeitraum = new ZeitraumType(this.Zeitraum ?? Item.Zeitraum);
            }

            WriteTechDaten(Item.TechDaten, TechDaten);
        }
        #endregion

        #region [ Domainmethods ]
        internal void ApplyDisplayText(string DisplayText)
        {
            this.DisplayText = DisplayText;
        }
        #endregion

        #region [ Properties ]
        public int ID
        {
            get
            {
                return GetValue<int>();
            }
            set
            {
                SetValue<int>(value);
            }
        }

        public string DisplayText
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetValue<string>(value);
            }
        }

        public int? MitarbeiterId
        {
            get
            {
                return GetValue<int?>();
            }
            set
            {
                SetValue<int?>(value);
            }
        }

        public ZeitraumType Zeitraum
        {
            get
            {
                return GetValue<ZeitraumType>();
            }
            set
            {
                SetValue<ZeitraumType>(value);
            }
        }

        public TechDatenType TechDaten
        {
            get
            {
                return GetValue<TechDatenType>();
            }
            set
            {
                SetValue<TechDatenType>(value);
            }
        }
        #endregion
    }
}
