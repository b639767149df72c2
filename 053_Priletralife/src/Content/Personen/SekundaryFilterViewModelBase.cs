/*
 * Base for per-subject filter items whose ShowInVerlauf toggle reports each change through a
 * callback given at construction.
 */
using Raldero.Components.UI;
namespace Priletra.life.Content.Personen
{
	internal class SekundaryFilterViewModelBase : ViewModelBase
	{
		// --- Fields ---
		private readonly Action OnShowInVerlaufChanged;

		// --- ViewModel ---
		public SekundaryFilterViewModelBase(long zeugnisId, long filterItemId, Action onShowChanged) : base()
		{
			ZeugnisId = zeugnisId;
			FilterItemId = filterItemId;
			// This is set before the callback is stored, so the initial true does not invoke it.
			ShowInVerlauf = true;
			OnShowInVerlaufChanged = onShowChanged;
		}

		// --- Properties ---
		public long ZeugnisId { get; }
		public long FilterItemId { get; }
		public bool ShowInVerlauf
		{
			get => GetValue<bool>(nameof(ShowInVerlauf));
			set => SetValue(value, () =>
			{
				OnShowInVerlaufChanged?.Invoke();
			}, nameof(ShowInVerlauf));
		}
		protected override bool ChangeTrackingEnabled => false;
	}
}
