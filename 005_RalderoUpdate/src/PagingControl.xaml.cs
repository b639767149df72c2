/*
 * A user control that exposes an item collection and an item template as dependency properties, so
 * its XAML can display items supplied by the parent through bindings.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Update
{
	/// <summary>
	/// Interaction logic for PagingControl.xaml
	/// </summary>
	public partial class PagingControl : UserControl
	{
		/// <summary>
		/// Both properties are registered without metadata, so they default to null and have no
		/// change callbacks; the control's XAML must bind to them to react.
		/// </summary>
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(PagingControl));
		public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(nameof(ItemTemplate), typeof(DataTemplate), typeof(PagingControl));
		public PagingControl()
		{
			InitializeComponent();
		}
		public IEnumerable ItemsSource
		{
			get => (IEnumerable)GetValue(ItemsSourceProperty);
			set => SetValue(ItemsSourceProperty, value);
		}
		public DataTemplate ItemTemplate
		{
			get => (DataTemplate)GetValue(ItemTemplateProperty);
			set => SetValue(ItemTemplateProperty, value);
		}
	}
}
