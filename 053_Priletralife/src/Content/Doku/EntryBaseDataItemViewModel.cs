/*
 * Moves the shared fields of an EntryBase entity into an edit view model and back: id, name,
 * visibility, completion percentage, categories and Handlungsbedarf. ReadValues copies the
 * entity's values in, turns nulls into defaults and then calls the base class. WriteValues assigns
 * only the values that differ from the entity, then calls the base class. Categories are read and
 * written only while UseTags is set. Changing ErledigungProzent raises a change notification for
 * ErledigungProzentDisplay, which shows zero as empty.
 */
using System.ComponentModel.DataAnnotations;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.data.EntityClasses;
using Priletra.life.Translations;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku
{
    public abstract class EntryBaseDataItemViewModel<TEntity>
        : DokuDataItemViewModelBase<TEntity>, IDokuEntryBaseDataItem
        where TEntity : EntryBase
    {
        protected EntryBaseDataItemViewModel(TEntity dbItem, EntryCategories[] categories, bool isReadOnly = false, bool isVorgängerTn = false)
            : base(dbItem, categories, isReadOnly, isVorgängerTn)
        {
        }

        public decimal ErledigungProzent
        {
            get => GetValue<decimal>();
            // The callback notifies ErledigungProzentDisplay, which has no storage of its own and
            // is computed from this value.
            set => SetValue(value, OnErledigungProzentChanged);
        }
        public virtual void OnErledigungProzentChanged()
        {
            RaisePropertiesChanged(nameof(ErledigungProzentDisplay));
        }
        public decimal? ErledigungProzentDisplay
        {
            // Zero is shown as empty, so 0 gives null and 25 gives 25.
            get => ErledigungProzent != 0 ? ErledigungProzent : null;
        }

        public override void ReadValues(TEntity item)
        {
            Id = item.ID;
            Name = item.Name;
            // A null visibility in the entity becomes enum value 0.
            Sichtbarkeit = (Sichtbarkeit)(item.Sichtbarkeit ?? 0);
            // A null percentage becomes 0, which ErledigungProzentDisplay then shows as empty.
            ErledigungProzent = (decimal?)item.ErledigungProzent ?? 0;

            if (UseTags)
            {
                ReadCategories(item.Categories);
            }

            Handlungsbedarf = new HandlungsbedarfType(item.Handlungsbedarf);

            base.ReadValues(item);
        }

        public override void WriteValues(TEntity item)
        {
            // Each field is assigned only when it differs, so unchanged entity fields are left
            // untouched.
            if (!Equals(Name, item.Name))
            {
                item.Name = Name;
            }
            if (!Equals((int)Sichtbarkeit, item.Sichtbarkeit))
            {
                item.Sichtbarkeit = (int)Sichtbarkeit;
            }
            // The entity stores a double, so the comparison uses decimal. If the entity holds null
            // and the view model holds 0, the boxed 0 does not equal null, so the entity gets 0.
            if (!Equals(ErledigungProzent, (decimal?)item.ErledigungProzent))
            {
                item.ErledigungProzent = (double)ErledigungProzent;
            }
            if (UseTags)
            {
                WriteCategories(item.Categories);
            }
            WriteHandlungsbedarf(item.Handlungsbedarf, Handlungsbedarf);
            base.WriteValues(item);
        }
    }
}
