/*
 * Holds one arbitrary object in the Data dependency property of a Freezable, so XAML can bind to
 * it through a resource; CreateInstanceCore lets WPF create copies of it.
 */
using DevExpress.XtraRichEdit.Layout.Export;

using System.Windows;

namespace Raldero.Components.Helpers
{
	public class BindingProxy : Freezable
	{
		protected override Freezable CreateInstanceCore() => new BindingProxy();

		public object Data
		{
			get => GetValue(DataProperty);
			set => SetValue(DataProperty, value);
		}

		public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new PropertyMetadata(null));
	}
}
