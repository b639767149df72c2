/*
 * Code-behind that creates an AdressenViewModel, makes it the DataContext before the XAML loads,
 * and forwards permission requests to it.
 */
using Ql.Connect.Core;
using Raldero.Infrastructure.Messages;
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Content.Orga.UI.ViewModels;
using Priletra.life.Content.ViewModels;
using System;
using Priletra.life.Communication;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.Core;
using Raldero.Components.Dialogs;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Raldero.Components;
using Priletra.life.Content.Views.Components;

namespace Priletra.life.Content.Views
{
    /// <summary>
    /// Interaction logic for AdressenView.xaml
    /// </summary>
    public partial class AdressenView : UserControl
	{
        private readonly AdressenViewModel ViewModel;
		
		public AdressenView()
		{
            ViewModel = new AdressenViewModel();
            DataContext = ViewModel;
            InitializeComponent();
        }

		/// <summary>
		/// Passes the permission type and the continuation on unchanged; whether and when
		/// continueExecution runs is left to the view model.
		/// </summary>
		private void OnCheckPermissionRequested(AdressenEdit.PermissionType type, Action continueExecution)
		{
			ViewModel.OnCheckPermissionRequested(type, continueExecution);
		}
	}
}
