/*
 * Works out which case and work-step buttons and panels the case edit page shows. It uses only the
 * parent page's lock flag, the case's status and the selected work step. The only state it holds
 * is the parent reference, and every value is recomputed from the parent on each read.
 */
using Raldero.Components.UI;
using Raldero.Types;

namespace Priletra.life.Content.Seltania.Vorgänge.ViewModels
{
    internal class VorgangEditVisibilityViewModel : ViewModelBase
    {
        #region Ctor/Fields

        private readonly VorgangBearbeitenPageViewModel _parent;


        public VorgangEditVisibilityViewModel(VorgangBearbeitenPageViewModel parent)
        {
            _parent = parent;
        }

        #endregion
        #region Properties

        // Hinweis: Auch VorgangTabStatuswechselViewModel hat diesen Berechtigungscode
        public bool IsProcessOkVisible      => !_parent.IsLocked;
        public bool IsProcessAbortVisible   => !_parent.IsLocked;
        /// <summary>
        /// Edit is offered while locked, or when the case status is 1; with no case loaded, null
        /// never equals 1, so it stays hidden while unlocked.
        /// </summary>
        public bool IsProcessEditVisible    => _parent.IsLocked || _parent.Vorgang?.StatusID == 1;
        public bool IsProcessPauseVisible   => !_parent.IsLocked;
     
        // Arbeitsschritte
        public bool IsWorkStepEditVisible => !_parent.IsLocked && _parent.SelectedWorkStep?.StatusId != 2;
        /// <summary>
        /// The comparison with false is false for a null step, so abort and OK stay hidden until a
        /// step is selected.
        /// </summary>
        public bool IsWorkStepAbortVisible => !_parent.IsLocked && _parent.SelectedWorkStep?.IsReadOnly == false;
        public bool IsWorkStepOkVisible => !_parent.IsLocked && _parent.SelectedWorkStep?.IsReadOnly == false;
      
        public bool IsAddWorkStepVisible => !_parent.IsLocked;
        /// <summary>
        /// While unlocked and with no step selected, undo still shows, because the edit flag is
        /// true in that case.
        /// </summary>
        public bool IsWorkStepUndoVisible => IsWorkStepAbortVisible || IsWorkStepEditVisible || IsWorkStepOkVisible;

        public System.Windows.Visibility IsLockedVisibility => _parent.IsLocked ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

        /// <summary>
        /// A null step counts as not read-only, so this panel shows only when unlocked and the
        /// selected step is read-only.
        /// </summary>
        public System.Windows.Visibility ASLockedVisibility => !_parent.IsLocked && (_parent.SelectedWorkStep?.IsReadOnly ?? false) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        #endregion

        protected override bool ChangeTrackingEnabled => true;
    }
}
