/*
 * List page for Vorgänge. LoadDataAsyncBegin returns true, and LoadDataAsync, which receives a
 * BackgroundWorker, calls the view model's LoadData with a null argument. The page also wires
 * SelectItemCommand to a hit test that selects the KategorieList item under the mouse pointer. The
 * action menu override does nothing, and access-rights queries answer Self.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Layout;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.Content.Seltania.InformationsPages.ViewModels;
using Priletra.life.Content.Seltania.Vorgänge.Views;
using Priletra.life.Content.Seltania.Vorgänge.ViewModels;
using Priletra.life.Content.Views.Editing.ViewModels;
using Priletra.life.Enumerations;
using Priletra.life.MitarbeitersignaturDialog;
using Priletra.life.Qualliservices.QLViews;
using Priletra.life.Signal;
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Controls.MedienbibliothekDialog;
using Raldero.Components.Interfaces;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Dialogs;
using Raldero.Infrastructure.DevExpressGridHelper;
using Raldero.Infrastructure.Messages;
using Ql.ModelTools.BaseClasses;
using Ql.ModelTools.LinqHelper;
using Raldero.Types;
using Raldero.Types.Enums;
using Raldero.Types.Converters;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;


namespace Priletra.life.Content.Seltania.Vorgänge
{
    /// <summary>
    /// Interaction logic for VorgängePage.xaml
    /// </summary>
    public partial class VorgängePage : BasePage
    {
        #region Properties
        ViewModels.VorgängePageViewModel ViewModel;
        public RelayCommand<EventArgs> SelectItemCommand { get; }
        #endregion
        #region Constructor

        public VorgängePage()
        {
            this.ViewModel = new ViewModels.VorgängePageViewModel();
            // The command is created before InitializeComponent, so it already exists when the
            // markup is built and its bindings are set up.
            SelectItemCommand = new RelayCommand<EventArgs>(SelectListBoxItem);
            this.DataContext = this.ViewModel;

            this.InitializeComponent();
        }

        #endregion

        #region Methods

        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Self;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart (bool ChangeRights)
        {
            return PageRightZuständigkeitart.Self;
        }

        protected override bool LoadDataAsyncBegin(Object Argument)
        {
            return true;
        }

        protected override Object LoadDataAsync(BackgroundWorker worker, Object Argument, ref Boolean Close)
        {
            ((NavigationAwareDataViewModelBase)this.ViewModel).LoadData(null);
            return null;
        }

        protected override void ActivateActionMenu()
        {
            // The override does nothing, so whatever the base implementation would do here does
            // not run.
            return;
        }

        public void SelectListBoxItem(EventArgs e)
        {
            // Hit-tests KategorieList at the current mouse position relative to that list. The
            // EventArgs are ignored, and HitTestResult receives each visual hit in turn.
            VisualTreeHelper.HitTest(this.KategorieList, null, new System.Windows.Media.HitTestResultCallback(HitTestResult), new PointHitTestParameters(Mouse.GetPosition(this.KategorieList)));
        }

        public HitTestResultBehavior HitTestResult(System.Windows.Media.HitTestResult result)
        {
            // A hit counts only when the visual was created by a ListBoxItem's template. That
            // item's Content becomes the selection and the test stops; other hits return Continue,
            // so the search goes on.
            if (((FrameworkElement)result.VisualHit).TemplatedParent is ListBoxItem)
            {
                KategorieList.SelectedItem = ((ListBoxItem)((FrameworkElement)result.VisualHit).TemplatedParent).Content;
                return HitTestResultBehavior.Stop;
            }
            return HitTestResultBehavior.Continue;
        }
        #endregion
    }
}
