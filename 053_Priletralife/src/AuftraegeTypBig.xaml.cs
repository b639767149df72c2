/*
 * Hosts an Auftrag editor whose view model is declared in XAML and fed from the control's
 * DataContext. OnDataContextChanged puts either a given AuftragViewModel or a new wrapper around
 * an Auftraege entity into ViewModel.OriginalItem. On Loaded, the entity is reattached and its
 * original values are restored. On Unloaded, the edited Zeitraum is copied back onto entities with
 * TypID 56. IsInWizard is a bindable flag whose changes reach an overridable hook, and
 * SaveDataRequested re-raises the same event from a child ReferenznummernBig.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Content.Auftrag.Stammdaten;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for AuftraegeTypBig.xaml
    /// </summary>
    public partial class AuftraegeTypBig : UserControl
    {
        AuftraegeTypBigViewModel ViewModel;

        public AuftraegeTypBig()
        {
            InitializeComponent();

            // The instance comes from the control's resources under the key "ViewModel", so the
            // XAML must declare it there with this type or the cast throws.
            ViewModel = (AuftraegeTypBigViewModel)FindResource("ViewModel");
            DataContextChanged += OnDataContextChanged;

        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // An AuftragViewModel is used as is, and a plain Auftraege entity is wrapped with a
            // null second argument; any other value, including null, leaves OriginalItem
            // unchanged.
            var vm = e.NewValue as AuftragViewModel;

            if (vm != null)
            {
                ViewModel.OriginalItem = vm;

            }
            else
            {
                var newItem = e.NewValue as data.EntityClasses.Auftraege;
                if (newItem != null)
                {
                    ViewModel.OriginalItem = new AuftragViewModel(newItem, null);

                }
            }

        }


        private void AuftraegeTypBig_OnLoaded(object Sender, RoutedEventArgs E)
        {
            var origItem = DataContext as data.EntityClasses.Auftraege;
            if (origItem != null)
            {
                // Expects OnDataContextChanged to have already placed a wrapper for this entity in
                // ViewModel.OriginalItem.
                ViewModel.OriginalItem.OriginalItem = origItem;
                ViewModel.OriginalItem.RestoreOriginalValues();
            }
        }

        private void AuftraegeTypBig_OnUnloaded(object Sender, RoutedEventArgs E)
        {
            var origItem = DataContext as data.EntityClasses.Auftraege;
            if (origItem != null)
            {
                Debug.WriteLine("AuftraegeTypBig in Unload");
                if (origItem.TypID == 56)
                {
                    //Wegen Zeitberechnung im Zeitraum alten Wert wiederherstellen
                    origItem.Zeitraum = ViewModel.OriginalItem.Zeitraum;
                }
            }
        }

        public static readonly DependencyProperty IsInWizardProperty =
            DependencyProperty.Register(nameof(IsInWizard), typeof(bool), typeof(AuftraegeTypBig),
                new UIPropertyMetadata(false, OnIsInWizardChanged));

        static void OnIsInWizardChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AuftraegeTypBig c = (AuftraegeTypBig)o;
            if (c != null)
            {
                // Forwards old and new values to the virtual instance method, which is empty here
                // so derived controls can react.
                c.OnIsInWizardChanged((bool)e.OldValue, (bool)e.NewValue);
            }
        }

        protected virtual void OnIsInWizardChanged(bool oldValue, bool newValue)
        {

        }

        public bool IsInWizard
        {
            get => (bool)GetValue(IsInWizardProperty);
            set => SetValue(IsInWizardProperty, value);
        }

        public event EventHandler<ReferenznummernBig.SaveDataRequestedEventArgs> SaveDataRequested;

        private void ReferenznummernBig_OnSaveDataRequested(object sender, ReferenznummernBig.SaveDataRequestedEventArgs e)
        {
            // The child's sender is passed through, so subscribers see the ReferenznummernBig
            // rather than this control.
            SaveDataRequested?.Invoke(sender, e);
        }
    }
}
