/*
 * Wraps one documentation item for the overview grid, with an optional array of child wrappers
 * that forms a tree; RowTemplateSelector picks the row template from the type of Data.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.Markierungen;
using Priletra.life.Content.Doku.Markierungen.Controls;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Ql;
using Raldero.Enums;
using Raldero.Types.Ist;
using Raldero.Types.Measures;
using Raldero.Components.Dialogs;
using Raldero.Components.Helpers;
using Raldero.Components.Media;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using static Raldero.Components.UI.ViewModelBase;

namespace Priletra.life.Content.Doku.Overview.ViewModels
{
    public class HubItemViewModel : ViewModelBase
    {
        
        #region Constructors
        public HubItemViewModel(IDokuDataItem data) : base()
        {
            this.Data = data;
        }
        #endregion

        #region Properties
        public IDokuDataItem Data
        {
            get => GetValue<IDokuDataItem>();
            set => SetValue(value);
        }
        /// <summary>
        /// The constructor does not set this, so it stays null until a caller assigns the child
        /// rows.
        /// </summary>
        public HubItemViewModel[] Children
        {
            get => GetValue<HubItemViewModel[]>();
            set => SetValue(value);
        }
        #endregion
        #region Internals

        /// <summary>
        /// Opts these wrappers out of the change tracking that ViewModelBase offers.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;

        #endregion
    }
}
