/*
 * Lets XAML place backstage items straight into this list, because its content property returns
 * the list itself.
 */
using DevExpress.Xpf.Ribbon;
using System.Collections.Generic;
using System.Windows.Markup;

namespace BelveNor.Services.RibbonManager
{
	[ContentProperty("ItemList")]
	public class AppBackend : List<BackstageItemBase>
	{
		public List<BackstageItemBase> ItemList => this;
	}
}
