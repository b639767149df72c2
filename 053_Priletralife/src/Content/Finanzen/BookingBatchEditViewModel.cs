/*
 * Holds the editable name and period of one booking batch for the create or edit dialog, together
 * with the fiscal year and a flag saying whether the period may change. One constructor starts
 * from a proposed period for a new batch; the other wraps an existing entity. Assigning DbEntry
 * copies its name and period into the editable properties. The save routine uses WriteValues to
 * copy edits onto a freshly loaded entity and ReadValues to reload them after saving.
 */
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using System;
using System.ComponentModel.DataAnnotations;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Finanzen
{
    public class BookingBatchEditViewModel : SingleDbDataItemViewModel<Priletra.life.data.EntityClasses.Buchungsstapel>
    {

        public BookingBatchEditViewModel(bool CanChangePeriod, Wirtschaftsjahre FiscalYear, ZeitraumType Period = null)
        {
            this.FiscalYear = FiscalYear;
            this.Period = Period;
            this.CanChangePeriod = CanChangePeriod;
        }

        /// <summary>
        /// Chains with a null period, then the DbEntry assignment fills Name and Period from the
        /// batch through DbEntryChanged.
        /// </summary>
        public BookingBatchEditViewModel(bool CanChangePeriod, Wirtschaftsjahre FiscalYear, data.EntityClasses.Buchungsstapel Batch)
            : this(CanChangePeriod, FiscalYear)
        {
            DbEntry = Batch;
        }

        public bool CanChangePeriod { get => GetValue<bool>(); set => SetValue(value); }

        public Wirtschaftsjahre FiscalYear { get => GetValue<Wirtschaftsjahre>(); private set => SetValue(value); }

        public Priletra.life.data.EntityClasses.Buchungsstapel DbEntry { get => GetValue<data.EntityClasses.Buchungsstapel>(); set => SetValue(value, DbEntryChanged); }
        [MaxLength(200)]
        public string Name { get => GetValue<string>(); set => SetValue(value); }
        public ZeitraumType Period { get => GetValue<ZeitraumType>(); set => SetValue(value); }
        public override bool SupportsTechDaten => true;

        /// <summary>
        /// Runs as the DbEntry change callback and dereferences DbEntry, so it needs a non-null
        /// entity.
        /// </summary>
        private void DbEntryChanged()
        {
            Name = DbEntry.Bezeichnung;
            Period = DbEntry.Zeitraum;
        }

        public override void ReadValues(data.EntityClasses.Buchungsstapel? Item)
        {
            // A null item leaves the current values untouched.
            if (Item == null) return;
            Name = Item.Bezeichnung;
            Period = Item.Zeitraum;
        }

        public override void WriteValues(data.EntityClasses.Buchungsstapel Item)
        {
            // Each field is assigned only when it differs, so unchanged values on the entity are
            // left as they are; object.Equals handles null on either side before using
            // ZeitraumType's own Equals.
            if (!string.Equals(Name, Item.Bezeichnung))
                Item.Bezeichnung = Name;
            if (!object.Equals(Period, Item.Zeitraum))
                Item.Zeitraum = Period;
        }
    }
}
