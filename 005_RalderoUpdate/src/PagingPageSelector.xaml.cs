/*
 * Provides backward and forward commands that move an attached PagingPanel's scroll position from
 * one entry in its PagePositions to the next.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Raldero.Update.RelayCommand;

namespace Raldero.Update
{
	public partial class PagingPageSelector : UserControl, INotifyPropertyChanged
	{
		public PagingPageSelector()
		{
			InitializeComponent();
			BackwardCommand = new RelayCommand<object>(
				o =>
				{
					// This jumps to the last position strictly below the current one. For example,
					// with positions 0, 100, 200 and a current position of 150, the result is 100.
					// Last throws if no such position exists, so it depends on CanGoBackward.
					PagePanel.ScrollToPosition = PagePanel.PagePositions.TakeWhile(x => x < PagePanel.ScrollToPosition).Last();
				},
				o =>
				{
					return PagePanel is not null && PagePanel.CanGoBackward == true;
				});
			ForwardCommand = new RelayCommand<object>(
				o =>
				{
					// This jumps to the first position strictly above the current one; with the
					// same positions and 150, the result is 200.
					PagePanel.ScrollToPosition = PagePanel.PagePositions.SkipWhile(x => x <= PagePanel.ScrollToPosition).First();
				},
				o =>
				{
					return PagePanel is not null && PagePanel.CanGoForward == true;
				});
		}
		private PagingPanel _PagePanel;
		public PagingPanel PagePanel
		{
			get => _PagePanel;
			set
			{
				_PagePanel = value;
				// Commands and bindings that refer to PagePanel are refreshed when the panel is
				// replaced.
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PagePanel)));
			}
		}

		public RelayCommand<object> BackwardCommand { get; private set; }
		public RelayCommand<object> ForwardCommand { get; private set; }

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
