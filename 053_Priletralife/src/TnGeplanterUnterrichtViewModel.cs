/*
 * Wraps one Unterrichtsplanung entry for display and editing. Assigning DbEntry rebuilds one
 * ZeitraumUEViewModel per weekday, and UE sums those seven. Lehrkraft, LehrkraftID, LehrkraftQL5
 * and the warning visibility all read from DbEntry, and each setter raises change notices for the
 * properties that depend on it. Subject and location lists come from the parent view model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    public class TnGeplanterUnterrichtViewModel : TnUnterrichteViewModelBase<TnGeplanterUnterrichtViewModel>
    {
        private String _ParentZiele;

        /// <summary>
        /// The base receives only the parent's categories that are EntryCategories. Fächer and
        /// Standorte read through Parent, so they depend on SetParent having run here.
        /// </summary>
        public TnGeplanterUnterrichtViewModel(TnUnterrichteViewModel Parent) : base(Parent.Categories.OfType<EntryCategories>(), Parent.Responsibilities)
        {
            SetParent(Parent);
        }

        public IEnumerable<String> Fächer => Parent.Fächer;

        public IEnumerable Standorte => Parent.Standorte;

        public String ParentZiele
        {
            get => _ParentZiele;
            set
            {

                _ParentZiele = value;
                Changed(nameof(ParentZiele));
            }
        }
        public Int32? StandortID
        {
            get => DbEntry?.StandortID;
            set
            {
                // With no DbEntry the value is dropped, but the change is still raised and the
                // getter returns null.
                if (DbEntry != null)
                {
                    DbEntry.StandortID = value;
                }

                Changed(nameof(StandortID));
            }
        }

        #region DbEntry
        private Unterrichtsplanung _DbEntry;

        public Unterrichtsplanung DbEntry
        {
            get => _DbEntry;
            set
            {
                // The field is stored before the day wrappers are built and Refresh runs, so both
                // see the new entry.
                _DbEntry = value;

                if (value is not null)
                {
                    Mo = new ZeitraumUEViewModel(this, value.Mo);
                    Di = new ZeitraumUEViewModel(this, value.Di);
                    Mi = new ZeitraumUEViewModel(this, value.Mi);
                    Do = new ZeitraumUEViewModel(this, value.Do);
                    Fr = new ZeitraumUEViewModel(this, value.Fr);
                    Sa = new ZeitraumUEViewModel(this, value.Sa);
                    So = new ZeitraumUEViewModel(this, value.So);
                }
                else
                {
                    // Clearing every day leaves UE with nothing to add, so it yields 0.
                    Mo = default;
                    Di = default;
                    Mi = default;
                    Do = default;
                    Fr = default;
                    Sa = default;
                    So = default;
                }
                Refresh();
            }
        }
        #endregion

        /// <summary>
        /// Missing days are skipped, and Sum ignores null UE values. For example, Mo with 2, Di
        /// with null and the other days absent gives 2.
        /// </summary>
        public Double? UE => new ZeitraumUEViewModel[] { Mo, Di, Mi, Do, Fr, Sa, So }.Where(x => x is not null).Sum(x => x.UE) ?? default;
        public ZeitraumUEViewModel Mo { get; set; }
        public ZeitraumUEViewModel Di { get; set; }
        public ZeitraumUEViewModel Mi { get; set; }
        public ZeitraumUEViewModel Do { get; set; }
        public ZeitraumUEViewModel Fr { get; set; }
        public ZeitraumUEViewModel Sa { get; set; }
        public ZeitraumUEViewModel So { get; set; }
        /// <summary>
        /// Lehrkraft depends on DbEntry.Lehrkraft, which nothing here watches, so outside code
        /// calls this to refresh the display.
        /// </summary>
        public void LehrkraftChanged()
        {
            Changed(nameof(Lehrkraft));
        }
        /// <summary>
        /// The order of precedence is: the loaded teacher's name; "wird geladen" while an ID is set
        /// but the object is still null; otherwise LehrkraftQL5; and an empty string when there is
        /// no entry.
        /// </summary>
        public String Lehrkraft
        {
            get
            {
                if (DbEntry is not null)
                {
                    if (DbEntry.LehrkraftID.HasValue)
                    {
                        if (DbEntry.Lehrkraft is null)
                        {
                            return "wird geladen";
                        }
                        else
                        {
                            return $"{DbEntry.Lehrkraft.Name}";
                        }

                    }

                    return DbEntry.LehrkraftQL5;
                }
                return String.Empty;
            }
        }
        public Int32? LehrkraftID
        {
            get => DbEntry?.LehrkraftID;
            set
            {
                // DbEntry must be set before this is assigned. The warning visibility is notified
                // as well, because it depends on the ID.
                DbEntry.LehrkraftID = value;
                Changed(nameof(LehrkraftID));
                Changed(nameof(LehrkraftWarnungVisibility));
            }
        }
        public String LehrkraftQL5
        {
            get => DbEntry is not null ? DbEntry.LehrkraftQL5 : String.Empty;
            set
            {
                DbEntry.LehrkraftQL5 = value;
                Changed(nameof(LehrkraftQL5));
                Changed(nameof(LehrkraftWarnungVisibility));
            }
        }
        public System.Windows.Visibility LehrkraftWarnungVisibility
        {
            get
            {
                if (DbEntry is not null)
                {
                    // The warning shows only when both an ID and a non-empty LehrkraftQL5 are
                    // present. Either one alone, or no entry, collapses it.
                    if (DbEntry.LehrkraftID.HasValue && !String.IsNullOrEmpty(DbEntry?.LehrkraftQL5))
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
                return Visibility.Collapsed;
            }
        }
    }
}
