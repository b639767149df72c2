/*
 * Code-behind for the history view; it only loads the content defined in XAML.
 */
using Raldero.Components.Helpers;

using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.HistoryControl 
{
	public partial class HistoryView : UserControl
	{
		public HistoryView()
		{
			InitializeComponent();
		}
	}
}
