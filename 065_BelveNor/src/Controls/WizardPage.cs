/*
 * Wizard page that calls a registered callback each time it is loaded again after the first time;
 * Close detaches both the handler and the callback.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Controls;

namespace BelveNor.Controls;

public class WizardPage : DevExpress.Xpf.Controls.WizardPage
{
	public System.Enum Page { get; set; }
	private bool FirstLoad = true;
	private Action<WizardPage> PageChanged;

	public WizardPage() : base()
	{
		Loaded += WizardPage_Loaded;

	}

	internal void SetPageChange(Action<WizardPage> pageChanged)
	{
		PageChanged = pageChanged;
	}

	private void WizardPage_Loaded(object sender, RoutedEventArgs e)
	{
		// The first Loaded is the initial display and is skipped.
		if (FirstLoad)
		{
			FirstLoad = false;
			return;
		}
		PageChanged?.Invoke(this);
	}

	internal void Close()
	{
		Loaded -= WizardPage_Loaded;
		PageChanged = null;
	}
}
