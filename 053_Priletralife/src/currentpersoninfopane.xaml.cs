using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Internal;
using DevExpress.Xpf.Editors.Settings;
using Priletra.life.ViewModels;

namespace Priletra.life
{
    /// <summary>
    /// Provides an Info Panel for The Current Person
    /// </summary>
    public partial class CurrentPersonInfoPane
    {
        /// <summary>
        /// One static view model is shared by every instance of this pane, so all of them show the
        /// same person.
        /// </summary>
        public static CurrentPersonInfoPaneViewModel ViewModel = new();

        #region &b .CTor.CurrentPersonInfoPane &B
        public CurrentPersonInfoPane()
        {
            InitializeComponent();
        }
        #endregion
    }
}
