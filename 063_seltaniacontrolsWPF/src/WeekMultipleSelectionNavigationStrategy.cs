/*
 * Turns a multiple date selection into whole-week selection by widening each picked date before
 * the DevExpress base strategy applies it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Editors.DateNavigator;

namespace seltania.controlsWPF
{
    public class WeekMultipleSelectionNavigationStrategy : MultipleSelectionNavigationStrategy
    {
        public WeekMultipleSelectionNavigationStrategy(DateNavigator navigator)
            : base(navigator)
        {

        }

        public override bool Select(IList<DateTime> selectedDates, bool clearSelection)
        {
            var SelectedDays = new List<DateTime>();
            foreach (var date in selectedDates)
            {
                var week = Week.GetWeek(date);
                // Skips days already collected, so two dates in the same week add that week only
                // once.
                SelectedDays.AddRange(week.Where(x => !SelectedDays.Contains(x)));
            }
            
            return base.Select(SelectedDays, clearSelection);
        }
    }
}
