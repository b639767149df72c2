/*
 * Wraps one ArbeitszeitenTage record for a parent ArbeitszeitenEntryViewModel and gives the day's
 * working time through AusnahmeZeit. When the parent uses regular working time and the day is not
 * an exception, that time is read from and written to the parent's record; otherwise it comes from
 * the day's own Zeit. Replacing DbEntry calls Refresh, and base change tracking is switched off.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.FormelEnvironment;

namespace Priletra.life
{
    public  class ArbeitszeitAusnahmeTagViewModel :
        Raldero.Components.UI.ViewModelBase
    {
        public ArbeitszeitenEntryViewModel Parent { get; set; }

        /// <summary>
        /// Stays false unless the three-argument constructor passes true.
        /// </summary>
        internal bool IsNewEntry = false;

        private ArbeitszeitenTage _DbEntry;

        public ArbeitszeitAusnahmeTagViewModel(ArbeitszeitenEntryViewModel Parent, ArbeitszeitenTage Entry)
            : base()
        {
            // Parent is assigned before DbEntry, so it is already set when the DbEntry setter runs
            // Refresh.
            this.Parent = Parent;
            // Goes through the property rather than the field so that Refresh runs.
            DbEntry = Entry;
        }

        public ArbeitszeitAusnahmeTagViewModel(ArbeitszeitenEntryViewModel Parent, ArbeitszeitenTage Entry, bool IsNewEntry) : base()
        {
            this.Parent = Parent;
            this.IsNewEntry = IsNewEntry;
            DbEntry = Entry;
        }

        public ArbeitszeitenTage DbEntry
        {
            get
            {
                return _DbEntry;
            }
            set
            {
                // Stores the record first, then calls Refresh.
                _DbEntry = value;
                Refresh();
            }
        }

        public bool IstRegelmäßig
        {
            get
            {
                // A null DbEntry gives false; otherwise both the parent's flag and a non-exception
                // day are needed.
                return (DbEntry != null) && (Parent.IstRegelmäßigeArbeitszeit && !DbEntry.IstAusnahme);
            }
        }

        public ZeitraumType AusnahmeZeit
        {
            get
            {
                if (IstRegelmäßig)
                {
                    // Regular days share the parent's value, so writing here changes the parent
                    // record, not this day.
                    return Parent.DbEntry.RegelmäßigeArbeitszeit;
                }
                else
                {
                    return DbEntry.Zeit;
                }
            }
            set
            {
                if (IstRegelmäßig)
                {
                    Parent.DbEntry.RegelmäßigeArbeitszeit = value;
                }
                else
                {
                    DbEntry.Zeit = value;
                }
            }
        }

        /// <summary>
        /// Returns false, which turns change tracking off in the base for this view model.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }
}
