/*
 * Declares the fields that the TeilnehmerListen page, a BasePage, keeps as shared state.
 */
using DevExpress.Xpf.Core;
using Raldero.Components.GridControl;
using System;
using System.Data;
namespace Priletra.life {

    /// <summary>
    /// Interaktionslogik für TeilnehmerListen.xaml
    /// </summary>
    public partial class TeilnehmerListen : BasePage {

    #region Fields...

        internal TeilnehmerListen.DistinctTnListDatenList Teilnehmer;
        /// <summary>
        /// Internal, so other code in the same assembly can reach the view model directly.
        /// </summary>
        internal TeilnehmerListenViewModel ViewModel;
        private TeilnehmerListenPropertyCheck[] PropertyList;
        private DataTable PrintData;
        private Raldero.Components.Threading.DelayedProcess<Object> RefreshDataProcess;
        /// <summary>
        /// Stays null until a delegate is assigned, and invoking it before then throws a
        /// NullReferenceException.
        /// </summary>
        private Action RestoreGridLayout;


    #endregion

    }

}
