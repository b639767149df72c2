using System;
using System.Linq;
using System.Windows;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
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

    /// <summary>
    /// The eM@w mailbox's folders; without WPF types, so they run where the view models cannot.
    /// </summary>
    internal static class PostfachManager
    {
        /// <summary>
        /// The eM@w mailbox's folder query: the client's events of the period, neither deleted nor
        /// archived, newest first; received ones (status below Created) or outgoing ones.
        /// </summary>
        internal static IQueryable<Ereignisse> EmawEreignisse(QlDataContext db, int ClientId, ZeitraumType Zeitraum, bool Eingang)
        {
            var Von = Zeitraum?.Von ?? DateTime.MinValue;
            var Bis = Zeitraum?.Bis ?? DateTime.MaxValue;
            return db.Ereignisse.Where(x => x.MandantID == ClientId && !x.TechDaten.Geloescht && !x.TechDaten.Archiviert && x.EreignisDatum >= Von && x.EreignisDatum <= Bis
                    && (x.Status < (int)EreignisStatus.Created) == Eingang)
                .OrderByDescending(x => x.EreignisDatum).ThenBy(x => x.EreignisID);
        }
    }
}
