/*
 * Holds the bindable state of a splash or work screen: status text, progress value and maximum, an
 * indeterminate flag, a work-screen flag and an optional Action. Each setter raises its own change
 * notification. Assigning Action also refreshes the command and switches which of the two buttons
 * is visible.
 */
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using System;
using System.Windows;
namespace Priletra.life;

public class SplashScreenViewModel : ViewModelBase
{
	private string _Text;
	private double _ProgressValue;
	private double _MaxProgress;
	private bool? _IsWorkScreen;
	private Action _Action;

	/// <summary>
	/// The screen starts as indeterminate, so progress values only show once this is set to false.
	/// </summary>
	private bool _IsIndeterminate = true;
	public SplashScreenViewModel()
	{
		// The lambda reads Action when the command executes, so it always runs the current
		// delegate. If no Action is assigned, executing it fails.
		ActionCommand = new RelayCommand((p) => Action());
	}

	public string State
	{
		get => _Text;
		set
		{
			_Text = value;
			Changed(nameof(State));
		}
	}
	public double ProgressValue
	{
		get => _ProgressValue;
		set
		{
			_ProgressValue = value;
			Changed(nameof(ProgressValue));
		}
	}
	public double MaxProgress
	{
		get => _MaxProgress;
		set
		{
			_MaxProgress = value;
			Changed(nameof(MaxProgress));
		}
	}
	public bool IsIndeterminate
	{
		get => _IsIndeterminate;
		set
		{
			_IsIndeterminate = value;
			Changed(nameof(IsIndeterminate));
		}
	}
	public bool? IsWorkScreen
	{
		get => _IsWorkScreen;
		set
		{
			_IsWorkScreen = value;
			Changed(nameof(IsWorkScreen));
		}
	}
	public Action Action
	{
		get => _Action;
		set
		{
			_Action = value;
			Changed(nameof(Action));
			// Changes for the command and both button visibilities are raised here because they
			// are derived from Action.
			Changed(nameof(ActionCommand));
			Changed(nameof(CloseButtonVisibility));
			Changed(nameof(DefaultButtonVisibility));
		}
	}

	public RelayCommand ActionCommand { get; private set; }

	/// <summary>
	/// These two values are always opposite: a close button appears when an Action is set, and the
	/// default button appears otherwise.
	/// </summary>
	public Visibility CloseButtonVisibility => (Action != null).ToVisibility();
	public Visibility DefaultButtonVisibility => (Action == null).ToVisibility();

	protected override bool ChangeTrackingEnabled => false;
}
