using System;
using System.Windows;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;

namespace Priletra.life
{
    /// <summary>
    /// Holds the mailbox load period and whether its picker is shown; change tracking is off, so
    /// edits here never mark the page dirty.
    /// </summary>
    public class PostfachPageViewModel : ViewModelBase
    {
        #region Properties

        private Visibility _LoadTimeSpanVisibility = Visibility.Collapsed;

        public Visibility LoadTimeSpanVisibility
        {
            get { return _LoadTimeSpanVisibility; }
            set { _LoadTimeSpanVisibility = value; Changed("LoadTimeSpanVisibility"); }
        }

        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Defaults to the last month up to now, taken once when the view model is constructed.
        /// </summary>
        public ZeitraumType LoadTimeSpan { get; set; } = new ZeitraumType { Von = DateTime.Now.AddMonths(-1), Bis = DateTime.Now };

        #endregion 
    }
}
