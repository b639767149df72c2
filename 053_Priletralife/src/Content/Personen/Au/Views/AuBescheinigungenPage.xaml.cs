/*
 * Fills the two hooks of EntryBasePage: one returns a new AuBescheinigungenPageViewModel, the
 * other loads this page's XAML through InitializeComponent.
 */
using Priletra.life.Content.Au.ViewModels;
using Priletra.life.Content.Doku;

namespace Priletra.life.Content.Personen.Au.Views;

public partial class AuBescheinigungenPage : EntryBasePage
{
	protected override EntryBasePageViewModelBase CreateViewModel()
	{
		return new Priletra.life.Content.Au.ViewModels.AuBescheinigungenPageViewModel();
	}

	protected override void InitializeComponentAction()
	{
		InitializeComponent();
	}
}
