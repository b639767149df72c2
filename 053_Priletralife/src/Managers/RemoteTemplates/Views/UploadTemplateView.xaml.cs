/*
 * Code-behind for the upload template view, which only loads its XAML layout.
 */
using Priletra.life.Managers.RemoteTemplates.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Managers.RemoteTemplates.Views
{
	/// <summary>
	/// Interaktionslogik für UploadTemplateView.xaml
	/// </summary>
	public partial class UploadTemplateView : UserControl
	{
		public UploadTemplateView()
		{
			InitializeComponent();
		}
	}
}
