/*
 * Keeps a ListBox's SelectedItems in line with the IsSelected flags of its ToolBase items. Each
 * selection change raised by the list box schedules one restore at ContextIdle priority. The
 * restore drops selected tools whose flag is false and adds flagged tools that are missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Mvvm.UI.Interactivity;
using Priletra.life.Configurator.Tools;

namespace Priletra.life.Configurator
{
	public class ToolSelectionBehavior : Behavior<ListBox>
	{
		private bool isRestoringSelection;
		private DispatcherOperation restoreOperation;

		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.SelectionChanged += this.SelectionChanged;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.SelectionChanged -= this.SelectionChanged;
			// Aborts a queued restore so that it does not run against a list box that has been
			// detached.
			restoreOperation?.Abort();
			base.OnDetaching();
		}

		private void SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Ignores events bubbling up from nested selectors, changes made by the restore
			// itself, and changes made while a restore is still queued, so several changes
			// collapse into one pass.
			if (e.OriginalSource != AssociatedObject || isRestoringSelection || restoreOperation?.Status == DispatcherOperationStatus.Pending)
				return;

			restoreOperation = this.AssociatedObject.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
			{
				isRestoringSelection = true;
				try
				{
					// ToArray copies the items first, because removing from SelectedItems while
					// enumerating it would break the enumeration.
					foreach (var Tool in AssociatedObject.SelectedItems.OfType<ToolBase>().Where(x => !x.IsSelected).ToArray())
					{
						AssociatedObject.SelectedItems.Remove(Tool);
					}
					foreach (var item in AssociatedObject.Items)
					{
						if (item is ToolBase Tool && Tool.IsSelected && !AssociatedObject.SelectedItems.Contains(Tool))
							AssociatedObject.SelectedItems.Add(Tool);
					}
				}
				finally
				{
					isRestoringSelection = false;
				}
			}));
		}
	}
}
