/*
 * Gives XAML bindable values for the status bar and shell: zoom factors read live from
 * App.Settings, with reciprocals and products derived from them, a calendar-ready visibility and a
 * CRM-mode flag. Change tracking is turned off. Notifications come only from explicit Changed
 * calls.
 */
using Raldero.Components.UI;
using System.Windows;

namespace Priletra.life;

public class DynamicProperties : ViewModelBase
{
	public double AppZoomValue => App.Settings.ZoomFaktor;
	public double AppZoomValueReversed
	{
		get
		{
			// For example, a ZoomFaktor of 1.25 gives 0.8. A zero factor gives 1, so no division
			// by zero happens.
			if (AppZoomValue == 0 || AppZoomValue == double.NaN || AppZoomValue == double.NegativeInfinity || AppZoomValue == double.PositiveInfinity) return 1;
			else return 1 / AppZoomValue;
		}
	}
	public double PageZoomValue => App.Settings.PageZoomFaktor;
	public double PageZoomValueReversed
	{
		get
		{
			if (AppZoomValue == 0) return 0;
			else return 1 / PageZoomValue;
		}
	}
	/// <summary>
	/// For example, a page factor of 1.5 and an app factor of 1.25 give 1.875. The browser zoom
	/// uses this combined value, while the browser pane uses only the app factor.
	/// </summary>
	public double AllZoomValue => PageZoomValue * AppZoomValue;
	public double AllZoomValueReversed => PageZoomValueReversed * AppZoomValueReversed;
	public double BrowserZoomLevel => AllZoomValue;
	public double BrowserPaneZoomLevel => AppZoomValue;

	/// <summary>
	/// The calendar starts Hidden until code sets it when the calendar is initialized.
	/// </summary>
	Visibility _CalendarInitializedVisibility = Visibility.Hidden;
	public Visibility CalendarInitializedVisibility
	{
		get => _CalendarInitializedVisibility;
		set
		{
			_CalendarInitializedVisibility = value;
			Changed(nameof(CalendarInitializedVisibility));
		}
	}

	public bool IsCrmMode
	{
		get
		{
			return Identity.IdentityManager.IsSeltaniaCrmDB;
		}
		// The assigned value is ignored. Setting the property only raises a change so that
		// bindings re-read the flag from the identity manager.
		set
		{
			Changed(nameof(IsCrmMode));
		}
	}

	protected override bool ChangeTrackingEnabled => false;
}
