using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
	/// <summary>
	/// Steuerelement für die Anzeige und Bearbeitung eines Eintrags im Dokumentationsbuch
	/// </summary>
	public partial class EintragEditView : UserControl
	{

		/// <summary>
		/// Dependency property for the inner margin.
		/// </summary>
		public static readonly DependencyProperty InnerMarginProperty = DependencyProperty.Register(nameof(InnerMargin), typeof(Thickness), typeof(EintragEditView), new PropertyMetadata(new Thickness(12, 5, 12, 5)));


		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public EintragEditView()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Liefert oder legt den inneren Abstand (zwischen der grauen Box und den Inhalten) fest.
		/// </summary>
		public Thickness InnerMargin
		{
			get => (Thickness)GetValue(InnerMarginProperty);
			set => SetValue(InnerMarginProperty, value);
		}
	}
}
