/*
 * Holds a booking batch (Buchungsstapel) and its bookings for the UI. Almost every property is
 * kept in the base class's value store through GetValue and SetValue, keyed by property name,
 * rather than in fields. ReadValues copies a loaded entity into the view model, and WriteValues
 * copies the values back but assigns only the fields that differ. Assigning Entries recomputes
 * UmsatzTotal and points each BookingViewModel's Batch at this instance, which BookingViewModel
 * needs in order to reach Parent for its account-view columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using Priletra.emaw.Core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types;
using Priletra.life.Types.CustomArgs;

namespace Priletra.life.Content.Finanzen
{
    public class BookingBatchViewModel : SingleDbDataItemViewModel<Buchungsstapel>
    {
        #region Constructor

        /// <summary>
        /// Default constructor; InitManually keeps its default of false.
        /// </summary>
        public BookingBatchViewModel() : base()
        {
        }

        /// <summary>
        /// Records only the InitManually flag and sets no other state.
        /// </summary>
        public BookingBatchViewModel(bool InitManually)
        {
            this.InitManually = InitManually;
        }

        #endregion Constructor

        /// <summary>
        /// Plain auto-property outside the value store, so assigning it does not go through
        /// SetValue like the other properties.
        /// </summary>
        public bool InitManually
        {
            get;
            set;
        }

        public BookingLineGridEntryViewModel CurrentEntry
        {
            get { return this.GetValue<BookingLineGridEntryViewModel>(nameof(CurrentEntry)); }
            set
            {
                // Stores the value and then raises PropertyChanged for CurrentEntry explicitly as
                // a separate step.
                this.SetValue(value, nameof(this.CurrentEntry));

                this.OnPropertyChanged(nameof(CurrentEntry));
            }
        }

        /// <summary>
        /// Mirror of NextEntry, filled by the callback that the NextEntry setter hands to SetValue.
        /// </summary>
        private BookingLineGridEntryViewModel nextEntry = null;

        public BookingLineGridEntryViewModel NextEntry
        {
            get { return this.GetValue<BookingLineGridEntryViewModel>(nameof(NextEntry)); }
            set
            {
                // The callback copies the new value into the nextEntry field, while the value
                // store keeps the value as well.
                this.SetValue(value, nameof(this.NextEntry), e =>
                {
                    nextEntry = value as BookingLineGridEntryViewModel;
                });
            }
        }

        /// <summary>
        /// Returns the entries whose Belegfeld1 equals reference ignoring case, so "ab-1" matches
        /// "AB-1". A null reference matches only entries with a null Belegfeld1. Entries must be
        /// non-null, or Where throws ArgumentNullException.
        /// </summary>
        public IEnumerable<BookingViewModel> GetEntriesByReference(string reference)
        {
            return Entries.Where(x => string.Compare(x.Belegfeld1, reference, true) == 0);
        }

        public IEnumerable<BookingViewModel> Entries
        {
            get
            {
                // Each read walks the whole stored sequence to set Batch on every entry, so
                // entries added later to the same underlying collection get the back-reference on
                // the next read.
                var tmp = this.GetValue<IEnumerable<BookingViewModel>>(nameof(Entries));
                this.createChanging(tmp);
                return tmp;
            }
            set
            {
                // SetValue receives UpdateTotal as its callback so that the total follows a new
                // sequence; the Batch back-references are set afterwards.
                this.SetValue(value, new Action(this.UpdateTotal), nameof(this.Entries));
                this.createChanging(value);
            }
        }

        private void createChanging(IEnumerable<BookingViewModel> _entries)
        {
            // A null sequence is allowed and is simply skipped.
            if (_entries != null)
                foreach (var entry in _entries)
                {
                    entry.Batch = this;
                }
        }


        /// <summary>
        /// Raised through the parameterless CheckNewBooking delegate, so handlers receive no
        /// arguments.
        /// </summary>
        public event CheckNewBooking CheckedNewEntry;

        /// <summary>
        /// Copies the entity's columns into the value store and keeps the entity as OriginalItem. A
        /// null entity returns early and leaves every value as it was. Entries, totals and layout
        /// are not touched here.
        /// </summary>
        public override void ReadValues(Buchungsstapel DbItem)
        {
            if (DbItem == null)
            {
                return;
            }

            this.OriginalItem = DbItem;
            this.AktualisiertWann = DbItem.AktualisiertWann;
            this.AktualisiertWer = DbItem.AktualisiertWer;
            this.AnlegungWann = DbItem.AnlegungWann;
            this.AnlegungWer = DbItem.AnlegungWer;
            this.BuchungsdatumVon = DbItem.BuchungsdatumVon;
            this.BuchungsdatumBis = DbItem.BuchungsdatumBis;
            this.BuchungsdatumVonFiItem = DbItem.BuchungsdatumVonFiItem;
            this.BuchungsdatumBisFiItem = DbItem.BuchungsdatumBisFiItem;
            this.ID = DbItem.ID;
            this.LetzterBeleg = DbItem.LetzterBeleg;
            this.LetzteSeite = DbItem.LetzteSeite;
            this.LetzterEintrag = DbItem.LetzterEintrag;
            this.NaechsterBeleg = DbItem.NaechsterBeleg;
            this.NaechsteSeite = DbItem.NaechsteSeite;
            this.NaechsterEintrag = DbItem.NaechsterEintrag;
            this.TechDaten = DbItem.TechDaten;
            this.Buchungskreis = DbItem.Buchungskreis;
            this.WKZ = DbItem.WKZ;

        }

        /// <summary>
        /// Item must be non-null. Each column is assigned only when object.Equals reports a
        /// difference, so unchanged values, including two nulls, leave the entity's setters
        /// uncalled.
        /// </summary>
        public override void WriteValues(Buchungsstapel Item)
        {
            // An empty or null currency is set to "EUR" on the view model itself before the
            // comparison, so after the write both sides hold "EUR".
            if (string.IsNullOrEmpty(WKZ))
                WKZ = "EUR";

            if (!object.Equals(Item.AktualisiertWann, this.AktualisiertWann))
            {
                Item.AktualisiertWann = this.AktualisiertWann;
            }
            if (!object.Equals(Item.AktualisiertWer, this.AktualisiertWer))
            {
                Item.AktualisiertWer = this.AktualisiertWer;
            }
            if (!object.Equals(Item.AnlegungWann, this.AnlegungWann))
            {
                Item.AnlegungWann = this.AnlegungWann;
            }
            if (!object.Equals(Item.AnlegungWer, this.AnlegungWer))
            {
                Item.AnlegungWer = this.AnlegungWer;
            }
            if (!object.Equals(Item.BuchungsdatumVon, this.BuchungsdatumVon))
            {
                Item.BuchungsdatumVon = this.BuchungsdatumVon;
            }
            if (!object.Equals(Item.BuchungsdatumBis, this.BuchungsdatumBis))
            {
                Item.BuchungsdatumBis = this.BuchungsdatumBis;
            }
            if (!object.Equals(Item.BuchungsdatumVonFiItem, this.BuchungsdatumVonFiItem))
            {
                Item.BuchungsdatumVonFiItem = this.BuchungsdatumVonFiItem;
            }
            if (!object.Equals(Item.BuchungsdatumBisFiItem, this.BuchungsdatumBisFiItem))
            {
                Item.BuchungsdatumBisFiItem = this.BuchungsdatumBisFiItem;
            }
            if (!object.Equals(Item.LetzterBeleg, this.LetzterBeleg))
            {
                Item.LetzterBeleg = this.LetzterBeleg;
            }
            if (!object.Equals(Item.LetzteSeite, this.LetzteSeite))
            {
                Item.LetzteSeite = this.LetzteSeite;
            }
            if (!object.Equals(Item.LetzterEintrag, this.LetzterEintrag))
            {
                Item.LetzterEintrag = this.LetzterEintrag;
            }
            if (!object.Equals(Item.NaechsterBeleg, this.NaechsterBeleg))
            {
                Item.NaechsterBeleg = this.NaechsterBeleg;
            }
            if (!object.Equals(Item.NaechsteSeite, this.NaechsteSeite))
            {
                Item.NaechsteSeite = this.NaechsteSeite;
            }
            if (!object.Equals(Item.NaechsterEintrag, this.NaechsterEintrag))
            {
                Item.NaechsterEintrag = this.NaechsterEintrag;
            }
            // A missing TechDaten is replaced with a new TechDatenType on the view model before
            // WriteTechDaten runs, so that call receives a non-null source.
            if (TechDaten == null)
                TechDaten = new TechDatenType();

            WriteTechDaten(Item.TechDaten, TechDaten);

            if (!object.Equals(Item.Buchungskreis, this.Buchungskreis))
            {
                Item.Buchungskreis = this.Buchungskreis;
            }
            if (!object.Equals(Item.WKZ, this.WKZ))
            {
                Item.WKZ = this.WKZ;
            }

        }

        /// <summary>
        /// Audit columns: AktualisiertWann and AktualisiertWer may be null, while AnlegungWann and
        /// AnlegungWer are non-nullable values.
        /// </summary>
        public System.Nullable<System.DateTime> AktualisiertWann
        {
            get
            {
                return this.GetValue<System.Nullable<System.DateTime>>(nameof(AktualisiertWann));
            }
            set
            {
                this.SetValue(value, nameof(this.AktualisiertWann));
            }
        }

        public System.Nullable<int> AktualisiertWer
        {
            get
            {
                return this.GetValue<System.Nullable<int>>(nameof(AktualisiertWer));
            }
            set
            {
                this.SetValue(value, nameof(this.AktualisiertWer));
            }
        }

        public System.DateTime AnlegungWann
        {
            get
            {
                return this.GetValue<System.DateTime>(nameof(AnlegungWann));
            }
            set
            {
                this.SetValue(value, nameof(this.AnlegungWann));
            }
        }

        public int AnlegungWer
        {
            get
            {
                return this.GetValue<int>(nameof(AnlegungWer));
            }
            set
            {
                this.SetValue(value, nameof(this.AnlegungWer));
            }
        }

        /// <summary>
        /// Booking date range of the batch. Both ends are nullable, and the FiItem pair is a second
        /// range that is stored and copied independently.
        /// </summary>
        public System.Nullable<System.DateTime> BuchungsdatumVon
        {
            get
            {
                return this.GetValue<System.Nullable<System.DateTime>>(nameof(BuchungsdatumVon));
            }
            set
            {
                this.SetValue(value, nameof(this.BuchungsdatumVon));
            }
        }

        public System.Nullable<System.DateTime> BuchungsdatumBis
        {
            get
            {
                return this.GetValue<System.Nullable<System.DateTime>>(nameof(BuchungsdatumBis));
            }
            set
            {
                this.SetValue(value, nameof(this.BuchungsdatumBis));
            }
        }

        public System.Nullable<System.DateTime> BuchungsdatumVonFiItem
        {
            get
            {
                return this.GetValue<System.Nullable<System.DateTime>>(nameof(BuchungsdatumVonFiItem));
            }
            set
            {
                this.SetValue(value, nameof(this.BuchungsdatumVonFiItem));
            }
        }

        public System.Nullable<System.DateTime> BuchungsdatumBisFiItem
        {
            get
            {
                return this.GetValue<System.Nullable<System.DateTime>>(nameof(BuchungsdatumBisFiItem));
            }
            set
            {
                this.SetValue(value, nameof(this.BuchungsdatumBisFiItem));
            }
        }

        /// <summary>
        /// Primary key of the batch. It is read from the entity but left out of WriteValues.
        /// </summary>
        public int ID
        {
            get
            {
                return this.GetValue<int>(nameof(ID));
            }
            set
            {
                this.SetValue(value, nameof(this.ID));
            }
        }

        /// <summary>
        /// Last and next counters for Beleg, Seite and Eintrag, all nullable and copied one to one
        /// between the entity and the view model.
        /// </summary>
        public System.Nullable<int> LetzterBeleg
        {
            get
            {
                return this.GetValue<System.Nullable<int>>(nameof(LetzterBeleg));
            }
            set
            {
                this.SetValue(value, nameof(this.LetzterBeleg));
            }
        }

        public System.Nullable<int> LetzteSeite
        {
            get
            {
                return this.GetValue<System.Nullable<int>>(nameof(LetzteSeite));
            }
            set
            {
                this.SetValue(value, nameof(this.LetzteSeite));
            }
        }

        public System.Nullable<int> LetzterEintrag
        {
            get
            {
                return this.GetValue<System.Nullable<int>>(nameof(LetzterEintrag));
            }
            set
            {
                this.SetValue(value, nameof(this.LetzterEintrag));
            }
        }

        public System.Nullable<int> NaechsterBeleg
        {
            get
            {
                return this.GetValue<System.Nullable<int>>(nameof(NaechsterBeleg));
            }
            set
            {
                this.SetValue(value, nameof(this.NaechsterBeleg));
            }
        }

        public System.Nullable<int> NaechsteSeite
        {
            get
            {
                return this.GetValue<System.Nullable<int>>(nameof(NaechsteSeite));
            }
            set
            {
                this.SetValue(value, nameof(this.NaechsteSeite));
            }
        }

        public System.Nullable<int> NaechsterEintrag
        {
            get
            {
                return this.GetValue<System.Nullable<int>>(nameof(NaechsterEintrag));
            }
            set
            {
                this.SetValue(value, nameof(this.NaechsterEintrag));
            }
        }

        public TechDatenType TechDaten
        {
            get
            {
                return this.GetValue<TechDatenType>(nameof(TechDaten));
            }
            set
            {
                this.SetValue(value, nameof(this.TechDaten));
            }
        }

        public int Buchungskreis
        {
            get
            {
                return this.GetValue<int>(nameof(Buchungskreis));
            }
            set
            {
                this.SetValue(value, nameof(this.Buchungskreis));
            }
        }

        /// <summary>
        /// Currency code, which WriteValues fills with "EUR" when it is empty.
        /// </summary>
        public string WKZ
        {
            get
            {
                return this.GetValue<string>(nameof(WKZ));
            }
            set
            {
                this.SetValue(value, nameof(this.WKZ));
            }
        }
        /// <summary>
        /// Adds up the signed Umsatz of all entries and treats a missing amount as 0. For example,
        /// 100.5, null and -20 give 80.5. A null Entries sequence gives a total of 0.
        /// </summary>
        private void UpdateTotal()
        {
            double tmpTotal = 0;

            foreach (var booking in Entries ?? Enumerable.Empty<BookingViewModel>())
            {
                tmpTotal += booking.Umsatz.GetValueOrDefault();

            }
            // The total is recomputed only through the Entries setter; nothing here updates it
            // when a single entry's Umsatz changes later.
            UmsatzTotal = tmpTotal;
        }

        public double? UmsatzTotal
        {
            get { return this.GetValue<double?>(nameof(UmsatzTotal)); }
            set { this.SetValue(value, nameof(this.UmsatzTotal)); }
        }

        /// <summary>
        /// Shows the magnitude with two decimals and drops the sign on both paths: a total of -80.5
        /// is formatted from 80.5, and a null total is formatted as zero.
        /// </summary>
        public string UmsatzTotalFormatted
        {
            get
            {
                if (UmsatzTotal == null)
                {
                    return Math.Abs(0).FormatInvariant(2);
                }

                return Math.Abs(UmsatzTotal.Value).FormatInvariant(2);
            }
        }

        /// <summary>
        /// Stored on its own and not derived from Entries in this class, so it changes only when
        /// something assigns it.
        /// </summary>
        public int EntryCount
        {
            get { return this.GetValue<int>(nameof(EntryCount)); }
            set { this.SetValue(value, nameof(this.EntryCount)); }
        }

        /// <summary>
        /// The owning context, whose ActiveView and CurrentAccount BookingViewModel reads to decide
        /// which account and amount columns to show.
        /// </summary>
        public Parent Parent
        {
            get
            {
                return this.GetValue<Parent>(nameof(Parent));
            }
            set
            {
                this.SetValue(value, nameof(this.Parent));
            }
        }

        /// <summary>
        /// Returns true for any argument, including null.
        /// </summary>
        public bool ValidateBooking(BookingViewModel booking)
        {
            return true;
        }

        /// <summary>
        /// Backing field for LastEntry. LastEntry reads this field directly instead of the value
        /// store and has no setter.
        /// </summary>
        private BookingLineGridEntryViewModel lastEntry;

        public BookingLineGridEntryViewModel LastEntry
        {
            get { return lastEntry; }
        }


        /// <summary>
        /// Selects the Classic or Modern value of LayoutTypes and is held in the value store like
        /// the other properties.
        /// </summary>
        public LayoutTypes LayoutType
        {
            get { return this.GetValue<LayoutTypes>(nameof(LayoutType)); }
            set { this.SetValue(value, nameof(this.LayoutType)); }
        }

        public enum LayoutTypes
        {
            Classic,
            Modern
        }

        public delegate void CheckNewBooking();

        /// <summary>
        /// A CollectionView assigned from outside. Nothing in this class builds it from Entries, so
        /// the two can differ if only one of them is updated.
        /// </summary>
        public CollectionView EntriesView
        {
            get { return this.GetValue<CollectionView>(nameof(EntriesView)); }
            set { this.SetValue(value, nameof(EntriesView)); }
        }
    }
}
