/*
 * Provides an attached AutoHide property for DevExpress dock panels. When it is first set to true,
 * the panel's DockLayoutManager is looked up and the panel is hidden to the right edge.
 */
using System.Windows;
using DevExpress.Xpf.Docking;

namespace Priletra.life;

public class DockHelper
{
	public static readonly DependencyProperty AutoHideProperty =
		DependencyProperty.RegisterAttached("AutoHide", typeof(bool?), typeof(DockHelper),
		new UIPropertyMetadata(null, AutoHideChanged));

	/// <summary>
	/// Holds the most recently found manager and is shared by all panels. It is used when a panel's
	/// own manager cannot be found yet.
	/// </summary>
	static DockLayoutManager LastManager;

	public static bool? GetAutoHide(DependencyObject obj)
	{
		return (bool?)obj.GetValue(AutoHideProperty);
	}

	public static void SetAutoHide(DependencyObject obj, bool? value)
	{
		obj.SetValue(AutoHideProperty, value);
	}

	private static void AutoHideChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		// This only acts on a change from unset (null) to true. Setting false, or changing an
		// already set value, does nothing.
		if (e.OldValue is null && (bool)e.NewValue)
		{
			BaseLayoutItem layoutItem = (BaseLayoutItem)d;

			DockLayoutManager manager = null;
			// The lookup walks up the Parent chain and stops at the first item that reports a
			// manager.
			while (manager is null && layoutItem is not null)
			{
				manager = LayoutItemsHelper.GetDockLayoutManager(layoutItem);
				layoutItem = layoutItem.Parent;
			}
			if (manager is null)
				manager = LastManager;

			if (manager is not null)
			{
				LastManager = manager;
				// Because d is cast to LayoutPanel, the property only takes effect on LayoutPanel
				// instances.
				manager.DockController.Hide((LayoutPanel)d, System.Windows.Controls.Dock.Right);
			}
		}
	}
}
