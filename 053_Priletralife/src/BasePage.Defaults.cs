namespace Priletra.life;

/// <summary>
/// The BasePageCore members that BasePage.cs does not hold. Pages override them; the defaults
/// match BasePage's own LoadDataAsync (no data) and LoadDataAsyncComplete (success).
/// </summary>
public partial class BasePage
{
	/// <summary>
	/// Starts the asynchronous load; a page that declines overrides this and returns false.
	/// </summary>
	protected override bool LoadDataAsyncBegin(object Argument)
	{
		return true;
	}

	/// <summary>
	/// The action menu of the view model is wired when the DataContext changes, so nothing is left to do here.
	/// </summary>
	protected override void ActivateActionMenu()
	{
	}

	/// <summary>
	/// A page asks to be closed only when it overrides this.
	/// </summary>
	public override bool MustClose => false;
}
