/*
 * Code-behind for the users list control; its constructor only loads the XAML-defined content and
 * sets no DataContext of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Content.Sicherheit.Benutzer.Models;
using Priletra.life.Content.Sicherheit.Benutzer.ViewModels;

namespace Priletra.life.Content.Sicherheit.Benutzer.Views
{
	/// <summary>
	/// Interaktionslogik für UsersView.xaml
	/// </summary>
	public partial class UsersView : UserControl
	{
		public UsersView()
		{
			InitializeComponent();
		}
	}
}
