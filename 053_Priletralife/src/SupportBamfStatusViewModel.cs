using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Priletra.life.Enumerations;

namespace Priletra.life
{
    /// <summary>
    /// Die möglichen Optionen wenn der Support das BAMF-Status zurücksetzt.
    /// </summary>
    public class SupportBamfStatusViewModel : ViewModelBase
    {
        /// <summary>
        /// One entry per approval status that support may choose when resetting.
        /// </summary>
        public SupportBamfStatusViewModel(BamfZulassungsstatus Status)
        {
            this.Status = Status;
        }

        /// <summary>
        /// Die Beschreibung des Subtypen.
        /// </summary>
        public String DisplayText => EnumHelper<BamfZulassungsstatus>.GetDescription(this.Status);

        /// <summary>
        /// Der Subtyp
        /// </summary>
        public BamfZulassungsstatus Status { get; set; }

        /// <summary>
        /// Der Subtyp als Zahl
        /// </summary>
        public int StatusDec => (int)Status;

        /// <summary>
        /// Liste der im Support bedienbaren BAMF-Optionen.
        /// </summary>
        public static List<SupportBamfStatusViewModel> BamfZulassungsstatusSource
        {
            // Built lazily once and cached for the process; the check is not locked, so concurrent
            // first access may build the list twice.
            get
            {
                if (_BamfZulassungsstatusSource == null)
                {
                    // Includes every value of the enum, in the order EnumFunctions.GetDict returns
                    // them.
                    _BamfZulassungsstatusSource = EnumFunctions.GetDict(typeof(BamfZulassungsstatus)).Select(x => new SupportBamfStatusViewModel((BamfZulassungsstatus)x.Value)).ToList();
                }
                return _BamfZulassungsstatusSource;
            }
        }

        private static List<SupportBamfStatusViewModel> _BamfZulassungsstatusSource;

        /// <summary>
        /// Options are read-only display items, so change tracking is off.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }
}
