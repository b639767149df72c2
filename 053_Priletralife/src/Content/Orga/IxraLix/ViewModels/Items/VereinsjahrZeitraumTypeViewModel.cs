using DevExpress.Mvvm;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life.Content.Orga.IxraLix.ViewModels.Items
{
    /// <summary>
    /// Stellt einen Zeitraum zur Verfügung, dessen Ende stets ein Jahr nach dem Beginn liegt (Vereinsjahr).
    /// </summary>
    public class VereinsjahrZeitraumTypeViewModel : ZeitraumTypeViewModel
    {
        public VereinsjahrZeitraumTypeViewModel(ZeitraumType item) : base(item)
        {
        }

        public DateTime? Von
        {
            get
            {
                return GetValue<DateTime?>();
            }
            set
            {
                SetValue<DateTime?>(value, OnVonChanged);
            }
        }
        /// <summary>
        /// Sets Bis to one day before the same date a year later, for example Von 1 Apr 2024 gives
        /// Bis 31 Mar 2025; a null Von also clears Bis.
        /// </summary>
        private void OnVonChanged()
        {
            Bis = this.Von?.AddYears(1).AddDays(-1);
            // Runs after Bis is set so the display text shows the new end date.
            UpdateDisplayText();
        }
    }
}
