/*
 * Ranking input control: changes of the Value dependency property and clicks on rectangles whose
 * DataContext is a RankingItemViewModel both pass the chosen number to
 * RankingEditViewModel.OnRankingChanged.
 */
using Priletra.life.Content.SdKontakt.ViewModels.Components;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;


namespace Priletra.life.Content.SdKontakt.Views.Components {
    /// <summary>
    /// Interaction logic for RankingEdit.xaml
    /// </summary>
    public partial class RankingEdit: UserControl
    {
        #region Value
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(RankingEdit), new UIPropertyMetadata((int)0, OnValueChanged));
        public int Value {
            get { return (int)GetValue(ValueProperty);}
            set { SetValue(ValueProperty, value);}
        }
        static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RankingEdit)d).ViewModel.OnRankingChanged((int)e.NewValue);
        }
        #endregion Value

        public RankingEdit()
        {
            // At this point Value still holds its default of 0, since bindings on the control are
            // applied later.
            ViewModel = new RankingEditViewModel (Value);

            InitializeComponent();
        }

        public RankingEditViewModel ViewModel { get; }

        private void RankingChanged(object sender, MouseButtonEventArgs e)
        {
            var rectangle = (Rectangle)sender;
            var value     = ((RankingItemViewModel)rectangle.DataContext).Value;

            ViewModel.OnRankingChanged(value);
            // Setting Value after the view model call raises OnValueChanged when the number
            // differs, which passes it to the view model a second time.
            Value = value;
        }
    }
}
