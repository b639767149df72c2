/*
 * Code-behind for the product edit control, which adds one bindable property besides loading its
 * XAML.
 */
using Priletra.life.Identity;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
	/// <summary>
	/// Interaction logic for ProduktEditView.xaml
	/// </summary>
	public partial class ProduktEditView : UserControl
	{
		/// <summary>
		/// Registered as a nullable int that defaults to null, so no fiscal year is set until a
		/// binding supplies one.
		/// </summary>
		public static readonly DependencyProperty WirtschaftsjahrIDProperty = DependencyProperty.Register("WirtschaftsjahrID", typeof(int?), typeof(ProduktEditView), new UIPropertyMetadata(null));
		public int? WirtschaftsjahrID
		{
			get => (int?)GetValue(WirtschaftsjahrIDProperty);
			set => SetValue(WirtschaftsjahrIDProperty, value);
		}

		public ProduktEditView()
		{
			InitializeComponent();
		}
	}
}
