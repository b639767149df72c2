/*
 * Commits the pending edit of a PropertyGridControl and reports whether every editor in its visual
 * tree passed validation, focusing the first editor that failed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid.Hierarchy;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.RichEdit;
using DevExpress.Xpf.SpellChecker;
using DevExpress.Xpf.Utils;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Configurator.Designer;
using Priletra.life.Configurator.Models;
using Priletra.connect.core;
using Priletra.life.Configurator.Tools;

namespace Priletra.life.Configurator
{
	public class PropertyGridEditService : ServiceBase, IPropertyGridEditService
	{
		/// <summary>
		/// Guards against re-entry: a commit requested while another one is running reports success
		/// without posting again.
		/// </summary>
		private bool isCommitting;

		public bool TryCommit()
		{
			// With no property grid attached there is nothing to commit, so this counts as
			// success.
			if (isCommitting || AssociatedObject is not PropertyGridControl view)
				return true;

			isCommitting = true;
			try
			{
				view.PostEditor();
				var error = GetEditors(view).FirstOrDefault(x => x.HasValidationError);
				if (error == null)
					return true;

				error.Focus();
				return false;
			}
			finally
			{
				isCommitting = false;
			}
		}

		/// <summary>
		/// Walks the visual tree depth first but does not descend into an editor, so editors nested
		/// inside another editor are not returned.
		/// </summary>
		static IEnumerable<BaseEdit> GetEditors(DependencyObject parent)
		{
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
			{
				var child = VisualTreeHelper.GetChild(parent, i);
				if (child is BaseEdit edit)
					yield return edit;
				else foreach (var item in GetEditors(child))
						yield return item;
			}
		}
	}
}
