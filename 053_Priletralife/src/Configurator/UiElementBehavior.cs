/*
 * On attach, hands its element to a CustomPageModel data context as that model's EditDialog. The
 * cast throws if the element is not an EditDialogWindow.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;
using Priletra.life.Configurator.Tools;
using Priletra.life.Configurator.Designer;
using Priletra.life.Configurator.Infrastructure;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;

namespace Priletra.life.Configurator
{
	public class UiElementBehavior : Behavior<FrameworkElement>
	{
		protected override void OnAttached()
		{
			if (this.AssociatedObject.DataContext is CustomPageModel CustomPageModel)
				CustomPageModel.EditDialog = (seltania.controlsWPF.EditDialogWindow)AssociatedObject;
			base.OnAttached();
		}
	}
}
