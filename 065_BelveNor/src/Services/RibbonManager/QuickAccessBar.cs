/*
 * Lets XAML add bar items directly, because the content property returns this same list.
 */
using DevExpress.Xpf.Bars;
using System.Collections.Generic;
using System.Windows.Markup;

namespace BelveNor.Services.RibbonManager
{
	[ContentProperty("ItemList")]
	public class QuickAccessBar : List<IBarItem>
	{
		public QuickAccessBar ItemList => this;
	}
}
