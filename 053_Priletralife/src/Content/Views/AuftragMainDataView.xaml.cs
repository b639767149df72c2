/*
 * Hosts the Auftrag main-data view. The view model comes from a XAML resource, and the Auftrag
 * dependency property pushes each new value into it. IsInWizard is a plain flag for bindings, and
 * SaveDataRequested re-raises the matching event of an embedded ReferenznummernBig control.
 */
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Content.ViewModels;

namespace Priletra.life.Content.Views
{
    public partial class AuftragMainDataView : UserControl
    {
        private AuftragMainDataViewModel ViewModel;
        public AuftragMainDataView()
        {
            InitializeComponent();

            // Must follow InitializeComponent, since the resource is defined in the XAML;
            // FindResource throws if no resource named ViewModel is found, and the cast fails if
            // the resource has another type.
            ViewModel = (AuftragMainDataViewModel)FindResource("ViewModel");
        }

        public static readonly DependencyProperty AuftragProperty =
            DependencyProperty.Register(
                "Auftrag",
                typeof(Priletra.life.Content.Auftrag.Stammdaten.AuftragViewModel),
                typeof(AuftragMainDataView),
                new PropertyMetadata(null, OnAuftragChanged));

        public Priletra.life.Content.Auftrag.Stammdaten.AuftragViewModel Auftrag
        {
            get { return (Priletra.life.Content.Auftrag.Stammdaten.AuftragViewModel)GetValue(AuftragProperty); }
            set { SetValue(AuftragProperty, value); }
        }

        /// <summary>
        /// Runs on every change of Auftrag, including a reset to null, and copies the new value
        /// into the resource view model.
        /// </summary>
        private static void OnAuftragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AuftragMainDataView)d).ViewModel.Auftrag =  e.NewValue as Priletra.life.Content.Auftrag.Stammdaten.AuftragViewModel;
        }
        public static readonly DependencyProperty IsInWizardProperty =
            DependencyProperty.Register(nameof(IsInWizard), typeof(bool), typeof(AuftragMainDataView), new UIPropertyMetadata(false));

        public bool IsInWizard
        {
            get => (bool)GetValue(IsInWizardProperty);
            set => SetValue(IsInWizardProperty, value);
        }

        public event System.EventHandler<ReferenznummernBig.SaveDataRequestedEventArgs> SaveDataRequested;

        /// <summary>
        /// Keeps the original sender and arguments, so subscribers see the ReferenznummernBig
        /// control as sender rather than this view.
        /// </summary>
        private void ReferenznummernBig_OnSaveDataRequested(object sender, ReferenznummernBig.SaveDataRequestedEventArgs e)
        {
            SaveDataRequested?.Invoke(sender, e);
        }
    }
}
