/*
 * Replaces the dialog button bar's items with the sequence EnumerableReverseConverter makes from
 * them.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using Raldero.Components.Converters;

namespace Raldero.Components.Windows
{
	public class ThemedWindowDialogButtonsControl : DevExpress.Xpf.Core.ThemedWindowDialogButtonsControl
	{
		private bool _reversing;
		protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
		{
			// Assigning ItemsSource re-enters this method; the flag sends that inner call to the
			// base, so conversion runs once per outside assignment.
			if (!_reversing)
			{
				_reversing = true;
				ItemsSource = EnumerableReverseConverter.Instance.Convert(newValue);
				_reversing = false;
			}
			else
			{
				base.OnItemsSourceChanged(oldValue, newValue);
			}
		}
		protected override DependencyObject GetContainerForItemOverride()
		{
			return new DevExpress.Xpf.Core.ThemedWindowDialogButton();
		}
	}
}
