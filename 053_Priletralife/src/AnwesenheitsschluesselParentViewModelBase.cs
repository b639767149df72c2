/*
 * Declares what a parent of AnwesenheitsschluesselViewModel items must expose: a settable
 * observable collection of those items, read-only name sequences for AwSummen, EMAW and the EMAW
 * plan, and the set of colors already in use.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Priletra.life {
    public interface AnwesenheitsschluesselParentViewModelBase {
        #region Anwesenheitsschlüssel
        ObservableCollection<AnwesenheitsschluesselViewModel> Anwesenheitsschluessel { get; set; }

        IEnumerable<string> AwSummenNames { get; }
        #endregion Anwesenheitsschlüssel

        #region EMAW
        IEnumerable<string> EmawNamen { get; }
        #endregion EMAW

        #region EMAW Plan
        IEnumerable<string> EmawPlanNamen { get; }
        #endregion EMAW Plan

        IEnumerable<Color> UsedColors { get; }
    }
}
