using DevExpress.Xpf.Docking;

namespace BelveNor.Mvvm;

/// <summary>
/// Docking view model that can switch between an auto-hidden and a visible panel.
/// </summary>
public interface IPanelViewModel : IDockViewModel, DevExpress.Xpf.Docking.IMVVMDockingProperties
{
	/// <summary>
	/// Fügt dem Panel die Eigenschaft "AutoHidden" hinzu und verschiebt
	/// es automatisch an die Position, die Sie durch den Wert
	/// "AutoHiddenPreferredTopGroup" des Panels definiert haben.
	/// </summary>
	void BecomeHiddenPanel();

	/// <summary>
	/// Verschiebt das Panel an die letzte Position, an der es sichtbar war.
	/// </summary>
	void BecomeVisiblePanel();

	/// <summary>
	/// Zeigt das Fenster an, wenn das Panel über die Eigenschaft "AutoHidden" verfügt.
	/// </summary>
	void ShowHiddenPanel();

	/// <summary>
	/// Blendet das Fenster aus, wenn das Panel über die Eigenschaft "AutoHidden" verfügt.
	/// </summary>
	void HideHiddenPanel();
}
