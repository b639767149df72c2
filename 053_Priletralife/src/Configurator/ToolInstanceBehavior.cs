/*
 * Hands the element it is attached to back to its data context, a tool or a custom page, as
 * UiInstance.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;
using Priletra.life.Configurator.Tools;

namespace Priletra.life.Configurator
{
	public class ToolInstanceBehavior : Behavior<FrameworkElement>
	{
		protected override void OnAttached()
		{
			// This runs only on attach, so a DataContext set or changed later is not picked up.
			if (this.AssociatedObject.DataContext is ToolBase Tool)
				Tool.UiInstance = AssociatedObject;
			else if (this.AssociatedObject.DataContext is CustomPageModel CustomPageModel)
				CustomPageModel.UiInstance = AssociatedObject;
			base.OnAttached();
		}
	}
}
