/*
 * Wizard navigation button: setting GotoPage or GotoPageName binds the button to
 * WizardGotoPageCommand and passes the target as CommandParameter, unless Command or
 * CommandParameter was already chosen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BelveNor.HelperClasses;
using Enum = System.Enum;

namespace BelveNor.Controls;

public class WizardButton : System.Windows.Controls.Button
{
	public string Titel
	{
		get => (string)GetValue(TitelProperty);
		set => SetValue(TitelProperty, value);
	}

	public static readonly DependencyProperty TitelProperty =
		DependencyProperty.Register("Titel", typeof(string), typeof(WizardButton), new PropertyMetadata());


	private static void GotoPageSet(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
			// Both page properties share this callback. The == on object compares references, so
			// it matches only while CommandParameter still holds the exact object copied from the
			// old value. Example: setting GotoPage to X sets CommandParameter to X; a later
			// GotoPageName change has an old value of null, which differs from X, so it is
			// ignored.
			var source = (WizardButton)d;
			//Here, we automatically set the binding to the WizardGotoPageCommand if this hasn't been set yet
			if ((source.CommandParameter == e.OldValue))
			{
				if(source.Command == null)source.SetBinding(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, new WizardGotoPageCommand());
				source.CommandParameter = e.NewValue;
			}
	}
	public System.Enum GotoPage
	{
		get => (System.Enum)GetValue(GotoPageProperty);
		set => SetValue(GotoPageProperty, value);
	}

	public static readonly DependencyProperty GotoPageProperty =
		DependencyProperty.Register("GotoPage", typeof(Enum), typeof(WizardButton), new PropertyMetadata(null,GotoPageSet));

	public string GotoPageName
	{
		get => (string)GetValue(GotoPageNameProperty);
		set => SetValue(GotoPageNameProperty, value);
	}

	public static readonly DependencyProperty GotoPageNameProperty =
		DependencyProperty.Register("GotoPageName", typeof(string), typeof(WizardButton), new PropertyMetadata(null,GotoPageSet));

}
